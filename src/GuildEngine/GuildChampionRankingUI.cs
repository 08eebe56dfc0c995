namespace GuildEngine
{
    using UnityEngine;

    /// <summary>
    /// Shows or hides the champion ranking screen through its root object.
    /// </summary>
    public class GuildChampionRankingUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }
    }
}
