/*
 * Holds one enemy's battle stats and its changing state. The constructor copies the fixed values,
 * splits the given position into a draw order and two positions, and builds an Element from the
 * element id. Player damage and friend damage both lower Hp and each adds to its own running sum.
 * HealHp raises Hp, and Kill sets it to 0. Derived properties turn Hp into a rate, a gauge
 * measured in HpCount bars and a count of remaining bars. ToMsgPac packs the whole object with
 * MsgPack's ObjectPacker.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using MsgPack;
using Nordatro;

namespace BattleEngine
{
	public class EnemyData
	{
		public EnemyData ()
		{
		}

		public EnemyData (int waveEnemyId, string name, int hp, int hpMax, int hpCount, int attack, int attackEffectId, int[] attackHits, int hitRateRank, int evadeRateRank, float cycle, int imageId, int elementId, int rubyRate, bool boss, bool runaway, float scale, string lastMessage, int motionId, int weaponId, int npcId, Vector3 position, EnemyGuard guard, EnemyBehavior behavior, EnemyAbilities abilities)
		{
			WaveEnemyId = waveEnemyId;
			Name = name;
			Hp = hp;
			HpMax = hpMax;
			HpCount = hpCount;
			Attack = attack;

			HitRateRank = hitRateRank;
			EvadeRateRank = evadeRateRank;
			Cycle = cycle;
			ImageId = imageId;
			ElementId = elementId;
			RubyRate = rubyRate;
			Boss = boss;
			Runaway = runaway;

			Guard = guard;
			Behavior = behavior;
			Abilities = abilities;

			LastMessage = lastMessage;
			MotionId = motionId;
			WeaponId = weaponId;
			NpcId = npcId;

			// The z of the given position carries the sort order. It is truncated to int and then
			// zeroed. Vector3 is a struct, so these edits change only the local copy, and
			// StepPosition keeps its x. For example, (120, -40, 3) gives SortOrder 3, StepPosition
			// (120, -40, 0) and MakePosition (-750, -40, 0).
			SortOrder = ( int )position.z;
			position.z = 0;
			StepPosition = position;
			ScaleSize = scale;
			position.x = -750;
			MakePosition = position;
			Element = new Element ( elementId );
		}

		public ObscuredInt		WaveEnemyId					{ get; private set; }
		public string			Name						{ get; private set; }
		public ObscuredInt		Hp							{ get; private set; }
		public ObscuredInt		HpMax						{ get; private set; }
		public ObscuredInt		HpCount						{ get; private set; }
		public ObscuredInt		Attack						{ get; private set; }
		public ObscuredInt		HitRateRank					{ get; private set; }
		public ObscuredInt		EvadeRateRank				{ get; private set; }
		public ObscuredFloat	Cycle						{ get; private set; }
		public ObscuredInt		ImageId						{ get; private set; }
		public ObscuredInt		ElementId					{ get; private set; }
		public ObscuredInt		RubyRate					{ get; private set; }
		public ObscuredBool		Boss						{ get; private set; }
		public ObscuredBool		Runaway						{ get; private set; }
		public string			LastMessage					{ get; private set; }
		public ObscuredInt		MotionId					{ get; private set; }
		public ObscuredInt		WeaponId					{ get; private set; }
		public ObscuredInt		NpcId						{ get; private set; }

		public ObscuredLong		PlayerDamageSum				{ get; private set; }
		public ObscuredLong		FriendDamageSum				{ get; private set; }
		public Vector3			StepPosition				{ get; set; }
		public Vector3			MakePosition				{ get; set; }
		public ObscuredInt		SortOrder					{ get; set; }
		public ObscuredFloat	ScaleSize					{ get; private set; }
		public ObscuredInt		Priority					{ get; set; }
		public ObscuredBool		IsMade						{ get; set; }
		public ObscuredBool		IsDown						{ get; set; }
		public ObscuredBool		IsDead						{ get; set; }
		public ObscuredBool		IsTorpidity					{ get; set; }
		public ObscuredBool		IsMez						{ get; set; }

		public Element			Element						{ get; private set; }
		public EnemyGuard		Guard						{ get; private set; }
		public EnemyBehavior	Behavior					{ get; private set; }
		public EnemyAbilities	Abilities					{ get; private set; }

		/// <summary>
		/// The NPC test reads MotionId, not NpcId: any positive MotionId counts.
		/// </summary>
		public bool				IsEnemyNPC					{ get { return 0 < MotionId; } }
		/// <summary>
		/// This uses float division, so an HpMax of 0 yields infinity or NaN rather than an
		/// exception.
		/// </summary>
		public float			HpRate						{ get { return ( float )Hp / ( float )HpMax; } }
		/// <summary>
		/// One bar holds HpMax / HpCount rounded up. For example, HpMax 1000 and HpCount 3 give
		/// bars of 334, and Hp 700 gives a gauge of about 2.096. Life is then ceil(2.096) - 1 = 2
		/// full bars behind the current one. At Hp 0 the result -1 is clamped to 0.
		/// </summary>
		public float			HpGauge						{ get { return ( int )Hp / Mathf.Ceil ( ( float )HpMax / ( float )HpCount ); } }
		public int				Life						{ get { return Mathf.Max ( 0, Mathf.CeilToInt ( HpGauge ) - 1 ); } }
		public bool				HpEmpty						{ get { return ( int )Hp <= 0; } }
		/// <summary>
		/// The enemy counts as broken at 30% HP or less.
		/// </summary>
		public bool				IsBreak						{ get { return HpRate <= 0.3f; } }
		
		/// <summary>
		/// The name is built once on first read and then cached. The D4 format pads ImageId to four
		/// digits, so ImageId 12 gives "enemy0012".
		/// </summary>
		string assetName;
		public string AssetName {
			get {
				if ( assetName == null )
					assetName = "enemy" + ImageId.ToString ( "D4" );
				return assetName;
			}
		}
		
		/// <summary>
		/// Hp is clamped at 0, but the full damage is added to the sum, so overkill is counted. For
		/// example, Hp 50 and damage 80 give Hp 0 and add 80 to PlayerDamageSum.
		/// </summary>
		public void PlayerDamage ( int damage )
		{
			Hp   = Mathf.Max ( 0, ( int )Hp - damage );
			PlayerDamageSum = PlayerDamageSum + damage;
		}
		
		/// <summary>
		/// 即死: HP goes to 0 at once; the damage sums are left as they are.
		/// </summary>
		public void Kill ()
		{
			Hp = 0;
		}
		
		/// <summary>
		/// The subtraction and the clamp happen in long, and only the clamped result is cast back
		/// to int. The sum keeps the full long damage.
		/// </summary>
		public void FriendDamage ( long damage )
		{
			Hp   = ( int )Math.Max ( 0, ( int )Hp - damage );
			FriendDamageSum = FriendDamageSum + damage;
		}

		/// <summary>
		/// Only the upper bound HpMax is applied here.
		/// </summary>
		public void HealHp ( int heal )
		{
			Hp   = Mathf.Min ( ( int )HpMax, ( int )Hp + heal );
		}

		public byte [ ] ToMsgPac ()
		{
			var serializer = new ObjectPacker();
			return serializer.Pack ( this );
		}
	}
}
