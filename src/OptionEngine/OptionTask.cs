/*
 * State machine tasks for the option screen. Show prepares the UI and plays a voice, and Wait
 * hides the UI until the scene is enabled again. Save pushes the settings to the server. The end
 * condition passes once the scene is disabled outside the Wait and Save states.
 */
using System.Collections;
using System.Collections.Generic;
using LegacyNodeCanvas;
using Nordatro;
using OptionEngine.UI;
using Global.UI;

namespace OptionEngine
{
    [Category("OptionEngine")]
    public abstract class OptionActionTask : ActionTask
    {
        protected override string OnInit()
        {
            return base.OnInit();
        }
    }

    [Category("OptionEngine")]
    public class OptionEndCondition : ConditionTask
    {
        protected override string info
        {
            get { return "Active？"; }
        }

        protected override bool OnCheck()
        {
            // Returns false while in the Wait or Save state, so the flow cannot end while waiting
            // or saving.
            if (SingletonMonoBehaviour<OptionScene>.Instance.IsWait == true ||
                SingletonMonoBehaviour<OptionScene>.Instance.IsSave == true)
            {
                return false;
            }

            return !SingletonMonoBehaviour<OptionScene>.Instance.IsEnable;
        }
    }

    public class OptionSaveAction : OptionActionTask
    {
        protected override void OnExecute()
        {
            Nordatro.Notification.OptionCopyPrefs();
            // Volumes are held as 0 to 1 and sent as whole percents; the int cast truncates, so
            // 0.755 is sent as 75. The single-line log setting is sent negated.
            ApiCall.UpdateOptions(
                (int)(GameData.VolumeBGM * 100),
                (int)(GameData.VolumeVoice * 100),
                (int)(GameData.VolumeSE * 100),
                GameData.Notification,
                GameData.InputGyro,
                !GameData.SingleLineMessage,
                GameData.PushPvP,
                GameData.PushGuildChat,
                GameData.PushNews,
                GameData.PushEtc,
                _ => { /* do nothing. */ }
            );
            // Ends at once without waiting for the response; the callback ignores its result.
            EndAction();
        }
    }

    public class OptionShowAction : OptionActionTask
    {
        ISoundPlayer voiceSound;

        protected override void OnExecute()
        {
            Setting.SetFPS(20);

            // The completion callback clears voiceSound so that OnStop only stops a voice that is
            // still playing.
            voiceSound = SoundController.PlayVoice(
                2001,
                44,
                false,
                null,
                _ => {
                    voiceSound = null;
                }
            );

            var scene = SingletonMonoBehaviour<OptionScene>.Instance;

            scene.BackButton.SetActive(true);
            scene.Header.SetActive(true);
            scene.DragView.SetActive(true);

            scene.OptionMenu.Init();
            StartCoroutine(ResetPosition());

            SingletonMonoBehaviour<Manager>.TryAction(manager =>
            {
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Option);
            });
        }

        protected override void OnStop()
        {
            // Null when the voice has already finished or was never started.
            voiceSound?.Stop();
        }

        IEnumerator ResetPosition()
        {
            // 1フレーム待たないとリセットしない
            yield return null;
            SingletonMonoBehaviour<OptionScene>.Instance.ScrollView.ResetPosition();
        }
    }

    public class OptionWaitAction : OptionActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<OptionScene>.Instance.BackButton.SetActive(false);
            SingletonMonoBehaviour<OptionScene>.Instance.Header.SetActive(false);
            SingletonMonoBehaviour<OptionScene>.Instance.DragView.SetActive(false);
        }

        protected override void OnUpdate()
        {
            if (SingletonMonoBehaviour<OptionScene>.Instance.IsEnable)
            {
                EndAction();
            }
        }
    }
}
