namespace GuildEngine
{
    using UnityEngine;

    /// <summary>
    /// Shows or hides the champion screen through its root object.
    /// </summary>
    public class GuildChampionUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }
    }
}
