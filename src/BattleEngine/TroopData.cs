/*
 * Describes a troop's battle settings and its list of background states. PlayState returns the
 * first state whose condition holds, so the order of States sets priority. Conditions read live
 * battle data from BattleManager: wave number, secret flag, the HP of the enemy shown in the
 * gauge, survivor count, elapsed time and time left.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using MsgPack;
using UnityEngine;

namespace BattleEngine
{
	public class TroopData
	{
		public TroopData ()
		{
		}

		public TroopData (	int sequence, int background, int music, int showMaximum,
							int limitTime, float fighterScale, BGState [ ] states )
		{
			Sequence = sequence;
			Background = background;
			Music = music;
			ShowMaximum = showMaximum;
			LimitTime = limitTime;
			FighterScale = fighterScale;
			States = states;

			// A scale of zero or less is replaced with 0.7.
			if ( ( float )FighterScale <= 0 )
				FighterScale = 0.7f;
		}

		public ObscuredInt		Sequence				{ get; private set; }
		public ObscuredInt		Background				{ get; private set; }
		public ObscuredInt		Music					{ get; private set; }
		public ObscuredInt		ShowMaximum				{ get; private set; }
		public ObscuredInt		LimitTime				{ get; private set; }
		public ObscuredFloat	FighterScale			{ get; private set; }
		public BGState [ ]		States					{ get; private set; }

		public byte[] ToMsgPac ()
		{
			var serializer = new ObjectPacker ();
			return serializer.Pack ( this );
		}

		public BGState PlayState ()
		{
			if ( States == null )
				return null;

			foreach ( var state in States )
				if ( ConditionCheck ( state ) )
					return state;
			return null;
		}

		private bool ConditionCheck ( BGState state )
		{
			// A state with no condition always matches, so later states are never reached after
			// it.
			if ( state.Condition == BGState.ConditionType.None )
				return true;

			if ( state.Condition == BGState.ConditionType.WaveNumber )
				return ( int )BattleManager.Data.Wave.Data.WaveCount == ( int )state.ConditionValue;

			if ( state.Condition == BGState.ConditionType.BattleSecret )
				return ( bool )BattleManager.Data.Wave.Data.IsSecret;
			
			if ( state.Condition == BGState.ConditionType.EnemyHpRate )
			{
				var enemy = BattleManager.UI.Root.Control.EnemyHP.Enemy;
				// The rate is turned into a percentage rounded up. For example, HpRate 0.254
				// becomes 26, which is then compared with the value.
				return enemy != null && Mathf.CeilToInt ( enemy.Data.HpRate * 100 ) <= ( int )state.ConditionValue;
			}
			if ( state.Condition == BGState.ConditionType.EnemyLife )
			{
				var enemy = BattleManager.UI.Root.Control.EnemyHP.Enemy;
				return enemy != null && enemy.Data.Life <= ( int )state.ConditionValue;
			}
			
			if ( state.Condition == BGState.ConditionType.EnemyCount )
			{
				var troop = BattleManager.Data.Wave.StrikeTroop;
				return troop != null && troop.SurvivorCount <= ( int )state.ConditionValue;
			}

			// Elapsed battle time is floored to whole seconds before the comparison.
			if ( state.Condition == BGState.ConditionType.TimeCount )
				return Mathf.FloorToInt ( BattleManager.SceneState.BattleTime ) >= ( int )state.ConditionValue;

			if ( state.Condition == BGState.ConditionType.TimeLeft )
			{
				var troop = BattleManager.Data.Wave.StrikeTroop;
				// A limit below 1 second never matches. For example, limit 180 and time 150.7 give
				// 30 seconds left.
				if ( troop == null || ( int )troop.Data.LimitTime < 1 )
					return false;
				var sec = Mathf.FloorToInt ( BattleManager.SceneState.BattleTime );
				return ( int )troop.Data.LimitTime - sec <= ( int )state.ConditionValue;
			}

			// An unknown condition type never matches.
			return false;
		}
	}
}
