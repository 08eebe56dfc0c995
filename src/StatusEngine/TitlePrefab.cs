/*
 * One title row. Setup fills its id, name and description labels and points its drag component at
 * the shared list camera, so dragging a row scrolls the list. It also hands the id to its update
 * button, so clicking the row selects that title.
 */
using UnityEngine;

namespace StatusEngine
{
    public class TitlePrefab : MonoBehaviour
    {
        [SerializeField]
        private UILabel id;
        [SerializeField]
        private UILabel titleName;
        [SerializeField]
        private UILabel description;
        [SerializeField]
        private UIDragCamera dragCamera;
        [SerializeField]
        private TitleUpdateButton button;

        /// <summary>
        /// prefabを表示 & パラメーター情報を代入
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="draggableCamera"></param>
        public void Setup(int id, string name, string description, UIDraggableCamera draggableCamera)
        {
            this.id.text = id.ToString();
            this.titleName.text = name;
            this.description.text = description;
            this.dragCamera.draggableCamera = draggableCamera;
            // The button later sends this id when clicked.
            this.button.TitleId = id;
        }
    }
}
