/*
 * Shows the dungeon map overlay for Data.MapData. It loads the map texture, plays the show
 * animation, reveals the icons and moves the player, then waits for the map's IsClose before
 * playing the hide animation. OnStop deactivates the overlay.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionDungeonMap : EventQuestActionTask
	{
		private IEnumerator dungeonMap;
		private Texture2D mapTexture;
		protected override string info
		{
			get { return "DungeonMap"; }
		}
		// 開始処理.
		protected override void OnExecute()
		{
			dungeonMap = ShowDungeonMap();
			// The first step runs here, so the map is activated and its texture load begins in the
			// same frame the task starts.
			dungeonMap.MoveNext();
		}
		// 更新処理.
		protected override void OnUpdate()
		{
			if (dungeonMap != null && !dungeonMap.MoveNext())
			{
				dungeonMap = null;
			}
			if (dungeonMap == null)
			{
				EndAction();
			}
		}
		// 終了処理.
		protected override void OnStop()
		{
			EventQuestScene.Front.DungeonMap.SetActive(false);
		}
		private IEnumerator ShowDungeonMap()
		{
			UI.DungeonMap map = EventQuestScene.Front.DungeonMap;
			map.SetActive(true);
			MapData mapData = EventQuestScene.Data.MapData;
			var load = EventQuestScene.Asset.LoadDungeonMap(mapData.MapImageId);
			while (load.MoveNext()) { yield return null; }
			map.Setup(mapData, EventQuestScene.Asset.DungeonMap());
			map.Animator.SetBool("IsShow", true);
			// A normalizedTime above 1 means the "Show" state has played through once. The check
			// comes after a yield, so the Animator has a frame to react to the bool.
			while (true)
			{
				yield return null;
				var info = map.Animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Show") && 1.0f < info.normalizedTime) { break; }
			}
			var tween = map.ShowIcons();
			while (tween.IsPlaying()) { yield return null; }
			map.MovePlayer();
			// IsClose is reset here, so only a close that happens after this point ends the wait.
			map.IsClose = false;
			while (!map.IsClose) { yield return null; }
			map.Animator.SetBool("IsShow", false);
			while (true)
			{
				yield return null;
				var info = map.Animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Hide") && 1.0f < info.normalizedTime) { break; }
			}
		}
	}
}
