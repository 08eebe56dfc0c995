/*
 * Hands off from the area battle screens to the battle scene. The coroutine copies the target,
 * area, items and leader weapon from AreaBattleManager.Data into the shared game data, then starts
 * sound and the tips loading screen. Once that screen reports completion, it clears the area
 * battle assets and data and starts loading the Battle scene. randomMatch chooses the dungeon name
 * and is passed on as the random flag.
 */
using UnityEngine;

/// <summary>
/// 決定アクション
/// </summary>
namespace AreaBattle.Task {

	public class ActionEntry : AreaBattleActionTask {

		/// <summary>
		/// ランダムマッチ
		/// </summary>
		public bool randomMatch = false;

		/// <summary>
		/// イテレータ
		/// </summary>
		private System.Collections.IEnumerator entry;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ActionEntry()
		{
		}

		/// <summary>
		/// 情報
		/// </summary>
		protected override string info {
			get {
				return this.randomMatch ? "RandomEntry" : "SelectEntry";
			}
		}

		/// <summary>
		/// 実行開始
		/// </summary>
		protected override void OnExecute()
		{
			this.entry = Entry();
		}

		/// <summary>
		/// 実行中
		/// </summary>
		protected override void OnUpdate()
		{
			if( this.entry != null ) {
				if( this.entry.MoveNext() == false ) {
					this.entry = null;
				}
			}
		}



		/// <summary>
		/// エントリー処理
		/// </summary>
		private System.Collections.IEnumerator Entry()
		{
			AreaBattleData data = AreaBattleManager.Data;

			// ゲームデータ設定
			Nordatro.GameData.DungeonName = this.randomMatch ? data.BattleArea.name : string.Format( "「{0}」に挑戦", data.TargetUser.pvp_user.pvp_class );
			Nordatro.GameData.QuestName = "魔界統一戦";
			Nordatro.GameData.BattleUser = data.TargetUser.pvp_user.user_id;
			Nordatro.GameData.BattleRandom = this.randomMatch;
			// アイテム設定 (picked on the item panel)
			Nordatro.GameData.BattleItems = data.SelectItemIds.ToArray();

			// デッキ設定
			int leaderId = data.MyRanking.pvp_user.weapon_id;
			Nordatro.GameData.SelectDeckLeader = leaderId;

			Nordatro.SoundController.StopBGM( 0.2f );
			Nordatro.SoundController.PlaySE( Nordatro.Sound.SE.QuestStart, null );

			int audioId = 9;
			Nordatro.WeaponVoice.Play( leaderId, audioId, false );

			// プロローグ、エピローグ初期化
			Menu.MenuManager.prologueId = null;
			Menu.MenuManager.epilogueId = null;

			var sceneFront = Nordatro.SingletonMonoBehaviour<Nordatro.SceneFront>.Instance;
			sceneFront.TipsLoading.SetActive( true );
			sceneFront.TipsLoading.Init( leaderId );

			while( sceneFront.TipsLoading.IsCompleted == false ) {
				yield return null;
			}

			// バトルシーンへ
			AreaBattleManager.Asset.Clear();
			AreaBattleManager.Data.Clear();

			Application.LoadLevelAsync( "Battle" );
		}

	}

}
