/*
 * Builds the title screen. It shows the current title from UserManager, fetches the user's titles
 * through ApiCall, and instantiates one prefab per title under objectsParent, stored by title id
 * in parentList. When the list is built it sets RepositionEnd and sends TitleTop, which
 * TitleScrollbar waits on before sizing its bar from parentList. CameraSetup then moves the drag
 * camera to the topmost entry, and DestroyObjects tears the list down.
 */
using Nordatro;
using Menu;
using Model;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace StatusEngine
{
    public class TitleMaker : MonoBehaviour
    {
        #region SerializeField
        [SerializeField]
        private UILabel currentTitleName;
        [SerializeField]
        private UILabel currentTitleDescription;
        [SerializeField]
        private UILabel currentTitleId;

        [SerializeField]
        private GameObject titlePrefab;

        [SerializeField]
        private Transform objectsParent;
        [SerializeField]
        private UIDraggableCamera draggableCamera;
        [SerializeField]
        private UIWidget widget;
        [SerializeField]
        private UISprite scrollbarSprite;

        [SerializeField]
        private UIGrid grid;
        #endregion

        /// <summary>
        /// スクロールバーが出現するタイミングの数
        /// </summary>
        private int defaultDisplayCount = 3;
        /// <summary>
        /// Set only after GetTitles has built every prefab. TitleScrollbar lays out its bar only
        /// once this is true.
        /// </summary>
        private bool repositionEnd = false;
        /// <summary>
        /// 生成したgameobjectを保管するやつ
        /// </summary>
        private Dictionary<int, GameObject> parentList = new Dictionary<int, GameObject>();

        public int DefaultDisplayCount
        {
            get { return this.defaultDisplayCount; }
        }

        public bool RepositionEnd
        {
            get { return repositionEnd; }
            set { repositionEnd = value; }
        }

        public Dictionary<int, GameObject> ParentList
        {
            get { return this.parentList; }
        }

        /// <summary>
        /// 称号の情報を表示
        /// </summary>
        /// <param name="id"></param>
        /// <param name="titleName"></param>
        /// <param name="titleDescription"></param>
        public void CurrentTitleSetup(int id, string titleName, string titleDescription)
        {
            this.currentTitleId.text = id.ToString();
            this.currentTitleName.text = titleName;
            this.currentTitleDescription.text = titleDescription;
        }

        /// <summary>
        /// 所持称号リストを表示
        /// </summary>
        public void MakeStartTitles()
        {
            this.CurrentTitleSetup(UserManager.titleId, UserManager.title, UserManager.titleDescription);
            // The list prefabs are built later, in the GetTitles callback.
            ApiCall.GetUserTitles(GetTitles);
        }

        /// <summary>
        /// 称号リストを削除
        /// </summary>
        public void DestroyObjects()
        {
            // Destroy takes effect at the end of the frame. Clearing the dictionary right after is
            // what keeps later lookups from seeing these objects.
            foreach (var t in this.parentList.Values)
            {
                Destroy(t);
            }
            this.parentList.Clear();
        }

        private void GetTitles(UserTitleList callback)
        {
            var userData = callback.user_titles;
            foreach (UserTitle temp in userData)
            {
                GameObject obj = Instantiate(this.titlePrefab);
                obj.transform.parent = this.objectsParent;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // A repeated title_id overwrites the earlier entry, leaving the older object in
                // the scene but no longer tracked.
                this.parentList[temp.title_id] = obj;
                TitlePrefab prefabState = obj.GetComponent<TitlePrefab>();

                // With fewer titles than the display count of 3, the list fits on screen, so the
                // drag colliders and the scrollbar are turned off. For example, 2 titles disables
                // them and 3 or more enables them. The test uses the whole list length, so it
                // gives the same result on every iteration.
                if (this.defaultDisplayCount > userData.Length)
                {
                    this.widget.GetComponent<BoxCollider>().enabled = false;
                    obj.GetComponent<BoxCollider>().enabled = false;
                    this.scrollbarSprite.enabled = false;
                }
                else
                {
                    this.widget.GetComponent<BoxCollider>().enabled = true;
                    obj.GetComponent<BoxCollider>().enabled = true;
                    this.scrollbarSprite.enabled = true;
                }
                prefabState.Setup(temp.title.id, temp.title.name, temp.title.description, draggableCamera);

            }
            // The flag is set before the event so the TitleTop state finds the list ready.
            this.repositionEnd = true;
            Nordatro.SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.TitleTop);
        }

        /// <summary>
        /// gridのrepositionを実行
        /// </summary>
        public void GridReposition()
        {
            this.grid.Reposition();
        }

        /// <summary>
        /// 表示位置を指定
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator CameraSetup()
        {
            // Waits for the end of the frame so that positions set earlier in the frame, for
            // example by GridReposition, are in place before they are read.
            yield return new WaitForEndOfFrame();
            // Snaps the camera onto the entry that is highest in world space. First() throws if
            // parentList is empty.
            this.draggableCamera.gameObject.transform.position = this.parentList.Values.OrderByDescending(n => n.transform.position.y).First().transform.position;
            // Lowers the camera by half the widget height minus 55, in local space. For example, a
            // widget 400 high moves the camera down by 145.
            var adjustSize = (this.widget.localSize.y / 2) - 55;
            this.draggableCamera.gameObject.transform.localPosition = new Vector3(this.draggableCamera.gameObject.transform.localPosition.x,
                this.draggableCamera.gameObject.transform.localPosition.y - adjustSize,
                this.draggableCamera.gameObject.transform.localPosition.z);
        }
    }
}
