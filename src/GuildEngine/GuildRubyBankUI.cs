/*
 * Shows or hides the ruby bank panel by toggling its root object.
 */
namespace GuildEngine
{
    using UnityEngine;

    public class GuildRubyBankUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }
    }
}
