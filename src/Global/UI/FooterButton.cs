/*
 * Handles the footer navigation buttons. Each click handler checks IsLock, sets the shared
 * Manager.IsButtonLock and sends a navigation event. It then resets the status and guild detail
 * scenes through StatusEnd, and Update releases the lock half a second later outside the tutorial.
 * ActiveMenu raises the button of the current menu and lowers the rest, and its lock flag blocks
 * clicks on that same menu.
 */
using DG.Tweening;
using Global.UI;
using GuildDetailEngine;
using HomeEngine;
using LogChatEngine;
using Nordatro;
using StatusEngine;
using UnityEngine;

namespace Global.UI
{
	public class FooterButton : MonoBehaviour
	{
		// 短時間で大量のボタン入力が処理されるのを防ぐ
		float limit = 0.5f;

		[SerializeField]
		RectTransform mypageButton;

		[SerializeField]
		RectTransform partyButton;

		[SerializeField]
		RectTransform supplyButton;

		[SerializeField]
		RectTransform guildButton;

		[SerializeField]
		RectTransform repairButton;

		[SerializeField]
		RectTransform lotButton;

		FooterMenu currentMenu;

		bool currentLock;

		Sequence activeTween;

		float timer;

		void Update()
		{
			// During the tutorial, or at its QuestSelect step, the lock is never released here.
			if (Manager.IsButtonLock && GameData.TuteeStep != Tutorial.Tutee.QuestSelect && !GameData.IsTutee)
			{
				timer += Time.deltaTime;
				if (timer >= limit)
				{
					Manager.IsButtonLock = false;
					timer = 0f;
				}
			}
		}

		/// <summary>
		/// A click is refused while the global lock is held, or when it targets the current menu
		/// that ActiveMenu marked as locked.
		/// </summary>
		bool IsLock(FooterMenu menu)
		{
			return Manager.IsButtonLock || (menu == currentMenu && currentLock);
		}

		public void OnMyPageClick()
		{
			if (!IsLock(FooterMenu.MyPage))
			{
				var homeScene = SingletonMonoBehaviour<HomeScene>.Instance;
				// Inside an active home scene this returns to the home top; otherwise the scene
				// manager switches to home.
				if (homeScene != null && homeScene.IsEnable)
				{
					HomeScene.State.SendEvent(HomeEngine.Task.HomeSendKey.HomeTop);
				}
				else
				{
					SingletonMonoBehaviour<SceneManager>.TryAction(
					scene => { scene.SendEvent(SceneSendKey.Home); });
				}

				Manager.IsButtonLock = true;

				StatusEnd(false);
			}
		}

		public void OnPartyClick()
		{
			if (!IsLock(FooterMenu.Party))
			{
				Manager.IsButtonLock = true;

				var scene = SingletonMonoBehaviour<SceneManager>.Instance;
				scene.SendEvent(SceneSendKey.FormationMenu);

				StatusEnd(false);
			}
		}

		public void OnSupplyClick()
		{
			if (!IsLock(FooterMenu.Supply))
			{
				Manager.IsButtonLock = true;

				var scene = SingletonMonoBehaviour<SceneManager>.Instance;
				scene.SendEvent(SceneSendKey.Supply);

				StatusEnd(false);
			}
		}

		public void OnGuildClick()
		{
			if (!IsLock(FooterMenu.Guild))
			{
				Manager.IsButtonLock = true;

				var scene = SingletonMonoBehaviour<SceneManager>.Instance;
				scene.SendEvent(SceneSendKey.Guild);

				StatusEnd(false);
			}
		}

		public void OnRepairClick()
		{
			if (!IsLock(FooterMenu.Repair))
			{
				Manager.IsButtonLock = true;

				var scene = SingletonMonoBehaviour<SceneManager>.Instance;
				scene.SendEvent(SceneSendKey.Repair);

				StatusEnd(false);
			}
		}

		public void OnLotClick()
		{
			if (!IsLock(FooterMenu.Lot))
			{
				Manager.IsButtonLock = true;

				var scene = SingletonMonoBehaviour<SceneManager>.Instance;
				scene.SendEvent(SceneSendKey.Gacha);

				StatusEnd(false);
			}
		}

		public void OnLogClick()
		{
			if (!IsLock(FooterMenu.Log))
			{
				// A stored type of zero or less falls back to Notice, and guild chat with no guild
				// (GuildID 0) falls back to World.
				var type = ChatType.Notice;
				var selectType = GameData.SelectChatType;
				if (0 < selectType)
				{
					type = (ChatType)selectType;
					if (type == ChatType.Guild && GameData.GuildID == 0)
					{
						type = ChatType.World;
					}
				}

				Manager.IsButtonLock = true;

				ChatManager.SetType(type);

				// Passing true keeps the chat type just set instead of resetting it to Standby.
				StatusEnd(true);
			}
		}

		public void ActiveMenu(FooterMenu menu, bool isLock)
		{
			// Set before the early return, so the lock can change without moving any buttons.
			currentLock = isLock;

			if (currentMenu == menu)
			{
				return;
			}

			currentMenu = menu;

			// Killing the old sequence keeps half-finished moves from fighting the new ones; a
			// menu with no button here, such as Log, lowers all six.
			if (activeTween != null)
			{
				activeTween.Kill();
			}

			activeTween = DOTween.Sequence();

			activeTween.Join(ActiveTween(mypageButton, FooterMenu.MyPage == menu));
			activeTween.Join(ActiveTween(partyButton, FooterMenu.Party == menu));
			activeTween.Join(ActiveTween(supplyButton, FooterMenu.Supply == menu));
			activeTween.Join(ActiveTween(guildButton, FooterMenu.Guild == menu));
			activeTween.Join(ActiveTween(repairButton, FooterMenu.Repair == menu));
			activeTween.Join(ActiveTween(lotButton, FooterMenu.Lot == menu));

			activeTween.OnComplete(() =>
			{
				activeTween = null;
			});

			activeTween.Play();
		}

		Tweener ActiveTween(RectTransform trans, bool isActive)
		{
			var pos = trans.anchoredPosition;
			// ローカル座標で22は他の高さと合わせるため
			pos.y = isActive ? 22f : 0f;
			return trans.DOAnchorPos(pos, 0.2f);
		}

		/// <summary>
		/// Puts the status scene back to standby and clears the guild detail scene, so neither
		/// lingers after navigation.
		/// </summary>
		void StatusEnd(bool logEnd)
		{
			SingletonMonoBehaviour<StatusSceneManager>.TryAction(manager =>
			{
				manager.startFlag = false;
				manager.SendEvent(StatusSceneManager.SceneSendKey.Standby);
				manager.SetCameraDepth(77f);
			});

			SingletonMonoBehaviour<GuildDetailSceneManager>.TryAction(manager =>
			{
				manager.startFlag = false;
				manager.guildId = 0;
			});

			if (!logEnd)
			{
				ChatManager.SetType(ChatType.Standby);
			}
		}
	}
}
