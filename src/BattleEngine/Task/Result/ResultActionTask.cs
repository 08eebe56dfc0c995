/*
 * Shared base for result-flow actions. OnInit caches the agent's SceneState for subclasses.
 * CreateRequestData packs the battle log and the current player and enemy state into a
 * finish-battle request. SetResponseData turns the server reply into a ResultBattle stored on
 * BattleManager.Data.Result, which ActionSetup, ActionWeapon and ActionVoiceMVP read, so it must
 * run before them. The response's per-player arrays are read by the same position as Players.List,
 * the order in which the request's per-weapon arrays are written.
 */
using System;
using LegacyNodeCanvas;
using API = BattleEngine.Task.Result.ActionApi;
using System.Collections.Generic;
using System.Linq;

namespace BattleEngine.Task.Result
{
	[Category("BattleEngine/Result")]
	public abstract class ResultActionTask : ActionTask
	{
		/// <summary>
		/// Taken from the owning agent in OnInit; ActionTapWait uses it for the tap flag.
		/// </summary>
		protected SceneState state;

		protected ResultActionTask () {}

		protected override string OnInit ()
		{
			state = ownerSystem.agent.GetComponent<SceneState>();
			return null;
		}

		protected ApiCall.FinishBattleRequest CreateRequestData( API.ResultType type )
		{
			BattleLogger log = BattleManager.Data.Logger;
			ApiCall.FinishBattleRequest request = new ApiCall.FinishBattleRequest();

			// The result is the enum name in lower case, for example Win becomes "win".
			request.result					= type.ToString().ToLower();
			request.got_ruby				= (int)log.RubyTotal;			// 合計取得Ruby数
			request.diverged				= (bool)BattleManager.Data.Wave.Data.IsSecret;	 	// 分岐したか

			request.battle_session_id		= (int)BattleManager.Data.Basic.SessionId;
			request.blaze_drive_finish		= log.LastWave.LastHit.Any( hit => (bool)hit.IsBlaze );			// BD終了かどうか
			request.break_finish			= log.LastWave.LastHit.Any( hit => (bool)hit.IsBreakDamage );	// ブレイク終了かどうか
			// With zero hits, 0 equals 0, so no_guard is true.
			request.no_guard				= (int)log.TotalHit == (int)log.DirectHitTotal;	// ノーガード
			// All_guard needs at least one hit, so a battle with zero hits sends false.
			request.all_guard				= 0 < (int)log.TotalHit && (int)log.TotalHit == (int)log.GuardHitTotal;	// オールガード
			request.no_knock_down			= ( 0 == (int)log.DownPlayerTotal );			// ノックダウン無し

			// The three lists are built in one loop, so index i in each refers to the same player
			// weapon.
			var hps = new List<int>();
			var lps = new List<int>();
			var damages = new List<long>();
			foreach ( Player player in BattleManager.Data.Players.List ){
				hps.Add( player.Data.Weapon.Data.Hp );
				lps.Add( player.Data.Weapon.Data.Lp );
				damages.Add( log.TotalWeaponDamage( (int)player.Data.Weapon.Data.Id ) );
			}

			// Defeated enemies from both normal and secret troops go into one list, normal troops
			// first.
			var killIds = new List<int>();
			foreach ( EnemyTroop troop in BattleManager.Data.Wave.NormalTroops ){
				foreach ( Enemy enemy in troop.Enemies ){
					if( (bool)enemy.Data.IsDown ) {
						killIds.Add( (int)enemy.Data.WaveEnemyId );
					}
				}
			}

			foreach ( EnemyTroop troop in BattleManager.Data.Wave.SecretTroops ){
				foreach ( Enemy enemy in troop.Enemies ){
					if( (bool)enemy.Data.IsDown ) {
						killIds.Add( (int)enemy.Data.WaveEnemyId );
					}
				}
			}

			request.weapon_hps = hps.ToArray();
			request.weapon_lps = lps.ToArray();
			request.given_damages = damages.ToArray();
			request.quest_wave_enemy_ids = killIds.ToArray();

			// バトルログ送信
			request.log = BattleManager.Data.Logger.ToJsonLog();

			return request;
		}

		protected void SetResponseData( API.ResultType type, Model.BattleResult result )
		{
			// チュートリアルデータ更新
			if ( Nordatro.GameData.IsTutee ) {
				Tutorial.TutorialManager.Step( Nordatro.GameData.TuteeStep );
			}

			// エリア情報更新
			if ( result.area_opened ) {
				Nordatro.GameData.NewArea = true;
			}

			var bonusRecord = new List<int>();
			// Only the set flags are added, in this fixed order; for example, only no_guard and
			// all_guard set gives a list of two.
			if( result.blaze_drive_finish ) { bonusRecord.Add( (int)ResultRecord.BlazeDrive ); }
			if( result.no_knock_down ) { bonusRecord.Add( (int)ResultRecord.NoKnockDown ); }
			if( result.no_damage ) { bonusRecord.Add( (int)ResultRecord.NoDamage ); }
			if( result.near_death ) { bonusRecord.Add( (int)ResultRecord.NearDeath ); }
			if( result.no_guard ) { bonusRecord.Add( (int)ResultRecord.NoGuard ); }
			if( result.all_guard ) { bonusRecord.Add( (int)ResultRecord.AllGuard ); }

			var rank = new ResultRank();
			rank.Level		= result.user_growth.before_level;
			rank.Current	= result.user_growth.before_exp;
			rank.Addition	= result.user_growth.exp_difference;
			rank.NextExp	= result.user_growth.level_up_exps;

			var ruby = new ResultRuby();
			ruby.Current	= result.before_ruby;
			ruby.Addition	= result.ruby;

			var fame = new ResultFame();
			fame.Current	= result.before_score;
			fame.Bonus		= result.score_bonus;
			fame.Addition	= result.score_diff;
			// Records always holds all six score bonuses, in the same order as the flags above,
			// whether or not each flag is set.
			fame.Records	= new long[] { result.blaze_drive_finish_score_bonus, result.no_knock_down_score_bonus,
				result.no_damage_score_bonus, result.near_death_score_bonus, result.no_guard_score_bonus, result.all_guard_score_bonus };

			var resultPlayers = new List<ResultPlayer>();
			// Lost_flags, ranks, arts_level_up, partner_growths and material_growths are indexed
			// by the player's position in Players.List.
			for ( int i = 0; i < BattleManager.Data.Players.List.Count; i++ ){
				var player = new ResultPlayer();
				Player battlePlayer = BattleManager.Data.Players.List[i];

				player.Battle = battlePlayer;
				player.IsLost = result.lost_flags[i];

				// Outside a win, Order, skill, job and materia fields are left at their defaults.
				if ( type == API.ResultType.Win ) {
					Model.ExpGrowth growth = result.partner_growths[i];
					player.Order		= result.ranks[i];
					player.SkillUp		= result.arts_level_up[i];

					player.JobLevel			= growth.before_level;
					player.JobMaxLevel		= (int)battlePlayer.Data.Job.MaxLevel;
					player.JobExpCurrent	= growth.before_exp;
					player.JobExpAddition	= growth.exp_difference;
					player.NextExp			= growth.level_up_exps;

					// 装備マテリアの成長
					Model.MaterialGrowth materia = result.material_growths[i];
					player.MateriaExpAddition	= materia.exp;
					// Materia ids and growths are paired by index j; the length is taken from
					// growths.
					player.Materias				= new ResultMateria[materia.growths.Length];
					for ( int j = 0; j < materia.growths.Length; j++ ) {
						Model.ExpGrowth materiaGrowth = materia.growths[j];
						player.Materias[j] = new ResultMateria() {
							MateriaId	= materia.material_ids[j],
							Level		= materiaGrowth.before_level,
							MaxLevel	= materiaGrowth.max_level,
							Exp			= materiaGrowth.before_exp,
							NextExp		= materiaGrowth.level_up_exps,
						};
					}
				}

				resultPlayers.Add( player );
			}

			var drops = new ResultDrops();
			// Drops are filled only on a win; any other result gets an empty ResultDrops.
			if ( type == API.ResultType.Win ) {
				if ( 0 < result.emerald ) {
					var item = new ResultDropItem();
					item.ItemId = 2001; // Emerald
					item.Count  = result.emerald;
					drops.AddItem( item );
				}

				foreach ( Model.QuestReward reward in result.first_time_rewards ) {
					var drop = new ResultReward();
					drop.ItemId = reward.item_id;
					drop.JobId  = reward.job_texture_id;
					drop.Name   = reward.content_name;
					drop.Count  = reward.quantity;
					drops.AddReward( drop );
				}

				foreach ( Model.DropItem dropItem in result.drop_items ) {
					var drop = new ResultDropItem();
					drop.ItemId = dropItem.item_id;
					drop.JobId  = dropItem.job_texture_id;
					drop.Count  = dropItem.quantity;
					drops.AddItem( drop );
				}
				
				foreach ( Model.UserWeapon userWeapon in result.drop_user_weapons ) {
					var drop = new ResultDropWeapon();
					drop.WeaponId		= userWeapon.weapon_id;
					drop.Status			= DropStatus.None;
					drop.ElementId		= userWeapon.weapon.element_id;
					drop.TypeId			= userWeapon.weapon.weapon_type_id;
					drop.RarityCode		= userWeapon.weapon.rarity_code;
					drop.Name			= userWeapon.weapon.name;
					drop.Intro			= userWeapon.weapon.intro;

					// Later flags override earlier ones, so Maximum outranks Reinforce, which
					// outranks New. For example, new_arrival together with limit_break_max gives
					// Maximum, and ActionSetup then loads no voice.
					if( userWeapon.new_arrival ) drop.Status = DropStatus.New;
					if( userWeapon.auto_limit_break ) drop.Status = DropStatus.Reinforce;
					if( userWeapon.limit_break_max ) drop.Status = DropStatus.Maximum;

					drops.AddWeapon( drop );
				}

				// Only the first four friends in OrderUserIds get a message and a drop. Any fifth
				// friend gets an empty assist, and its Drop is left unchanged.
				for ( int i = 0; i < BattleManager.Data.Friend.OrderUserIds.Count; i++ ) {
					var userId = (int)BattleManager.Data.Friend.OrderUserIds[i];
					FriendPlayer frined = BattleManager.Data.Friend.GetFriend( userId );

					// フレンドアシスト
					Model.BattleResult_Message message = null;
					switch( i ) {
					case 0: message = result.message1; break;
					case 1: message = result.message2; break;
					case 2: message = result.message3; break;
					case 3: message = result.message4; break;
					}

					if ( !object.ReferenceEquals( message, null ) ) {
						frined.Assist = new FriendAssist( message.show_heart, message.body );
					}else{
						frined.Assist = new FriendAssist( false, string.Empty );
					}

					// フレンドドロップ
					if ( Array.FindIndex( result.room_members, member => member.id == userId ) < 0 ){
						frined.Data.IsRetreat = true;
					}else{
						switch( i ){
						case 0: frined.Drop = CreateFriendDrop( result.mature_drop1 ); break;
						case 1: frined.Drop = CreateFriendDrop( result.mature_drop2 ); break;
						case 2: frined.Drop = CreateFriendDrop( result.mature_drop3 ); break;
						case 3: frined.Drop = CreateFriendDrop( result.mature_drop4 ); break;
						}
					}
				}
			}

			// This replaces any earlier result; IsWin comes from whether the type is Win.
			BattleManager.Data.Result = new ResultBattle( API.ResultType.Win == type, Nordatro.GameData.QuestName,
		         bonusRecord, rank, ruby, fame, resultPlayers, drops );
			BattleManager.Data.Result.Brave = new ResultBrave( result.show_brave, result.before_brave, result.after_brave );
		}

		/// <summary>
		/// This returns null for a missing drop, and ActionSetup skips such friends.
		/// </summary>
		FriendDrop CreateFriendDrop( Model.DropItem dropItem )
		{
			if ( object.ReferenceEquals( dropItem, null ) ) return null;

			// A weapon takes precedence over an item. Its fields come from master data looked up
			// by id, with only the count and status flags taken from the drop.
			if ( !object.ReferenceEquals( dropItem.user_weapon, null ) && 0 < dropItem.user_weapon.weapon_id ){
				var weaponId = dropItem.user_weapon.weapon_id;
				Model.Weapon weapon = Nordatro.MasterData.GetWeapon( weaponId );

				var drop = new ResultDropWeapon();
				drop.WeaponId		= weapon.id;
				drop.ElementId		= weapon.element_id;
				drop.TypeId			= weapon.weapon_type_id;
				drop.RarityCode		= weapon.rarity_code;
				drop.Name			= weapon.name;
				drop.Intro			= weapon.intro;
				drop.Count			= dropItem.quantity;

				// If none of these flags is set, Status is not assigned here.
				if( dropItem.user_weapon.new_arrival ) drop.Status = DropStatus.New;
				if( dropItem.user_weapon.auto_limit_break ) drop.Status = DropStatus.Reinforce;
				if( dropItem.user_weapon.limit_break_max ) drop.Status = DropStatus.Maximum;

				return new FriendDrop( drop );
			}
			else if ( 0 < dropItem.item_id || 0 < dropItem.job_texture_id ){
				return new FriendDrop( new ResultDropItem() { ItemId = dropItem.item_id, JobId = dropItem.job_texture_id, Count = dropItem.quantity } );
			}else{
				return null;
			}
		}
	}
}
