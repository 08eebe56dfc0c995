namespace GuildEngine
{
    using UnityEngine;

    /// <summary>
    /// Shows or hides the champion history screen through its root object.
    /// </summary>
    public class GuildChampionHistoryUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }
    }
}
