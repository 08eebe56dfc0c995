/*
 * Holds the label of a not-found entry and sets its text through Setup.
 */
using UnityEngine;

namespace GuildEngine
{
    public class NotFoundParts : MonoBehaviour
    {
        [SerializeField]
        private UILabel message;

        public void Setup(string message)
        {
            this.message.text = message;
        }
    }
}
