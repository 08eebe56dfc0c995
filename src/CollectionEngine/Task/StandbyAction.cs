/*
 * Puts the scene into its idle state. It hides the camera, both lists, dragging and the menus,
 * destroys the list parts, and clears the manager, data and asset caches. It then checks each
 * frame and ends once the scene reports IsLoad.
 */
namespace CollectionEngine.Task
{
    /// <summary>
    /// CollectionSceneで何もしてない時の待機状態設定
    /// </summary>
    public class StandbyAction : CollectionActionTask
    {
        protected override string info { get { return "Standby"; } }

        protected override void OnExecute()
        {
            CollectionScene.Scroll.EnableCamera( false );
            CollectionScene.Scroll.Weapon.SetEnable( false );
            // ClearParts also empties the part dictionary, so the next MakeListParts creates every
            // part anew.
            CollectionScene.Scroll.Weapon.ClearParts();
            CollectionScene.Scroll.Job.SetEnable( false );
            CollectionScene.Scroll.Job.ClearParts();
            CollectionScene.Drag.EnableDrag( false );
            CollectionScene.UI.SetActive( false );
            CollectionScene.UI.WeaponMenu.SetActive(false);
            CollectionScene.UI.JobMenu.SetActive(false);

            CollectionScene.Manager.Clear();
            CollectionScene.Data.Clear();
            CollectionScene.Asset.Clear();
        }

        protected override void OnUpdate()
        {
            if( CollectionScene.Instance.IsLoad )
            {
                EndAction();
            }
        }
    }
}
