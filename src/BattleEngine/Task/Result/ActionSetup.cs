/*
 * Loads every asset the battle result screen needs, then fills the result UI from
 * BattleManager.Data.Result. OnUpdate advances the ResultSetup coroutine by one step per update.
 * After each step that yields, OnUpdate also pumps a small loader pool, so the queued load
 * coroutines make progress while ResultSetup waits in its IsLoadAsset loops. Loading runs in two
 * phases, player weapon art first and then reward, voice and icon assets, and the UI is built only
 * once both are done. The action ends in the same update in which ResultSetup finishes.
 */
using UnityEngine;
using LegacyNodeCanvas;
using System.Collections;
using System.Collections.Generic;
using UI = BattleEngine.UI;
using API = BattleEngine.Task.Result.ActionApi;
using BattleEngine.UI;
using System.Linq;

namespace BattleEngine.Task.Result
{
	public class ActionSetup : ResultActionTask
	{
		/// <summary>
		/// Slots for up to five load coroutines running at once; a null entry marks a free slot.
		/// </summary>
		IEnumerator[] loadArray	= new IEnumerator[5];
		/// <summary>
		/// Loads waiting for a free slot, started in first-in first-out order.
		/// </summary>
		Queue<IEnumerator> loadQueue = new Queue<IEnumerator>();

		IEnumerator setup;

		public ActionSetup () {}

		/// <summary>
		/// True while any load is still queued or running; ResultSetup polls this between phases.
		/// </summary>
		bool IsLoadAsset { 
			get {
				return ( 0 < loadQueue.Count ) || loadArray.Any( load => !object.ReferenceEquals( load, null ) );
			}
		}

		protected override void OnExecute () 
		{
			// The frame rate is held at 30 while the result screen is set up; OnStop passes -1
			// back to SetFPS.
			Nordatro.Setting.SetFPS( 30 );
			BattleManager.UI.Root.Battle.CanvasBG.PlayIdle();
			setup = ResultSetup();
		}

		protected override void OnUpdate ()
		{
			// The load pool is pumped only after a setup step that yields, so each queued load
			// advances at most one step per update.
			if ( !object.ReferenceEquals( setup, null ) ){
				if ( setup.MoveNext() ){
					ExecuteLoadQueue();
				}
				else {
					setup = null;
				}
			}

			// This is checked separately so that EndAction runs in the same update in which setup
			// finishes.
			if ( object.ReferenceEquals( setup, null ) ){
				EndAction();
			}
		}

		protected override void OnStop()
		{
			Nordatro.Setting.SetFPS( -1 );
		}

		void ExecuteLoadQueue()
		{
			// Each slot is first filled from the queue if empty and then stepped once, and a
			// finished load frees its slot for the next call. For example, with seven loads
			// queued, the first call starts five; the last two start only as earlier ones finish.
			for ( int i = 0, n = loadArray.Length; i < n; i++ ){
				if ( object.ReferenceEquals( loadArray[i], null ) && 0 < loadQueue.Count ) {
					loadArray[i] = loadQueue.Dequeue();
				}

				if ( !object.ReferenceEquals( loadArray[i], null ) ){
					if( !loadArray[i].MoveNext() ) {
						loadArray[i] = null;
					}
				}
			}
		}

		IEnumerator ResultSetup()
		{
			BattleData battleData = BattleManager.Data;
			BattleAsset battleAsset = BattleManager.Asset;
			ResultBattle result = battleData.Result;

			// Result Weapon Load.
			foreach ( ResultPlayer player in result.Players ){
				// Each player's weapon list art is loaded first, in the break variant when the
				// weapon is broken, because SetRankGirls reads it.
				int weaponId = (int)player.Battle.Data.Weapon.Data.WeaponId ;
				bool isBreak = player.Battle.Data.Weapon.Data.IsBreak;
				loadQueue.Enqueue( battleAsset.LoadWeaponListAsset( weaponId, isBreak ) );
			}

			while ( IsLoadAsset ) {
				yield return null;
			}

			// Hash sets collapse repeated ids, so each asset is queued once even when several
			// drops name it.
			var rewardJobs		= new HashSet<int>();
			var rewardWeapons_S	= new HashSet<int>();
			var rewardWeapons_S1= new HashSet<int>();
			var rewardVoices	= new HashSet<int>();
			
			// from drop reward data.
			foreach ( ResultReward reward in result.Drops.Rewards ){
				rewardJobs.Add( reward.JobId );
			}

			// from drop data.
			foreach ( ResultDropItem item in result.Drops.Items ){
				rewardJobs.Add( item.JobId );
			}

			// from my drop weapons.
			foreach ( ResultDropWeapon weapon in result.Drops.Weapons ){
				rewardWeapons_S1.Add( weapon.WeaponId );	// S.1

				// Only drops whose status is exactly New get a voice load; Reinforce and Maximum
				// drops do not.
				if ( weapon.Status == DropStatus.New ) {
					rewardVoices.Add( weapon.WeaponId );
				}
			}

			// from friend drop data.
			foreach( var userId in battleData.Friend.OrderUserIds ) {
				FriendPlayer friend = battleData.Friend.GetFriend( userId );
				// Friends without a drop are skipped; CreateFriendDrop leaves Drop null when the
				// server sent nothing usable.
				if ( object.ReferenceEquals( friend.Drop, null ) ) continue;

				if ( !object.ReferenceEquals( friend.Drop.Item, null ) ){
					rewardJobs.Add( friend.Drop.Item.JobId );
				}

				if ( !object.ReferenceEquals( friend.Drop.Weapon, null ) ){
					rewardWeapons_S.Add( friend.Drop.Weapon.WeaponId );	// S

					if( friend.Drop.Weapon.Status == DropStatus.New ) {
						rewardVoices.Add( friend.Drop.Weapon.WeaponId );
					}
				}
			}

			foreach ( int jobId in rewardJobs) {
				// Ids of zero or below are skipped here and in each loop below.
				if ( 0 < jobId ) {
					loadQueue.Enqueue( battleAsset.LoadRewardPartnerAsset( jobId ) );
				}
			}

			// A weapon dropped both by the player and by a friend appears once in the union and is
			// loaded once with both flags. For example, id 40 in both sets gives StandS | StandS1.
			foreach ( int weaponId in rewardWeapons_S.Union( rewardWeapons_S1 ) ) {
				if ( 0 < weaponId ) {
					BattleAsset.WeaponDropParts parts = BattleAsset.WeaponDropParts.None;
					if ( rewardWeapons_S.Contains( weaponId ) ){
						parts |= BattleAsset.WeaponDropParts.StandS;
					}

					if ( rewardWeapons_S1.Contains( weaponId ) ){
						parts |= BattleAsset.WeaponDropParts.StandS1;
					}

					loadQueue.Enqueue( battleAsset.LoadWeaponDropAsset( weaponId, parts ) );
				}
			}

			foreach ( int weaponId in rewardVoices ) {
				if ( 0 < weaponId ) { 
					loadQueue.Enqueue( LoadVoice( weaponId ) );
				}
			}

			// 装備マテリアのアイコン (each materia once)
			var materiaIcons = new HashSet<int>();
			foreach ( ResultPlayer player in result.Players ){
				foreach ( ResultMateria materia in player.Materias ){
					materiaIcons.Add( materia.MateriaId );
				}
			}
			foreach ( int materiaId in materiaIcons ) {
				if ( 0 < materiaId ) {
					loadQueue.Enqueue( battleAsset.LoadMateriaIcon( materiaId ) );
				}
			}

			var itemIcon = new AssetLoad.ItemIcon();
			loadQueue.Enqueue( itemIcon.LoadBundle() );

			// This second wait ensures that every UI setup below runs only after all reward assets
			// have loaded.
			while ( IsLoadAsset ) {
				yield return null;
			}

			SetRankGirls( result );
			SetWeaponStatus( result );
			SetJob( result );

			// The record counts as perfect when any entry in the last wave's LastHit has IsBlaze
			// set.
			bool isPerfect = battleData.Logger.LastWave.LastHit.Any( hit => (bool)hit.IsBlaze );
			UI.BattleResult uiResult = BattleManager.UI.Root.Battle.Result;
			uiResult.Record.Setup( isPerfect );
			uiResult.Bonus.Setup( result );
			uiResult.Achieve.Exp.Setup( result.Rank );
			uiResult.Achieve.Ruby.Setup( result.Ruby );
			uiResult.Fame.Fame.Setup( result.Fame );
			uiResult.Item.Setup( result.Drops, (int)battleData.Basic.Mature );

			uiResult.Weapon.Setup( result.Drops );
			// The clear-item panel is activated only when there are rewards, which SetResponseData
			// fills from the first-time rewards.
			if ( 0 < result.Drops.Rewards.Count ){
				ClearItem clearItem = BattleManager.UI.Root.ClearItem;
				clearItem.SetActive( true );
				clearItem.Setup( result.Drops );
			}

			// The multi-play bonus and assist pages are set up only in friend battles.
			if ( battleData.Friend.IsFriend ){
				BattleManager.UI.Root.MultiBonus.Setup();
				BattleManager.UI.Root.MultiAssist.Setup();
			}

		}

		/// <summary>
		/// This turns the callback-based voice load into an enumerator that the load pool can poll.
		/// It finishes on the first step after the callback runs.
		/// </summary>
		IEnumerator LoadVoice( int weaponId )
		{
			var isLoad = true;
			Nordatro.WeaponVoice.Load( delegate() {
				isLoad = false;
			}, weaponId, new int[] { 3 } );

			while ( isLoad ){ yield return null; }
		}

		/// <summary>
		/// Players are sorted by ascending Order, so index 0 becomes MVP and each player gets the
		/// background girl slot that matches their rank. Girls must have at least as many entries
		/// as there are players.
		/// </summary>
		void SetRankGirls( ResultBattle result ){
			var girls = BattleManager.UI.Root.Battle.CanvasBG.Girls;
			ResultPlayer[] players = result.Players.OrderBy( p => p.Order ).ToArray();

			for ( var i = 0; i < players.Length; i++ ) {
				ResultPlayer player = players[i];
				player.IsMvp = ( i == 0 ); 

				Texture2D girl;
				int weaponId = (int)player.Battle.Data.Weapon.Data.WeaponId;
				if ( player.Battle.Data.Weapon.Data.IsBreak ) {
					girl = BattleManager.Asset.WeaponDamageLL( weaponId );
				} else {
					girl = BattleManager.Asset.WeaponStandLL( weaponId );
				}

				player.Battle.UIFinishGirl = girls[i];
				player.Battle.UIFinishGirl.SetImage( girl );
			}
		}

		void SetWeaponStatus( ResultBattle result ){
			WeaponList list = BattleManager.UI.Root.Control.Result.Weapons;
			list.ResetActive();

			// The slots here follow the unsorted Players list, unlike the rank order used in
			// SetRankGirls.
			for ( int i = 0; i < result.Players.Count; ++i ){
				ResultPlayer player = result.Players[i];
				list[i].Setup( player );
			}
		}

		void SetJob( ResultBattle result ){
			BattleCharacter character = BattleManager.UI.Root.Battle.Result.Character;
			character.ResetActive();

			for ( int i = 0; i < result.Players.Count; ++i ){
				ResultPlayer player = result.Players[i];
				character[i].Setup( player );
			}
		}

	}
}
