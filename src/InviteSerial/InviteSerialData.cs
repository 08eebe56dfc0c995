/*
 * Holds the user's invite serials and message templates received from the server. Both are set in
 * one call by SetSerialData and dropped together by Clear.
 */
using Model;

namespace InviteSerial
{
    public class InviteSerialData
    {
        public UserInviteSerial[] UserSerials { get; private set; }
        private string[] templates;

        public void SetSerialData(UserInviteSerialData data)
        {
            UserSerials = data.user_invite_serials;
            templates = data.message_templates;
        }

        public string GetRandomTemplate()
        {
            // The int overload of Random.Range excludes the upper bound, so with 3 templates the
            // index is 0, 1 or 2.
            return templates[UnityEngine.Random.Range(0, templates.Length)];
        }

        public UserInviteSerial FindSerial(int id)
        {
            // Matches on invite_serial.id, not on the user serial's own id; returns null when
            // nothing matches.
            return System.Array.Find(UserSerials, delegate (UserInviteSerial us)
            {
                return us.invite_serial.id == id;
            });
        }

        public void Clear()
        {
            UserSerials = null;
            templates = null;
        }
    }
}
