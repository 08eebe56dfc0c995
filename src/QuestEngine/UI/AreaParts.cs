/*
 * One area entry in the list. Setup shows the area's banner and description, shows a new icon for
 * unvisited areas and keeps the area id. OnClick moves the entry under the list's selection
 * marker, stores the id as the selected area and sends AreaMove.
 */
using UnityEngine;
using UnityEngine.UI;


namespace QuestEngine.UI
{
    public class AreaParts : MonoBehaviour
    {
        [SerializeField]
        UIDragScrollView dragView = null;
        
        [SerializeField]
        RawImage banner = null;

        [SerializeField]
        Text description = null;

        [SerializeField]
        GameObject newIcon = null;

        int areaId;


        public UIDragScrollView DragView
        {
            get { return dragView; }
        }

        
        /// <summary>
        /// 設定
        /// </summary>
        public void Setup(Model.UserArea userArea)
        {
            areaId           = userArea.area_id;
            banner.enabled   = true;
            banner.texture   = QuestScene.Asset.AreaBanner(areaId);
            // Resizes the image to the loaded texture's size.
            banner.SetNativeSize();
            description.text = userArea.area.description;
            newIcon.SetActive(!userArea.visited);
        }

        
        void OnClick()
        {
            // 選択エリア位置合わせ
            var selectTrans = transform as RectTransform;
            // This reparents the entry, so it leaves the scroll grid; AreaList.Clear later
            // destroys it in its new place.
            QuestScene.UI.Area.SetSelectArea(selectTrans);

            // 選択エリアを切替
            QuestScene.Data.SelectAreaId = areaId;
            QuestScene.State.SendEvent(Task.StateEventKey.AreaMove);
            
            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
        }
    }
}
