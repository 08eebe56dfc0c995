/*
 * Hides the tap prompt and starts the login bonus effect, then waits for the player to tap.
 * OnUpdate sends LoginBonusSuccess once the UI's IsTap is true. OnStop resets IsTap, so a tap from
 * this run cannot end the next run early.
 */
using LegacyNodeCanvas;
using Nordatro;
using UnityEngine;

namespace ViralCampaignEngine
{
    ///---------------------------------------------------------------------------------------
    /// <summary>
    /// ログインボーナスのエフェクトスタート
    /// </summary>
    ///---------------------------------------------------------------------------------------
    [Category("ViralCampaign")]
    public class LoginBonusEffectStartAction : ActionTask
    {
        //********************************************************************
        //　関数定義
        //********************************************************************
        protected override void OnExecute()
        {
            LoginBonusUI    loginBonusUI    = SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI;

            // This check covers only the two calls below. OnUpdate and OnStop read LoginBonusUI
            // without it.
            if (loginBonusUI)
            {
                loginBonusUI.TapAttentionEnable(false);
                loginBonusUI.EffectStart();
            }
        }
        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.IsTap)
            {
                SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.LoginBonusSuccess);
            }
        }
        protected override void OnStop()
        {
            // The tap state lives on the shared UI object, so it has to be cleared here for the
            // next run.
            SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.IsTap = false;
        }
    }
}
