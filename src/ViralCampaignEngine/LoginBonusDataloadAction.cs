/*
 * Requests the login bonus from the server while showing loading, and readies the bonus screen
 * without waiting for the reply. When the reply arrives, OnResultReceive copies the bonus and time
 * data into the shared ViralCampaignMaker and the currency balances into UserManager. It then
 * starts SetupEffect to load the effect bundle and UI parts. Only when that coroutine ends is
 * loginBonusFlag set, which lets OnUpdate send LoginBonusTop. OnStop clears the flag so a later
 * run waits for its own load.
 */
using LegacyNodeCanvas;
using Nordatro;
using Menu;
using Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ViralCampaignEngine
{
    ///---------------------------------------------------------------------------------------
    /// <summary>
    /// ログインボーナスのデータロード
    /// </summary>
    ///---------------------------------------------------------------------------------------
    [Category("ViralCampaign")]
    public class LoginBonusDataloadAction : ActionTask
    {
        //********************************************************************
        //　変数定義
        //********************************************************************
        /// <summary>
        /// ログインボーナスフラグ
        /// </summary>
        bool        loginBonusFlag;

        //********************************************************************
        //　関数定義
        //********************************************************************
        protected override void OnExecute()
        {
            SceneManager.SetLoading(true);
            // The reply comes back through OnResultReceive, so the UI setup below runs before any
            // result exists.
            ApiCall.ReceiveLoginBonus(OnResultReceive);

            SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.Standby();
            SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.NPCEnable(true);
        }

        void OnResultReceive(ReceiveLoginBonusResult result)
        {
            ViralCampaignMaker maker = SingletonMonoBehaviour<ViralCampaignMaker>.Instance;

            maker.ReceivedLoginBonus            = result.received_login_bonus;
            maker.NextLoginBonus                = result.next_login_bonus;
            maker.NextLoginBonusTimeZone        = result.next_time_zone;
            // The next receive time is passed through SetupNextBonusTime rather than assigned to a
            // field like the values above.
            maker.SetupNextBonusTime(result.next_receive_time);

            // The server amounts overwrite the local balances rather than being added to them.
            UserManager.ruby        = result.ruby_amount;
            UserManager.emerald     = result.emerald_amount;
            UserManager.medal       = result.medal_amount;
            UserManager.diamond     = result.diamond_amount;

            // Setting loginBonusFlag is left to the end of this coroutine, so the scene event
            // waits until the effect and parts are loaded.
            StartCoroutine(SetupEffect(27, "effect_l"));
        }

        protected override void OnUpdate()
        {
            // The event is sent on every update while the flag is true.
            if (loginBonusFlag) {
                SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.LoginBonusTop);
            }
        }

        protected override void OnStop()
        {
            // Clearing the flag here keeps a finished load from firing the event when this action
            // runs again.
            loginBonusFlag  = false;
        }

        /// <summary>
        /// エフェクトのロード
        /// </summary>
        IEnumerator SetupEffect(int effectId, string animationSize)
        {
            AssetLoad.EffectAnimation   asset   = new AssetLoad.EffectAnimation(effectId);

            var load    = asset.LoadBundle();
            // The bundle load is stepped by hand, yielding one frame per step, so LoadObject runs
            // only after MoveNext returns false.
            while (load.MoveNext())
            {
                yield return null;
            }

            ViralCampaignMaker maker        = SingletonMonoBehaviour<ViralCampaignMaker>.Instance;
            maker.LoginBonusUI.Effect   = asset.LoadObject(animationSize);

            // loginBonusFlag is set only after PartsLoad has fully finished.
            yield return StartCoroutine(maker.LoginBonusUI.PartsLoad());

            loginBonusFlag  = true;
        }
    }
}
