/*
 * Builds the home top from the loaded user data and assets: the header info, the decoration, the
 * hero, the still and sliding banners and the pub area header. It then deals with battle data kept
 * from an earlier session. A recoverable battle that is neither multi nor PvP gets a popup asking
 * whether to return, and any other kept battle is submitted and cleared. With no kept data, the
 * mission result or the end of loading follows. EndAction runs in the same call, without waiting
 * for the popup or the submit coroutine.
 */
using Menu;
using MissionEngine;
using System.Collections;
using System.Collections.Generic;
using Global.UI;
using BattleEngine;
using UnityEngine;
using Model;
using Nordatro;
using DG.Tweening;
using JalsarixUtil;

namespace HomeEngine.Task
{
	public class ActionMake : HomeActionTask
	{
		protected override string info { get { return "Make"; } }

		IEnumerator makeHome;

		protected override void OnExecute()
		{
			// 上部にある情報表示UIを生成
			HomeScene.Canvas.Top.Setup(state.Data.MyData);

			// 狩猟完了フラグ取得
			bool resultMission = state.Data.MyData.hunting_finished;

			// ボイス再生制限
			HomeScene.GirlVoiceEnable(!resultMission);

			// ホームデコレーション差分画像生成
			if (state.Asset.DecorationTexture != null)
			{
				HomeScene.Canvas.Top.SetDecoration(state.Asset.DecorationTexture);
			}else
			{
				HomeScene.Canvas.Top.SetDecoration(null);
			}

			// 勇者生成
			if (!state.Data.MyData.leader_user_weapon.IsLost())
			{
				// Skipped when the leader weapon is lost.
				int weaponId = state.Data.MyData.leader_user_weapon.weapon_id;
				HomeScene.Canvas.Top.Girl.Setup(weaponId, state.Asset.GirlTexture);
			}

			// バナーのセットアップ
			if (state.Data.MyData.banner != null)
			{
				HomeScene.Canvas.Top.StilBanner.SetActive(true);
				HomeScene.Canvas.Top.StilBanner.Setup(state.Data.MyData.banner);
			}else
			{
				HomeScene.Canvas.Top.StilBanner.SetActive(false);
			}

			// バナー初期化
			HomeScene.Canvas.Top.DragBanner.Clear();
			// バナー生成
			HomeScene.Canvas.Top.DragBanner.MakeSlide(state.Data.MyData.scroll_banners);

			Manager.TryAction((Manager manager) => {
				// 勤務先の表示
				string pubAreaName = state.Data.MyData.current_area.pub_name;
				string areaName = state.Data.MyData.current_area.name;
				manager.HeaderText.SetPubArea(pubAreaName, areaName);
				//最初は必ず普通にしておく
				manager.OneLineLog.SetReducedSize(false);
			});

			//KeepDataをロード
			KeepData keepData = KeepData.Load();
			if ( keepData != null)
			{
				//バトルの途中ならば途中のバトルを終了させる
				if (RecoveryPoint.IsRecoverable() && !keepData.IsMulti && !keepData.IsPVP)
				{
					RecoverablePopup(keepData, resultMission);
				} else 	{
					StartCoroutine(BattleSubmitEnd(keepData, resultMission));
				}
			}else	{
				if (resultMission)
				{
					ShowResultMission();
				}else
				{
					SceneFront.TryShowLoading(false, true);
				}
			}
			EndAction();
		}

		private void RecoverablePopup(KeepData keepData, bool resultMission)
		{
			SceneFront.TryShowSelect(
				"進行中のバトルがあります。\nバトルへ戻りますか？\n" +
				"<color=red>※「いいえ」の場合はリタイアしたことになります。</color>",
				(bool submit) =>
				{
					if (submit)
					{
						// Choosing yes resumes the battle. Choosing no submits the kept data as a
						// retirement, the same path a non-recoverable battle takes.
						StartCoroutine(BattleRecovery());
					}else
					{
						StartCoroutine(BattleSubmitEnd(keepData, resultMission));
					}
				});
			SceneFront.TryShowLoading(false, true);
		}

		private IEnumerator BattleRecovery()
		{
			BattleManager.IsRecovery = true;
			//ロード画面表示
			var tipsView = SceneFront.Instance;
			// Without a SceneFront instance the battle scene is loaded straight away.
			if (tipsView != null)
			{
				//TipsLoading表示.
				tipsView.TipsLoading.SetActive(true);
				//TIPS表示.
				tipsView.TipsLoading.Init(GameData.SelectDeckLeader);

				while (!tipsView.TipsLoading.IsCompleted)
				{
					yield return null;
				}
			}
			Application.LoadLevelAsync("Battle");
		}

		private IEnumerator BattleSubmitEnd(KeepData keepData, bool resultMission)
		{
			SceneFront.TryShowLoading(true, true);
			bool isSubmit = true;
			// The submit callback clears the kept data and the recovery point. Only then does the
			// wait below end, and the result or loading step follows.
			keepData.Submit(() =>
			{
				KeepData.Clear();
				RecoveryPoint.Delete();
				isSubmit = false;
			});

			while (isSubmit)
			{
				yield return null;
			}
			if (resultMission)
			{
				ShowResultMission();
			}else
			{
				SceneFront.TryShowLoading(false, true);
			}
		}

		private void ShowResultMission()
		{
				// Used when hunting_finished is set: starts the mission scene load and enables
				// that scene.
				MissionScene.TryAction((MissionScene missionScene) =>
					{
						missionScene.LoadStart();
						missionScene.SetEnable(true, true);
					});
		}
	}
}
