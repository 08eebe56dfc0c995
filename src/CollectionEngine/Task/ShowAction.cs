/*
 * Shows the collection for the chosen type. It turns on the UI, the scroll camera and dragging,
 * enables only the matching list, starts that list's image loader and sets the header tips.
 * OnUpdate then advances the loader one step per frame until it finishes, and OnStop drops it even
 * if it is unfinished. The action has no EndAction call of its own.
 */
using Nordatro;
using System.Collections;
using Global.UI;

namespace CollectionEngine.Task
{
    /// <summary>
    /// 図鑑を表示する
    /// </summary>
    public class ShowAction : CollectionActionTask
    {
        protected override string info { get { return "Show [" + type.ToString() + "]"; } }
        public CollectionType type;

        //! 取得したListParts画像のロード
        IEnumerator imageLoad;

        protected override void OnExecute()
        {
            CollectionScene.UI.SetActive( true );
            CollectionScene.UI.SetButtonType(type);
            CollectionScene.Scroll.EnableCamera( true );
            CollectionScene.Scroll.ResetCamera();
            CollectionScene.Drag.EnableDrag( true );
            // Stays null unless type is Weapon or Job, and in that case no header text is set.
            string tips = null;

            if( CollectionType.Weapon == type )
            {
                CollectionScene.Scroll.Weapon.SetEnable( true );
                CollectionScene.Scroll.Job.SetEnable(false);
                imageLoad = CollectionScene.Manager.LoadWeaponImages();
                tips = Nordatro.Data.HeaderTips.WeaponPictureBook;
            }
            if( CollectionType.Job == type )
            {
                CollectionScene.Scroll.Weapon.SetEnable(false);
                CollectionScene.Scroll.Job.SetEnable(true);
                imageLoad = CollectionScene.Manager.LoadJobImages();
                tips = Nordatro.Data.HeaderTips.JobPictureBook;
            }
            if( null != tips)
            {
                SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager)=>{ manager.HeaderText.SetTips(tips); });
            }
        }

        protected override void OnUpdate()
        {
            if (null != imageLoad)
            {
                // Clearing the reference stops further MoveNext calls once the loader is done.
                if( !imageLoad.MoveNext() )
                    imageLoad = null;
            }
        }

        protected override void OnStop()
        {
            imageLoad = null;
        }
    }
}
