/*
 * Singleton that builds the status screen: it toggles its panels, fetches the viewed user, fills
 * the battle record and profile, and manages the shared header and cameras. CallApi requests the
 * other user when StatusSceneManager.otherUserId is above zero, and the player otherwise.
 * ApiCallback resets that id, so a later open defaults to the player. Header tips are saved on
 * entry and restored by CameraReset. Status raises statusLoadedFlag when the weapon texture loads,
 * and CheckStatusTop consumes it.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;
using GuildDetailEngine;
using Nordatro;
using Menu;
using Global.UI;

namespace StatusEngine
{
	// 全体生成の責務を持つ
	public class StatusMaker : SingletonMonoBehaviour<StatusMaker> 
	{
		[SerializeField] GameObject statusTop;
		[SerializeField] GameObject canvas;
		[SerializeField] GameObject canvasGirl;
		[SerializeField] GameObject canvasBg;
		[SerializeField] Status status;

		[FormerlySerializedAs("camera")]
		[SerializeField] Camera statusCamera;
		[SerializeField] TitleMaker titleMaker;
		[SerializeField] GameObject titleTop;
		[SerializeField] GameObject receiver;
		[SerializeField] GameObject backbutton;
		[SerializeField] DeviceChange deviceChange;

		public bool statusLoadedFlag;
		string previousTipes;

		public DeviceChange DeviceChange{ get{ return deviceChange; } set { deviceChange = value; } }
		public Status Status{ get{ return status; } set { status = value; } }

		public void SetupDeviceChange(bool value)
		{
			deviceChange.gameObject.SetActive (value);
		}

		public void ReceiverEnable(bool value)
		{
			receiver.SetActive (value);
		}

		public void StatusTopEnable(bool value)
		{
			statusTop.SetActive (value);
		}

		public void CanvasEnable(bool value)
		{
			canvas.SetActive (value);
		}

		public void CanvasGirlEnable(bool value)
		{
			canvasGirl.SetActive (value);
		}

		public void CanvasBgEnable(bool value)
		{
			canvasBg.SetActive (value);
		}

		public void TitleTopEnable(bool value)
		{
			titleTop.SetActive (value);
			if(value)
			{
				StartCoroutine (titleMaker.CameraSetup ());
				titleMaker.GridReposition ();
			}
		}

		public TitleMaker TitleMaker{get{return titleMaker;}}

		public void TitleMakeStart()
		{
			titleMaker.MakeStartTitles ();
		}

		public void CheckStatusTop()
		{
			// The flag is cleared after sending Top, so each load moves to the top state once even
			// if this is polled repeatedly.
			if(statusLoadedFlag)
			{
				SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent (StatusSceneManager.SceneSendKey.Top);
				statusLoadedFlag=false;
			}
		}

		public void CallApi()
		{
			if (SingletonMonoBehaviour<StatusSceneManager>.Instance.otherUserId > 0)
			{
				ApiCall.GetUser(SingletonMonoBehaviour<StatusSceneManager>.Instance.otherUserId, ApiCallback);
			}
			else
			{
				ApiCall.GetUser(UserManager.userId, ApiCallback);
			}
		}

		void ApiCallback(Model.UserDetail userDetail)
		{
			// Reset on each reply so the next load without StartOtherStatus fetches the player's
			// own data.
			SingletonMonoBehaviour<StatusSceneManager>.Instance.otherUserId = 0;
			var user = userDetail.user;

			statusTop.SetActive(true);
			canvas.SetActive (true);
			SingletonMonoBehaviour<StatusSceneManager>.Instance.BattleRecord.Setup (userDetail);
			status.Setup(userDetail);
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				// Cleared first so a stale value from an earlier visit isn't restored when no tips
				// were showing.
				previousTipes = null;
				if(manager.HeaderText.IsShowTips) 
				{
					previousTipes = manager.HeaderText.TipsText;
				}

				// The player's own status gets the status tips, while another user's status shows
				// that user's current pub area.
				if(user.id == UserManager.userId)
				{
					manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Status );
				}
				else
				{
					manager.HeaderText.SetOtherPubArea(user.current_area.pub_name,user.current_area.name);
				}
			});
		}

		public void SetupCamera()
		{
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				// The global camera sits at depth 69 while the status screen is up. CameraReset
				// puts it back to 60 and the background camera to -100.
				manager.Background.GlobalCamera.depth = 69f;
			});
		}

		public void CameraReset()
		{
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction (manager => {
				// A null saved value means no tips were showing on entry, so the pub area is shown
				// instead.
				if(previousTipes != null)
				{
					manager.HeaderText.SetTips(previousTipes);
				}
				else
				{
					manager.HeaderText.ShowPubArea();
				}
				manager.Background.BackgroundCamera.depth = -100f;
                manager.Background.GlobalCamera.depth = 60f;

                // ステータス画面終了時のバグ
                // ステータス画面で操作できなくなるバグの為、
                // 一時的にUICameraコンポーネントをリコンパイルするようにする
                // これにより、マウスイベントの再処理を促し、操作可能とする
                StartCoroutine(UICameraUpdate(manager.Background.GlobalCamera.gameObject.GetComponent<UICamera>()));
                StartCoroutine(UICameraUpdate(manager.Background.BackgroundCamera.gameObject.GetComponent<UICamera>()));
            });
		}

        private IEnumerator UICameraUpdate(UICamera uiCamera)
        {
            uiCamera.enabled = false;
            yield return new WaitForSeconds(0.1f);
            uiCamera.enabled = true;
        }
	}
}
