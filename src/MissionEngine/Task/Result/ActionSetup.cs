/*
 * Prepares the result screen. Setup enables the result panels with paging off and loads the
 * background. It then fills record, rank, ruby, items, characters and weapons from ResultMission
 * and the confirmed deck, and finally enables tap input. OnUpdate steps it once per frame and ends
 * when it is done. OnStop passes -1 to SetFPS.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MissionEngine.Task.Result
{
	public class ActionSetup : ResultActionTask
	{
		private IEnumerator enumerator;
		
		
		protected override void OnExecute ()
		{
			enumerator = Setup();
		}
		
		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (!enumerator.MoveNext()) {
					enumerator = null;
				}
			}
			
			if (enumerator == null) { EndAction(); }
		}
		
		protected override void OnStop ()
		{
			Nordatro.Setting.SetFPS(-1);
		}
		
		private IEnumerator Setup()
		{
			// UI ------
			
			MissionScene.UI.Header.SetActive(false);
			
			// The confirmed deck supplies the items' mature value, the weapon list and the girl
			// display.
			var deck = MissionScene.Data.Confirm.UserDeck();
			
			var result = MissionScene.Data.ResultMission;
			
			// In test mode the replaced result is also written back to scene data, so later steps
			// read the same values.
			if (MissionScene.State.IsTestData) {
				
				result = SetResultTestData(result);
				
				MissionScene.Data.ResultMission = result;
			
			}
			
			MissionScene.UIResult.SetActive(true);
			MissionScene.UIResult.Girl.SetActive(true);
			MissionScene.UIResult.Record.SetActive(true);
			
			MissionScene.UIResult.Achieve.SetActive(true);
			MissionScene.UIResult.Achieve.PaginateEnable(false);
			
			MissionScene.UIResult.Item.SetActive(true);
			MissionScene.UIResult.Item.PaginateEnable(false);
			
			MissionScene.UIResult.Character.SetActive(true);
			MissionScene.UIResult.Character.ResetActive();
			MissionScene.UIResult.Character.PaginateEnable(false);
			
			MissionScene.UIResult.Curtain.SetActive(true);
			// Tweens the curtain alpha from 1 to 0 with an empty callback; Setup does not wait for
			// it.
			MissionScene.UIResult.Curtain.TweenAlpha(1f,0f,() => {});
			
			MissionScene.UIEffect.SetActive(false);
			
			// 背景 ------

			var load = MissionScene.Asset.LoadBasement();
			// Waits for the basement asset before handing it to the result UI.
			while (load.MoveNext()) { yield return null; }
			
			MissionScene.UIResult.SetBasement(MissionScene.Asset.Basement);
			
			// 各項目 ------
			
			MissionScene.UIResult.Record.Setup(result);
			
			MissionScene.UIResult.Achieve.Exp.Setup(result.Rank);
			MissionScene.UIResult.Achieve.Ruby.Setup(result.Ruby);
			
			MissionScene.UIResult.Item.Setup(result.Items, deck.mature);

			// キャラクター情報 ------
			
			for (int i = 0; i < result.Jobs.Count; i++) {
				var character = MissionScene.UIResult.Character[i];
				character.Setup(result.Jobs[i]);
			}
			
			// 武器ステータス ------
			
			MissionScene.UIResult.Weapons.ResetActive();
			
			for (int i = 0; i < deck.user_weapons.Length; i++) {
				var weapon = MissionScene.UIResult.Weapons[i];
				weapon.Setup(deck.user_weapons[i]);
				
				// The first weapon also sets up the girl display.
				if (i == 0) { MissionScene.UIResult.Girl.Setup(deck.user_weapons[i]); }
			}
			
			// 画面タップ ------
			
			MissionScene.UIResult.Toucher.SetActive(true);
			
			MissionScene.UI.Receiver.SetActive(false);
		}
		
		
		/// <summary>
		/// Builds a ResultMission from the MissionResultTestData resource, keeping the real
		/// result's name and outcome.
		/// </summary>
		private ResultMission SetResultTestData(ResultMission result)
		{
			var data = Resources.Load<MissionTest.MissionResultTestData>("MissionResultTestData");
			var deck = MissionScene.Data.Confirm.UserDeck();
			
			var rank = new ResultRank();
			rank.Level = data.rank.level;
			rank.Addition = data.rank.addition;
			rank.Current = data.rank.current;
			rank.NextExp = data.rank.nextExp.ToArray();
			
			var ruby = new ResultRuby();
			ruby.Addition = data.ruby.addition;
			ruby.Current = data.ruby.current;
			
			var players = new List<ResultPlayer>();
			
			// Players are capped at the smaller count, so 3 test jobs and 2 deck partners give 2
			// players, each using its partner's texture ID.
			int max = Math.Min(data.jobs.Count, deck.user_partners.Length);
			
			for (int i = 0; i < max; i++) {
				var job = data.jobs[i];
				var partner = deck.user_partners[i].partner;
				var player = new ResultPlayer();
				player.JobImageId = partner.texture_id;
				
				player.JobLevel = job.level;
				player.JobMaxLevel = job.maxLevel;
				player.JobExpAddition = job.addition;
				player.JobExpCurrent = job.current;
				player.NextExp = job.nextExp.ToArray();
			
				players.Add(player);
			}
			
			var items = new List<ResultItem>();
			
			foreach (var item in data.items) {
				var resultItem = new ResultItem();
				resultItem.ItemId = item.itemID;
				resultItem.Count = item.count;
				items.Add(resultItem);
			}
			
			return new ResultMission(result.Name, result.Result, rank, ruby, players, items);
		}
	}
}
