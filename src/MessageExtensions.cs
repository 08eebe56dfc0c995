/*
 * Derives display data from a Message: which weapon id to show, whether IsSafe holds, and a title
 * based on class_name.
 */
using Model;
using Nordatro;
using Menu;

public static class MessageExtensions
{
	/// <summary>呪文図鑑IDでなく武器図鑑IDを取得する</summary>
	public static int WeaponId(this Message message)
	{
		// A positive weapon_texture_id wins. For example, texture 12 with weapon 5 gives 12, and
		// texture 0 gives 5.
		return 0 < message.weapon_texture_id ? message.weapon_texture_id : message.weapon_id;
	}

	/// <summary>セキュア化可能な</summary>
	public static bool IsSafe(this Message message)
	{
		// The checks are OR-ed, so matching any one class_name or message_type is enough.
		var result = false;
		result |= (message.class_name == "SerialMessage");
		result |= (message.class_name == "PrivateMessage");
		result |= (message.message_type == "Info");
		result |= (message.message_type == "Footprint");
		return result;
	}

	/// <summary>クラスに対応したタイトルの取得</summary>
	public static string MessageTitle(this Message message)
	{
		switch(message.class_name)
		{
			case "WorldMessage" : return "ワールド";
			case "WorldMessage1" : return "ワールド";
			case "WorldMessage2" : return "ワールド2";
			case "WorldMessage3" : return "ワールド3";
			case "ChatMessage" : return "エリア";
			case "GuildMessage" : return "ギルド";
			case "SerialMessage" : return "呪文募集";
			case "PrivateMessage" : return "お知らせ";
			default : break;
		}

		// Unknown class names get an empty title. WorldMessage and WorldMessage1 share the same
		// title.
		return string.Empty;
	}
}
