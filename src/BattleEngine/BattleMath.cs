/*
 * Computes battle numbers for both directions of an attack: how many hits land, damage,
 * guard-break damage and gem drops. Player… methods work out what the player's side takes, meaning
 * enemy attack against the weapon's defense and evasion. Enemy… methods work out what the player's
 * weapon deals to the enemy. Each damage routine reads shared state through BattleManager.Data,
 * applies multipliers before flat additions, and ends with RandomRate. PlayerAttackDamage reads
 * the force-death fields that PlayerInstantDeath sets, so that call must come first for an instant
 * kill to take effect.
 */
using UnityEngine;
using System.Collections.Generic;
using BattleEngine.EnemyAI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
	public class BattleMath
	{
		/// <summary>
		/// Six equally likely damage multipliers from 1.0 down to 0.95, so any damage scaled by
		/// RandomRate loses at most 5%.
		/// </summary>
		private static float[] random = new float[]{ 1.0f, 0.99f, 0.98f, 0.97f, 0.96f, 0.95f };
		
		/// <summary>
		/// Random.Range with int bounds excludes the upper bound, so indices 0 to 5 are all
		/// reachable.
		/// </summary>
		public static float RandomRate()
		{
			return random[Random.Range(0, random.Length)];
		}
		
		/// <summary>
		/// hitRank 100 forces a hit and evadeRank -100 forces a miss; hitRank is checked first, so
		/// it wins if both apply. Otherwise the rank difference is clamped to -6..6 (hit 3 against
		/// evade 10 gives -7, clamped to -6) and looks up a base rate in HitRates. That rate is
		/// multiplied by skillRate, and a difference missing from the table counts as 1.0.
		/// </summary>
		public static float DamageHitRate( int hitRank, int evadeRank, float skillRate )
		{
			if( hitRank == 100 )
			{
				return 1.0f;
			}
			if( evadeRank == -100 )
			{
				return 0;
			}
			
			int sa = Mathf.Clamp( hitRank - evadeRank, -6, 6 );
			ObscuredFloat values;
			if( BattleManager.Data.Basic.HitRates.TryGetValue( sa, out values ) )
			{
				return (float)values * skillRate;
			}
			return 1.0f * skillRate;
		}
		
		/// <summary>
		/// In-place Fisher–Yates shuffle: walking n down from the end, each slot swaps with a
		/// random index from 0 to n inclusive. The same list instance is returned.
		/// </summary>
		public static List<bool> Shuffle( List<bool> list )
		{
			System.Random rand = new System.Random();
			
			int n = list.Count;
			while( 1 < n )
			{
				n--;
				
				int k = rand.Next( n + 1 );
				bool value = list[ k ];
				list[ k ] = list[n];
				list[n] = value;
			}
			return list;
		}
		
		/// <summary>
		/// Splits value into num integer parts that differ by at most one, with the remainder on
		/// the last parts. For value 10 and num 3, n is 3, d is 1, and the while loop raises only
		/// the last slot, giving {3, 3, 4}. num 0 returns an empty array before any division.
		/// </summary>
		public static int[] Split( int value, int num )
		{
			int[] param = new int[num];
			if( param.Length == 0 )
			{
				return param;
			}
			
			int n = value / num;
			int d = value % num;
			
			int i = 0;
			for( ; i < num; i++ )
			{
				param[i] = n;
			}
			// i equals num here; the loop steps back d times, adding one to each of the last d
			// slots.
			while( num - d < i)
			{
				i--;
				param[i]++;
			}
			return param;
		}

		/// <summary>
		/// The skill value, scaled and then raised by passive InstantDeath bonuses, is a percent
		/// chance compared with Random.value * 100. On success the hit log is marked and each hit's
		/// damage is ceil(weapon HP / hit count), so the hits together reach at least full HP. For
		/// example, HP 100 over 3 hits gives 34 each, 102 in total.
		/// </summary>
		public static bool PlayerInstantDeath( AttackData atkData )
		{
			if( atkData.Action.Skill.Type == SkillType.InstantDeath )
			{
				Player player = atkData.Player;

				float rate = (float)atkData.Action.Skill.Value;
				rate *= player.PassiveSkillValue( Skill.Parameter.InstantDeath, Skill.MathType.Multiply );
				rate += player.PassiveSkillValue( Skill.Parameter.InstantDeath, Skill.MathType.Addition );
				
				if( Random.value * 100 <= rate )
				{
					atkData.HitLog.ForceDeath = true;

					float life = player.Data.Weapon.Data.Hp;
					float num = (int)atkData.Action.AttackHit;
					atkData.HitLog.ForceDamage = Mathf.CeilToInt( life / num );

					return true;
				}
			}
			return false;
		}
		
		public static bool[] PlayerDamageImpacts( AttackData atkData )
		{
			Player player = atkData.Player;
			Enemy enemy = atkData.Enemy;
			
			int num = (int)atkData.Action.AttackHit;
			int eHitRank = (int)enemy.Data.HitRateRank;
			int pEvadeRank = (int)player.Data.Weapon.Data.EvadeRateRank;
			// A weapon below full MP loses evasion rank by MagicHitRank; MpRate 0.75 removes 2
			// ranks.
			if( player.Data.Weapon.Data.MpRate < 1 )
			{
				pEvadeRank -= MagicHitRank( player.Data.Weapon.Data.MpRate );
			}
			
			float rate = player.PassiveSkillValue( Skill.Parameter.EnemyHit, Skill.MathType.Multiply );
			
			rate *= RemHpSkillRate( player, Skill.Parameter.RemHP_EnemyHit, Skill.MathType.Multiply );
			rate *= FellDownSkillRate( player, Skill.Parameter.FellDown_EnemyHit, Skill.MathType.Multiply );
			
			if( player.Data.Weapon.Data.IsBreak )
			{
				rate *= player.PassiveSkillValue( Skill.Parameter.Break_EnemyHit, Skill.MathType.Multiply );
			}
			
			float hitRate = DamageHitRate( eHitRank, pEvadeRank, rate );
			// The landing count rounds up, so 5 hits at rate 0.5 gives 3. A rate above 1 yields
			// more than num, which makes every entry true.
			int trueNum = Mathf.CeilToInt( num * hitRate );
			
			List<bool> list = new List<bool>();
			for( int i = 0; i < num; i++ )
			{
				list.Add( i < trueNum );
			}
			// Only a partial result is shuffled, spreading the landing hits over the sequence
			// instead of leaving them all first.
			return ( trueNum != num ? Shuffle( list ) : list ).ToArray();
		}
		
		/// <summary>
		/// Damage the player's side takes: enemy attack times the action rate, reduced by a defense
		/// value built from job rates, skills, buffs, items and HP-based rates. The total is then
		/// scaled by enemy element and weapon-type rates, guard and the random spread. Each job and
		/// enemy rate used is stored in the result next to Total.
		/// </summary>
		public static BattleDamage PlayerAttackDamage( AttackData atkData, HitLog.HitData hitData )
		{
			Player player = atkData.Player;
			Enemy enemy = atkData.Enemy;
			BattleItem item = BattleManager.Data.Item;
			
			BattleDamage result = new BattleDamage();
			result.Total = (ObscuredFloat)(int)enemy.Data.Attack;
			result.Total = (ObscuredFloat)((float)result.Total * (float)atkData.Action.AttackRate);
			
			float defense = (int)player.Data.Weapon.Data.Defense;
			int eId = (int)player.Data.Weapon.Data.ElementId;
			
			result.JobElementRate = (ObscuredFloat)player.Data.Job.Abilities.ElementList.DefenseRate( eId );
			defense *= (float)result.JobElementRate;
			
			int wId = (int)player.Data.Weapon.Data.WeaponTypeId;

			result.JobWeaponRate = (ObscuredFloat)player.Data.Job.Abilities.WeaponList.DefenseRate( wId );
			defense *= (float)result.JobWeaponRate;
			
			defense *= player.PassiveSkillValue( Skill.Parameter.Defense, Skill.MathType.Multiply );
			defense *= player.BuffSkillValue( Skill.Parameter.Defense, Skill.MathType.Multiply );
			
			defense *= item.AggregateValue( Item.Parameter.Defense, Item.MathType.Multiply, eId, player, enemy );
			defense *= item.AggregateValue( Item.Parameter.Barrier, Item.MathType.Multiply, (int)enemy.Data.ElementId, player, enemy );
			
			defense *= RemHpSkillRate( player, Skill.Parameter.RemHP_Defense, Skill.MathType.Multiply );
			defense *= FellDownSkillRate( player, Skill.Parameter.FellDown_Defense, Skill.MathType.Multiply );
			
			if( player.Data.Weapon.Data.IsBreak )
			{
				defense *= player.PassiveSkillValue( Skill.Parameter.Break_Defense, Skill.MathType.Multiply );
			}
			
			// Flat defense bonuses are added after all multipliers, so none of those multipliers
			// scale them.
			defense += player.PassiveSkillValue( Skill.Parameter.Defense, Skill.MathType.Addition );
			defense += player.BuffSkillValue( Skill.Parameter.Defense, Skill.MathType.Addition );
			
			defense += item.AggregateValue( Item.Parameter.Defense, Item.MathType.Addition, eId, player, enemy );
			defense += item.AggregateValue( Item.Parameter.Barrier, Item.MathType.Addition, (int)enemy.Data.ElementId, player, enemy );
			
			if( player.Data.Weapon.Data.IsBreak )
			{
				defense += player.PassiveSkillValue( Skill.Parameter.Break_Defense, Skill.MathType.Addition );
			}
			
			// Defense only reduces the part above the weapon's minimum share. With Total 100,
			// MinDamageRate 0.1 and defense 50, valid is max(0, 90 - 50) = 40 and Total becomes 10
			// + 40 = 50. ArmorPierce skips this step, so defense has no effect.
			if( atkData.Action.Skill.Type != SkillType.ArmorPierce )
			{
				float minRate = (float)player.Data.Weapon.Data.MinDamageRate;
				float valid = Mathf.Max( 0, (float)result.Total * ( 1.0f - minRate ) - defense );
				result.Total = (ObscuredFloat)((float)result.Total * minRate + valid);
			}
			
			result.EnemyElementRate = (ObscuredFloat)enemy.Data.Abilities.ElementList.AttackRate( eId );
			result.Total = (ObscuredFloat)((float)result.Total * (float)result.EnemyElementRate);
			
			result.EnemyAttackRate = (ObscuredFloat)enemy.Data.Abilities.AttackList.AttackRate( wId );
			result.Total = (ObscuredFloat)((float)result.Total * (float)result.EnemyAttackRate);
			
			result.IsGuard = hitData.IsGuard;
			// A just guard keeps 20% of the damage and a normal guard 50%, before guard skills
			// scale it and add to it.
			if( result.IsGuard )
			{
				result.Total = (ObscuredFloat)((float)result.Total * ( hitData.IsJust ? 0.2f : 0.5f ));
				
				Skill.Parameter gp = Skill.Parameter.GuardDefense;
				result.Total = (ObscuredFloat)((float)result.Total * player.PassiveSkillValue( gp, Skill.MathType.Multiply ));
				result.Total = (ObscuredFloat)((float)result.Total + player.PassiveSkillValue( gp, Skill.MathType.Addition ));
			}
			
			result.Total = (ObscuredFloat)((float)result.Total * RandomRate());
			// After the random spread, the damage is at least 1.
			result.Total = (ObscuredFloat)Mathf.Max( (float)result.Total, 1.0f );
			
			// A successful instant death replaces everything computed above with the per-hit
			// ForceDamage.
			if( atkData.HitLog.ForceDeath )
			{
				result.Total = (ObscuredFloat)(int)atkData.HitLog.ForceDamage;
			}
			return result;
		}
		
		/// <summary>
		/// Starts from the weapon's Destruction, multiplied by 2 for a just guard or 1.5 for a
		/// normal guard. GuardBreak skills and buffs then scale it and add flat amounts, and
		/// MagicDamageRate applies when MP is below full.
		/// </summary>
		public static int PlayerBrokenDamage( AttackData atkData, HitLog.HitData hitData )
		{
			Player player = atkData.Player;
			Enemy enemy = atkData.Enemy;
			
			float rslt = (int)player.Data.Weapon.Data.Destruction;
			if( hitData.IsGuard )
			{
				rslt *= ( hitData.IsJust ? 2.0f : 1.5f );
			}
			
			Skill.Parameter parameter = Skill.Parameter.GuardBreak;
			Skill.MathType type = Skill.MathType.Multiply;
			rslt *= player.PassiveSkillValue( parameter, type );
			rslt *= player.BuffSkillValue( parameter, type );
			
			type = Skill.MathType.Addition;
			rslt += player.PassiveSkillValue( parameter, type );
			rslt += player.BuffSkillValue( parameter, type );

			if( player.Data.Weapon.Data.MpRate < 1 )
			{
				rslt *= MagicDamageRate( player.Data.Weapon.Data.MpRate );
			}
			
			// f records whether any bonus applied: the enemy's element DefenseRate above 1, or its
			// guard already broken. The final 0.1 always applies, so with no bonus the value drops
			// to a tenth, while any bonus's x10 cancels it. Destruction 40 with only the element
			// bonus gives 40 * 1.5 * 10 * 0.1 = 60, before the random spread and rounding up.
			bool f = false;
			int id = (int)player.Data.Weapon.Data.ElementId;
			if( 1.0f < enemy.Data.Abilities.ElementList.DefenseRate( id ) )
			{
				f = true;
				rslt *= 1.5f;
			}
			if( enemy.Data.Guard.IsBreak )
			{
				f = true;
				rslt *= 1.2f;
			}
			if( f )
			{
				rslt *= 10;
			}
			
			rslt *= 0.1f;
			rslt *= RandomRate();
			return Mathf.CeilToInt( rslt );
		}
		
		/// <summary>
		/// Only a just guard drops sapphires, picking 2, 4, 6 or 8 with equal chance; otherwise the
		/// result is 0.
		/// </summary>
		public static int GuardSapphireDrop( bool isJust )
		{
			int result = 0;
			
			if( isJust )
			{
				int[] temp = new int[]{ 2, 4, 6, 8 };
				result = temp[Random.Range(0, temp.Length)];
			}
			
			return result;
		}
		
		/// <summary>
		/// Blaze attacks go to EnemyBlazeDamageImpacts. Otherwise the hit count is the weapon's
		/// AttackHits entry for the current chain step. Landing hits are then chosen as in
		/// PlayerDamageImpacts, using the weapon's hit rank against the enemy's evade rank.
		/// </summary>
		public static bool[] EnemyDamageImpacts( AttackData atkData, bool isBlaze )
		{
			if( isBlaze )
			{
				return EnemyBlazeDamageImpacts( atkData );
			}
			Player player = atkData.Player;
			Enemy enemy = atkData.Enemy;
			
			int cHit = (int)player.Data.Chain.ChainHit;
			int all = (int)player.Data.Weapon.Data.AttackCount;
			// ChainHit is clamped to 1..AttackCount to index AttackHits; an out-of-range chain is
			// logged as a warning and used in its clamped form.
			int the = Mathf.Clamp( cHit, 1, all );
			
			if( cHit != the )
			{
				Debug.LogWarning( "チェイン数の値が不正です (" + cHit + "/" + all + ")" );
			}
			int num = (int)player.Data.Weapon.Data.AttackHits[the - 1];
			
			int pHitRank = (int)player.Data.Weapon.Data.HitRateRank;
			int eEvadeRank = (int)enemy.Data.EvadeRateRank;
			
			float rate = player.PassiveSkillValue( Skill.Parameter.PlayerHit, Skill.MathType.Multiply );
			
			rate *= RemHpSkillRate( player, Skill.Parameter.RemHP_PlayerHit, Skill.MathType.Multiply );
			rate *= FellDownSkillRate( player, Skill.Parameter.FellDown_PlayerHit, Skill.MathType.Multiply );
			
			if( player.Data.Weapon.Data.IsBreak )
			{
				rate *= player.PassiveSkillValue( Skill.Parameter.Break_PlayerHit, Skill.MathType.Multiply );
			}
			
			float hitRate = DamageHitRate( pHitRank, eEvadeRank, rate );
			
			int trueNum = Mathf.CeilToInt( num * hitRate );
			
			List<bool> list = new List<bool>();
			for( int i = 0; i < num; i++ )
			{
				list.Add( i < trueNum );
			}
			return ( trueNum != num ? Shuffle( list ) : list ).ToArray();
		}
		/// <summary>
		/// Every blaze hit lands. The hit count comes from Blaze.Hits at ChainHit - 1, and a chain
		/// beyond the array falls back to the last entry.
		/// </summary>
		static bool[] EnemyBlazeDamageImpacts( AttackData atkData )
		{
			Player player = atkData.Player;
			
			int the = player.Data.Blaze.ChainHit - 1;
			
			if( player.Data.Blaze.Hits.Length <= the )
			{
				the = player.Data.Blaze.Hits.Length - 1;
			}
			int num = (int)player.Data.Blaze.Hits[the];
			
			bool[] array = new bool[num];
			for( int i = 0; i < array.Length; i++ )
			{
				array[i] = true;
			}
			return array;
		}
		
		/// <summary>
		/// Damage the enemy takes from the player's weapon. Blaze attacks scale attack by boost,
		/// blaze level (level 20 gives 20 / 100 * 1.55 + 1 = 1.31) and affection level. Both paths
		/// then take BlazeRankRate, job and enemy rates, skill, buff, item and HP-based
		/// multipliers, flat additions, and finally the magic, break and random factors.
		/// </summary>
		public static BattleDamage EnemyAttackDamage( AttackData atkData, bool isBreak )
		{
			Enemy enemy = atkData.Enemy;
			Player player = atkData.Player;
			BattleItem item = BattleManager.Data.Item;
			
			BattleDamage result = new BattleDamage();
			result.IsBlaze = atkData.HitLog.IsBlaze;

			result.Total = (ObscuredFloat)(int)player.Data.Weapon.Data.Attack;
			if( result.IsBlaze )
			{
				result.Total = (ObscuredFloat)((float)result.Total * (float)player.Data.Blaze.Boost);
				result.Total = (ObscuredFloat)((float)result.Total * ((int)player.Data.Blaze.Level / 100f * 1.55f + 1.0f));
				result.Total = (ObscuredFloat)((float)result.Total * ((int)player.Data.Weapon.Data.AffectionLevel / 100f + 1.0f));
				WeaponData wepData = player.Data.Weapon.Data;
				Nordatro.WeaponHealth.Status hp = Nordatro.WeaponHealth.LpCheck( wepData.Lp, (int)wepData.LpMax );
				// Blaze damage uses the LpCheck state and grows as weapon health falls: x5 broken,
				// x2 danger, x1.3 warning; any other state leaves it unchanged.
				switch( hp )
				{
				case Nordatro.WeaponHealth.Status.Broken:
					{
						result.Total = (ObscuredFloat)((float)result.Total * 5.0f);
						break;
					}
					
				case Nordatro.WeaponHealth.Status.Danger:
					{
						result.Total = (ObscuredFloat)((float)result.Total * 2.0f);
						break;
					}
					
				case Nordatro.WeaponHealth.Status.Warning:
					{
						result.Total = (ObscuredFloat)((float)result.Total * 1.3f);
						break;
					}
				}
			}
			else
			{
				WeaponData wepData = player.Data.Weapon.Data;
				Nordatro.WeaponHealth.Status hp = Nordatro.WeaponHealth.HpCheck( wepData.Lp, (int)wepData.LpMax );
				// Normal attacks use the HpCheck state with milder multipliers: x2, x1.5 and x1.1.
				switch( hp )
				{
					case Nordatro.WeaponHealth.Status.Broken:
					{
						result.Total = (ObscuredFloat)((float)result.Total * 2.0f);
						break;
					}
					
					case Nordatro.WeaponHealth.Status.Danger:
					{
						result.Total = (ObscuredFloat)((float)result.Total * 1.5f);
						break;
					}
					
					case Nordatro.WeaponHealth.Status.Warning:
					{
						result.Total = (ObscuredFloat)((float)result.Total * 1.1f);
						break;
					}
				}
			}
			result.Total = (ObscuredFloat)((float)result.Total * BlazeRankRate());
			
			int eId = (int)player.Data.Weapon.Data.ElementId;
			result.JobElementRate = (ObscuredFloat)player.Data.Job.Abilities.ElementList.AttackRate( eId );
			result.Total = (ObscuredFloat)((float)result.Total * (float)result.JobElementRate);
			
			int wId = (int)player.Data.Weapon.Data.WeaponTypeId;
			result.JobWeaponRate = (ObscuredFloat)player.Data.Job.Abilities.WeaponList.AttackRate( wId );
			result.Total = (ObscuredFloat)((float)result.Total * (float)result.JobWeaponRate);
			
			result.EnemyElementRate = (ObscuredFloat)enemy.Data.Abilities.ElementList.DefenseRate( eId );
			result.Total = (ObscuredFloat)((float)result.Total * (float)result.EnemyElementRate);
			
			result.EnemyAttackRate = (ObscuredFloat)enemy.Data.Abilities.AttackList.DefenseRate( wId );
			result.Total = (ObscuredFloat)((float)result.Total * (float)result.EnemyAttackRate);
			
			result.Total = (ObscuredFloat)((float)result.Total * player.PassiveSkillValue( Skill.Parameter.Attack, Skill.MathType.Multiply ));
			result.Total = (ObscuredFloat)((float)result.Total * player.BuffSkillValue( Skill.Parameter.Attack, Skill.MathType.Multiply ));
			
			result.Total = (ObscuredFloat)((float)result.Total * item.AggregateValue( Item.Parameter.Attack, Item.MathType.Multiply, eId, player, enemy ));
			
			result.Total = (ObscuredFloat)((float)result.Total * RemHpSkillRate( player, Skill.Parameter.RemHP_Attack, Skill.MathType.Multiply ));
			result.Total = (ObscuredFloat)((float)result.Total * FellDownSkillRate( player, Skill.Parameter.FellDown_Attack, Skill.MathType.Multiply ));
			
			if( player.Data.Weapon.Data.IsBreak )
			{
				result.Total = (ObscuredFloat)((float)result.Total * player.PassiveSkillValue( Skill.Parameter.Break_Attack, Skill.MathType.Multiply ));
			}
			
			if( atkData.HitLog.IsBlaze )
			{
				result.Total = (ObscuredFloat)((float)result.Total * player.PassiveSkillValue( Skill.Parameter.BlazeAttack, Skill.MathType.Multiply ));
				result.Total = (ObscuredFloat)((float)result.Total * item.AggregateValue( Item.Parameter.BlazeAttack, Item.MathType.Multiply, eId, player, enemy ));
				
				result.Total = (ObscuredFloat)((float)result.Total * RemHpSkillRate( player, Skill.Parameter.RemHP_BlazeAttack, Skill.MathType.Multiply ));
				result.Total = (ObscuredFloat)((float)result.Total * FellDownSkillRate( player, Skill.Parameter.FellDown_BlazeAttack, Skill.MathType.Multiply ));
				
				if( player.Data.Weapon.Data.IsBreak )
				{
					result.Total = (ObscuredFloat)((float)result.Total * player.PassiveSkillValue( Skill.Parameter.Break_BlazeAttack, Skill.MathType.Multiply ));
					result.Total = (ObscuredFloat)((float)result.Total + player.PassiveSkillValue( Skill.Parameter.Break_BlazeAttack, Skill.MathType.Addition ));
				}
				result.Total = (ObscuredFloat)((float)result.Total + player.PassiveSkillValue( Skill.Parameter.BlazeAttack, Skill.MathType.Addition ));
				result.Total = (ObscuredFloat)((float)result.Total + item.AggregateValue( Item.Parameter.BlazeAttack, Item.MathType.Addition, eId, player, enemy ));
			}
			// Flat attack bonuses come after all multipliers, so only the magic, break and random
			// factors below scale them.
			result.Total = (ObscuredFloat)((float)result.Total + player.PassiveSkillValue( Skill.Parameter.Attack, Skill.MathType.Addition ));
			result.Total = (ObscuredFloat)((float)result.Total + player.BuffSkillValue( Skill.Parameter.Attack, Skill.MathType.Addition ));
			
			result.Total = (ObscuredFloat)((float)result.Total + item.AggregateValue( Item.Parameter.Attack, Item.MathType.Addition, eId, player, enemy ));
			if( player.Data.Weapon.Data.IsBreak )
			{
				result.Total = (ObscuredFloat)((float)result.Total + player.PassiveSkillValue( Skill.Parameter.Break_Attack, Skill.MathType.Addition ));
			}
			
			if( player.Data.Weapon.Data.MpRate < 1 )
			{
				result.Total = (ObscuredFloat)((float)result.Total * MagicDamageRate( player.Data.Weapon.Data.MpRate ));
			}
			
			// A break hit triples the damage and is recorded in the result.
			if( isBreak )
			{
				result.Total = (ObscuredFloat)((float)result.Total * 3.0f);
			}
			
			result.IsBreak = isBreak;
			result.Total = (ObscuredFloat)((float)result.Total * RandomRate());
			
			return result;
		}
		
		/// <summary>
		/// When the weapon's HP is empty, this returns the math type's default value instead of a
		/// scaled skill. Otherwise the party's FellDownRate decides how much of the passive skill
		/// applies, through VariableSkillRate.
		/// </summary>
		public static float FellDownSkillRate( Player player, Skill.Parameter parameter, Skill.MathType type )
		{
			if( player.Data.Weapon.Data.HpEmpty )
			{
				return type.DefaultValue();
			}
			
			float rate = BattleManager.Data.Players.FellDownRate;
			return VariableSkillRate( rate, player.PassiveSkillValue( parameter, type ) );
		}
		
		/// <summary>
		/// The lower the weapon's HP, the stronger the skill: at 25% HP the rate is 0.75.
		/// </summary>
		public static float RemHpSkillRate( Player player, Skill.Parameter parameter, Skill.MathType type )
		{
			float rate = 1 - player.Data.Weapon.Data.HpRate;
			return VariableSkillRate( rate, player.PassiveSkillValue( parameter, type ) );
		}
		
		/// <summary>
		/// Blends a skill factor toward 1 by rate, clamped to 0..1. A bonus above 1 grows with
		/// rate: skill 1.4 at rate 0.5 gives 1.2. A factor between 0 and 1 is 1 at rate 0 and
		/// reaches its full value at rate 1: skill 0.6 at rate 0.5 gives 0.8. A skill of exactly 1,
		/// zero or below returns 1.
		/// </summary>
		public static float VariableSkillRate( float rate, float skill )
		{
			rate = Mathf.Clamp01( rate );
			
			if( 1 < skill )
			{
				return ( skill - 1 ) * rate + 1;
			}
			if( 0 < skill && skill < 1 )
			{
				return skill + ( 1 - skill ) * ( 1 - rate );
			}
			return 1;
		}
		
		/// <summary>
		/// Same break calculation as PlayerBrokenDamage, but with no guard multiplier, and the
		/// caller's isBreak flag takes the place of the enemy's guard state for the 1.2 bonus.
		/// </summary>
		public static int EnemyBrokenDamage( AttackData atkData, bool isBreak )
		{
			Enemy enemy = atkData.Enemy;
			Player player = atkData.Player;
			
			float rslt = (int)player.Data.Weapon.Data.Destruction;
			
			Skill.Parameter parameter = Skill.Parameter.GuardBreak;
			Skill.MathType type = Skill.MathType.Multiply;
			rslt *= player.PassiveSkillValue( parameter, type );
			rslt *= player.BuffSkillValue( parameter, type );
			
			type = Skill.MathType.Addition;
			rslt += player.PassiveSkillValue( parameter, type );
			rslt += player.BuffSkillValue( parameter, type );
			
			if( player.Data.Weapon.Data.MpRate < 1 )
			{
				rslt *= MagicDamageRate( player.Data.Weapon.Data.MpRate );
			}
			
			bool f = false;
			int id = (int)player.Data.Weapon.Data.ElementId;
			if( 1.0f < enemy.Data.Abilities.ElementList.DefenseRate( id ) )
			{
				f = true;
				rslt *= 1.5f;
			}
			if( isBreak )
			{
				f = true;
				rslt *= 1.2f;
			}
			if( f )
			{
				rslt *= 10;
			}
			
			rslt *= 0.1f;
			rslt *= RandomRate();
			return Mathf.CeilToInt( rslt );
		}
		
		/// <summary>
		/// Steps up by 0.25 for every two counts: 0-1 give 1.0, 2-3 give 1.25, up to 2.0 at 8 and
		/// above. Negative counts are treated as 0.
		/// </summary>
		public static float BlazeRankRate()
		{
			int n = BattleManager.Data.Blaze.Count;
			if( n < 0 )
			{
				n = 0;
			}
			switch( n )
			{
				case 0: { return 1.00f; }
				case 1: { return 1.00f; }
				case 2: { return 1.25f; }
				case 3: { return 1.25f; }
				case 4: { return 1.50f; }
				case 5: { return 1.50f; }
				case 6: { return 1.75f; }
				case 7: { return 1.75f; }
				case 8: { return 2.00f; }
				case 9: { return 2.00f; }
				default:{ return 2.00f; }
			}
		}
		
		/// <summary>
		/// At MpRate 0.5 or above the rate is 1. Below that, min runs from 0 to 1 and the square
		/// root makes the drop steep just under half MP. MpRate 0.25 gives min 0.5 and about 0.33;
		/// MpRate 0 gives 1 - 10 / 10.5, about 0.048.
		/// </summary>
		public static float MagicDamageRate( float mpRate )
		{
			float min = 0;
			if( mpRate < 0.5f )
			{
				min = ( 0.5f - mpRate ) * 2;
			}
			return 1.0f - ( Mathf.Sqrt( min * 100 ) / 10.5f );
		}
		
		/// <summary>
		/// One rank per tenth of MP missing, rounded down: MpRate 0.75 gives 2, MpRate 0 gives 10.
		/// </summary>
		public static int MagicHitRank( float mpRate )
		{
			return Mathf.FloorToInt( ( 1.0f - mpRate ) * 10 );
		}
		
		/// <summary>
		/// Picks a float around count within ceil(count / 2) either way, plus 1 at the top, so
		/// count 5 gives a range of 2 to 9. Sapphire skills and buffs scale the value and then add
		/// to it, and the result rounds up.
		/// </summary>
		public static int SapphireDrop( AttackData atkData, int count )
		{
			Player player = atkData.Player;

			float min = Mathf.Ceil( count * 0.5f );
			float a = count - min;
			float z = count + min;
			float value = Random.Range( a, z + 1 );
			
			value *= player.PassiveSkillValue( Skill.Parameter.Sapphire, Skill.MathType.Multiply );
			value *= player.BuffSkillValue( Skill.Parameter.Sapphire, Skill.MathType.Multiply );
			value += player.PassiveSkillValue( Skill.Parameter.Sapphire, Skill.MathType.Addition );
			value += player.BuffSkillValue( Skill.Parameter.Sapphire, Skill.MathType.Addition );
		
			return Mathf.CeilToInt( value );
		}
		
		/// <summary>
		/// Extra rate for over and break hits: 0.5, 0.25, or 0.75 when both apply.
		/// </summary>
		public static float SapphireBonus( HitLog.HitData hitData )
		{
			float rate = 0;
			if( hitData.IsOver )
			{
				rate += 0.5f;
			}
			if( hitData.IsBreak )
			{
				rate += 0.25f;
			}
			return rate;
		}
		
		/// <summary>
		/// Integer Random.Range excludes its upper bound, so this returns 2, 3 or 4.
		/// </summary>
		public static int SapphireRandomConvert()
		{
			return Random.Range( 2, 5 );
		}

		/// <summary>
		/// Draws from 50% to 150% of 0.3 * count and rounds down. Count 10 gives a range of 1.5 to
		/// 4.5, so 1 to 4.
		/// </summary>
		public static int RubyDrop( int count )
		{
			float amount = count * 0.3f;
			float skew = amount - amount * 0.5f;
			float gap = amount + amount * 0.5f;
			
			return Mathf.FloorToInt( Random.Range( skew, gap ) );
		}
		
		/// <summary>
		/// With no kill hit the bonus is 0. Otherwise it is 4 to 6, plus 3 for a blaze attack and 3
		/// if the kill hit was a break, so at most 12.
		/// </summary>
		public static int RubyDownBonus( AttackData atkData )
		{
			int result = 0;
			HitLog.HitData killHit = atkData.HitLog.KillHit;
			if( killHit == null )
			{
				return result;
			}
			
			result += Random.Range( 4, 7 );
			if( atkData.HitLog.IsBlaze )
			{
				result += 3;
			}
			if( killHit.IsBreak )
			{
				result += 3;
			}
			return result;
		}
	}
}
