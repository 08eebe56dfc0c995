/*
 * Shows or hides the ranking panel by toggling its root object.
 */
namespace GuildEngine
{
    using UnityEngine;

    public class GuildRankingUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }
    }
}
