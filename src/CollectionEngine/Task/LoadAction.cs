/*
 * Loads the user's weapon or job list from the server, then the menu atlas, then builds the list
 * parts, while the loading screen shows at 30 FPS. OnExecute picks a loader coroutine only when
 * the manager's or data's list for the chosen type is still null. OnUpdate advances it one
 * MoveNext per frame and calls LoadFinish when it ends. The action then ends once the scene
 * reports IsEnable, and OnStop goes back to 20 FPS and hides the loading screen.
 */
using System.Collections;

namespace CollectionEngine.Task
{
    /// <summary>
    /// 図鑑に使うリストをサーバーから読み込む
    /// </summary>
    public class LoadAction : CollectionActionTask
    {
        protected override string info
        {
            get { return "Load [" + type.ToString() + "]"; }
        }

        public CollectionType type;
        //! 読み込みの処理
        private IEnumerator loading;

        protected override void OnExecute()
        {
            Nordatro.Setting.SetFPS(30);
            Nordatro.SceneFront.TryShowLoading( true , true );

            // If both lists are already set, loading stays null and OnUpdate goes straight to
            // waiting for IsEnable.
            if( CollectionType.Weapon == type
                && ( null == CollectionScene.Manager.UserWeapons || null == CollectionScene.Data.UserWeapons ) )
            {
                // 武器の読み込み
                loading = WeaponLoading();
            }
            if( CollectionType.Job == type
                && ( null == CollectionScene.Manager.UserJobs || null == CollectionScene.Data.UserJobs ) )
            {
                // ジョブの読み込み
                loading = JobLoad();
            }
        }

        protected override void OnUpdate()
        {
            if( null != loading )
            {
                // LoadFinish runs once, on the frame the coroutine ends; the action itself does
                // not end on that frame.
                if( false == loading.MoveNext() )
                {
                    loading = null;
                    CollectionScene.Instance.LoadFinish();
                }
                return;
            }

            if( true == CollectionScene.Instance.IsEnable )
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            Nordatro.Setting.SetFPS(20);
            Nordatro.SceneFront.TryShowLoading(false,true);
        }

        //! 武器図鑑のセットアップ
        /// <summary>
        /// 1 : 持っている武器のリストをサーバーから取得
        /// 2 : メニュー用アトラスの読み込み
        /// 3 : リストのパーツを作成
        /// </summary>
        private IEnumerator WeaponLoading()
        {
            Model.UserWeapon[] userWeapons = null;
            ApiCall.GetUserWeapons( 
                (data) => { userWeapons = data.user_weapons; } );
            while( null == userWeapons ) yield return null;
            CollectionScene.Manager.SetUserWeapon(userWeapons);
            CollectionScene.Data.SetUserWeapon(userWeapons);

            // メニュー用アトラス読み込みの待機
            var load = CollectionScene.Manager.LoadMenuAtlas();
            // Drives the atlas loader by hand, one step per frame, so the list parts are made only
            // after it has run to its end.
            while (load.MoveNext())
            {
                yield return null;
            }
            CollectionScene.Scroll.Weapon.MakeListParts();
        }

        //! ジョブ図鑑
        private IEnumerator JobLoad()
        {
            Model.UserJob[] userJobs = null;
            ApiCall.GetUserJobs( 
                (data) => { userJobs = data.user_jobs; });

            while( null == userJobs )
                yield return null;

            CollectionScene.Manager.SetUserJobs(userJobs);
            CollectionScene.Data.SetUserJobs(userJobs);

            var load = CollectionScene.Manager.LoadMenuAtlas();
            while (load.MoveNext())
                yield return null;

            CollectionScene.Scroll.Job.MakeListParts();
        }
    }
}
