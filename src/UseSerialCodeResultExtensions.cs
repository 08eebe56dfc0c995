/*
 * Turns a failed serial-code redemption into a message for display. Five known error_reason values
 * map to fixed Japanese texts, some of which contain rich-text color tags and embedded line
 * breaks. Any other reason, including null, falls through the switch to the error_message the
 * result already carries.
 */
using Model;

public static class UseSerialCodeResultExtensions
{
    public static string ErrorMessage(this UseSerialCodeResult result)
    {
        switch (result.error_reason)
        {
            case "InvalidSerial":
                return "呪文ブキダスはぴくりともしない…\nおや、何かのメモが出てきたぞ。\n\n<color=#FF0000>【こんな呪文は知らないシリ】</color>\n\nなんということだろうか。\n呪文を間違えてしまったらしい。\nだが間違いは誰にでもある。\n繰り返さないことが重要なのだ。\n";

            case "Expired":
                return "呪文ブキダスはぴくりともしない…\nおや、何かのメモが出てきたぞ。\n\n<color=#FF0000>【この呪文は有効期限切れシリ】</color>\n\nなんということだろうか。\nこの呪文は使えないらしい。\n今度から呪文の有効期限は\nしっかりと確認することにしよう。";

            case "Unknown":
                return "呪文ブキダスはぴくりともしない…\nどうやら呪文が違うようだ。\n\n仲間から呪文を教えてもらって\nもう一度呪文を唱えてみよう！\n";

            case "UsedGroup":
                return "呪文ブキダスはぴくりともしない…\nおや、何かのメモが出てきたぞ。\n\n<color=#FF0000>【よくばりさんはダメだシリ】</color>\n\nなんということだろうか。\n同系呪文は一度しか詠唱できないらしい。\n「使用できる呪文」を参考に\n詠唱できる呪文を探すとしよう。";

            case "AlreadyUsed":
                return "呪文ブキダスはぴくりともしない…\nおや、何かのメモが出てきたぞ。\n\n<color=#FF0000>【この呪文は既に使ったシリ】</color>\n\nなんということだろうか。\nこの呪文は使用済みだった。\n詠唱成功した呪文は一度しか\n効果を発揮しないのだ。";

            default:
                break;
        }

        // Reached only by the default case, which returns the server-supplied text unchanged.
        return result.error_message;
    }
}
