namespace GuildEngine
{
    using UnityEngine;

    /// <summary>
    /// The drag area over the scroll list: its vertical extent changes per screen, and its drag
    /// objects are switched on while a list is shown.
    /// </summary>
    public class GuildDragCanvas : MonoBehaviour
    {
        [SerializeField]
        private RectTransform dragRect;
        [SerializeField]
        private GameObject[] dragObjects;

        /// <summary>
        /// Sets the top edge and the bottom edge of the drag area (offsets from its anchors).
        /// </summary>
        public void SetRectTop(float top, float bottom)
        {
            this.dragRect.offsetMax = new Vector2(this.dragRect.offsetMax.x, top);
            this.dragRect.offsetMin = new Vector2(this.dragRect.offsetMin.x, bottom);
        }

        public void EnableDragObjects(bool value)
        {
            foreach (GameObject obj in this.dragObjects)
            {
                obj.SetActive(value);
            }
        }
    }
}
