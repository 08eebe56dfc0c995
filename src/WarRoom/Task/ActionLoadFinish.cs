/*
 * Tells the war room scene that loading is done, then polls on each update and ends once the scene
 * reports itself enabled.
 */
namespace WarRoom.Task
{
    /// <summary>
    /// ロード後処理
    /// </summary>
    public class ActionLoadFinish : WarRoomActionTask
    {
        protected override string info
        {
            get { return "LoadFinish"; }
        }

        protected override void OnExecute()
        {
            WarRoomManager.Scene.LoadFinish();
        }

        protected override void OnUpdate()
        {
            if (WarRoomManager.Scene.IsEnable)
            {
                EndAction();
            }
        }
    }
}
