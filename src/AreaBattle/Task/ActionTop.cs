/*
 * Shows the area battle top screen. On execute it starts a loading coroutine by hand, and OnUpdate
 * then steps that coroutine and the timer coroutine once per frame. When ranking data is already
 * cached, the view is shown at once. Otherwise it fetches the player's ranking and loads the world
 * map and the area background. It then finishes the scene load, shows and fills the top panel, and
 * fades the white mask away. After a full load, a timer coroutine copies the schedule countdown
 * into the panel. When the countdown reaches zero, it drops the cached ranking and loads again.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;
using Sound = Nordatro.Sound;
using Model;

namespace AreaBattle.Task
{
	public class ActionTop : AreaBattleActionTask
	{
		public enum Type
		{
			Load,
			View,
		}

		public Type type;

		private IEnumerator loadArea;
		private IEnumerator timerUpdate;

		protected override string info
		{
			get
			{
				return "Top" + type;
			}
		}

		protected override void OnExecute()
		{
			base.OnExecute();
			this.loadArea = this.LoadArea();
			// Runs to the first yield right away, so with cached ranking data the view appears in
			// this same call rather than on the next update.
			this.loadArea.MoveNext();
		}

		protected override void OnUpdate()
		{
			// loadArea is stepped before timerUpdate, so a reload that TimerUpdate assigns on its
			// last step is first advanced on the following update.
			if (this.loadArea != null && !this.loadArea.MoveNext()) this.loadArea = null;
			if (this.timerUpdate != null && !this.timerUpdate.MoveNext()) this.timerUpdate = null;
		}

		private IEnumerator LoadArea()
		{
			if (AreaBattleManager.Data.MyRanking != null)
			{
				this.ActiveView();
				yield break;
			}

			SceneFront.TryShowLoading(true);
			//-------------------------------
			MyRanking myData = null;
			// The callback fills myData later; the world map loads while the request is pending,
			// and the wait further down blocks until it arrives.
			ApiCall.GetMyRanking(call => myData = call);

			var asset = AreaBattleManager.Asset;
			var load = AreaBattleManager.UI.WorldMap.LoadMap();
			while (load.MoveNext()) yield return null;

			while (myData == null) yield return null;
			AreaBattleManager.Data.SetMyRanking(myData);

			// This must come after the ranking arrives, because the background id comes from the
			// player's current area.
			load = asset.LoadBattleAreaImage(myData.area.pvp_background_id);
			while (load.MoveNext()) yield return null;

			// The loading overlay stays up until the scene reports itself enabled, and only then
			// is the view shown.
			AreaBattleManager.Scene.LoadFinish();
			while (!AreaBattleManager.Scene.IsEnable) yield return null;
			SceneFront.TryShowLoading(false);
			//--------------------------------
			this.ActiveView();
			AreaBattleManager.UI.AreaTop.Setup();

			var reverse = this.WhiteOutReverse();
			while (reverse.MoveNext()) yield return null;
			// The countdown starts only after a full load; the cached path above returns before
			// reaching this line.
			this.timerUpdate = this.TimerUpdate();
		}

		private IEnumerator TimerUpdate()
		{
			var areaTop = AreaBattleManager.UI.AreaTop;
			Timer timer = AreaBattleData.Timer;

			int startTime = timer.CurrentTimeLeft;
			int countTime = startTime;
			areaTop.SetTime(countTime);

			// The label is rewritten only when the remaining seconds change, not on every frame.
			while (0 < countTime)
			{
				if (countTime != timer.CurrentTimeLeft)
				{
					countTime = timer.CurrentTimeLeft;
					areaTop.SetTime(countTime);
				}

				yield return null;
			}

			// The reload happens only if time actually ran down during this coroutine. Example:
			// starting at 120 and reaching 0 reloads; starting at 0 skips the loop and does not
			// reload.
			if (startTime != countTime)
			{
				AreaBattleManager.Data.ClearMyRanking();
				this.loadArea = this.LoadArea();
			}
		}

		/// <summary>
		/// Hides every other area battle panel, shows the map (blurred), the area image, the top
		/// panel and the header items, then picks the BGM from whether the schedule is open.
		/// </summary>
		private void ActiveView()
		{
			var asset = AreaBattleManager.Asset;
			var texture = asset.BattleAreaTexture();

			AreaBattleManager.UI.AreaImage.SetImage(texture);
			AreaBattleManager.UI.AreaImage.SetOverImage(null);
			AreaBattleManager.UI.DefensePolicy.SetActive(false);
			AreaBattleManager.UI.BattleMatch.SetActive(false);
			AreaBattleManager.UI.AreaRanking.SetActive(false);
			AreaBattleManager.UI.FirstRankers.SetActive(false);
			AreaBattleManager.UI.TotalRanking.SetActive(false);
			AreaBattleManager.UI.AreaMove.SetActive(false);
			AreaBattleManager.UI.RankReward.SetActive(false);
			AreaBattleManager.Ranking.SetActive(false);

			AreaBattleManager.UI.WorldMap.SetActive(true);
			AreaBattleManager.UI.WorldMap.SetBlur(true);
			AreaBattleManager.UI.AreaImage.SetActive(true);
			AreaBattleManager.UI.AreaTop.SetActive(true);
			AreaBattleManager.Front.BackButton.SetActive(true);
			AreaBattleManager.Front.TopicPath.SetActive(true);
			AreaBattleManager.Front.TopicPath.SetPath("魔界統一戦");
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
			{
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.PvpAreaTop);
			});

			if (AreaBattleData.Timer.opened) Nordatro.SoundController.PlayBGM(Sound.BGM.PvPOpen);
			else Nordatro.SoundController.PlayBGM(Sound.BGM.PvPClose);
		}
	}
}
