/*
 * Checks BattleMath and the battle's data classes against hand-worked numbers. Battle() resets the
 * engine, adds a BattleManager and fills its static Data with a two-entry hit-rate table and an
 * empty blaze gauge. The hit-rate and blaze-rank formulas take none of this as arguments, yet
 * their results follow it, so the tests that use them call Battle() first. The other formulas
 * (skill rate, MP rates, Split, element lists, item effects, weapon health) run without it.
 * APlayer and the local Hit function build a weapon and an enemy and fix the random seed, so the
 * damage roll can be factored out of each expected value.
 */
using System.Collections.Generic;
using BattleEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Nordatro;
using UnityEngine;
using Xunit;

namespace Maken.Tests
{
	/// <summary>The battle's formulas: hit rate, skill scaling, MP penalties, blaze rank, element rates, item effects, weapon health.</summary>
	public class RulesBattleMathTests
	{
		static BattleData Battle()
		{
			Rules.CleanEngine();
			// BattleManager.Data is read only after this component exists, so the engine reset
			// above has to come first.
			new GameObject("BattleManager").AddComponent<BattleManager>();
			BattleData data = BattleManager.Data;
			// Only the gaps 6 and -6 are listed. A gap is clamped to that range before the
			// look-up, and a gap that is missing from the table counts as rate 1.
			data.Basic = new BasicData { HitRates = new Dictionary<int, ObscuredFloat> { { 6, 0.9f }, { -6, 0.3f } } };
			data.Blaze = new BlazePoint();
			return data;
		}

		[Fact]
		public void HitRateFromTheClampedRankGap()
		{
			Battle();
			Assert.Equal(1f, BattleMath.DamageHitRate(100, 100, 0.5f));   // sure hit wins over sure miss
			Assert.Equal(0f, BattleMath.DamageHitRate(3, -100, 1f));
			Assert.Equal(0.9f, BattleMath.DamageHitRate(20, 1, 1f), 5);   // gap 19 counts as 6
			Assert.Equal(0.15f, BattleMath.DamageHitRate(0, 9, 0.5f), 5); // gap -9 counts as -6, times the skill rate
			Assert.Equal(0.5f, BattleMath.DamageHitRate(1, 0, 0.5f), 5);  // a gap the table lacks: base 1
		}

		[Fact]
		public void BlazeRankRateStepsEveryTwoCountsUpToDouble()
		{
			BattleData data = Battle();
			// Gauge values on either side of rank steps. 5000 shows that the rate stops at 2
			// however full the gauge is.
			data.Blaze.SetPoint(350);
			Assert.Equal(1.25f, BattleMath.BlazeRankRate());
			data.Blaze.SetPoint(500);
			Assert.Equal(1.5f, BattleMath.BlazeRankRate());
			data.Blaze.SetPoint(5000);
			Assert.Equal(2f, BattleMath.BlazeRankRate());
		}

		[Fact]
		public void SkillRateScalesWithTheGivenRate()
		{
			// The values fit 1 + (value - 1) x rate: 1 + 0.6 x 0.5 = 1.3 and 1 - 0.4 x 0.5 = 0.8.
			// A value of 0 breaks that pattern and gives the neutral 1.
			Assert.Equal(1.3f, BattleMath.VariableSkillRate(0.5f, 1.6f), 5);
			Assert.Equal(0.8f, BattleMath.VariableSkillRate(0.5f, 0.6f), 5);
			Assert.Equal(1.6f, BattleMath.VariableSkillRate(3f, 1.6f), 5);   // rate clamped to 1
			Assert.Equal(1f, BattleMath.VariableSkillRate(0.5f, 0f));
		}

		[Fact]
		public void LowMpCutsDamageBelowHalfAndEvadeRanksBelowFull()
		{
			// Below half MP the values fit 1 - sqrt((0.5 - r) x 200) / 10.5: r = 0.25 gives
			// sqrt(50), and r = 0 gives sqrt(100) = 10, the deepest cut, leaving about 0.048.
			Assert.Equal(1f, BattleMath.MagicDamageRate(0.5f), 5);
			Assert.Equal(1f - Mathf.Sqrt(50f) / 10.5f, BattleMath.MagicDamageRate(0.25f), 5);
			Assert.Equal(1f - 10f / 10.5f, BattleMath.MagicDamageRate(0f), 5);
			// The evade-rank penalty is 3 at 65% MP and 0 at full MP.
			Assert.Equal(3, BattleMath.MagicHitRank(0.65f));
			Assert.Equal(0, BattleMath.MagicHitRank(1f));
		}

		[Fact]
		public void SplitGivesTheRemainderToTheLastParts()
		{
			// 10 / 3 is 3 remainder 1, so the last part gets 4. 2 / 4 is 0 remainder 2, so the
			// last two parts get 1 each. Zero parts gives an empty array.
			Assert.Equal(new[] { 3, 3, 4 }, BattleMath.Split(10, 3));
			Assert.Equal(new[] { 0, 0, 1, 1 }, BattleMath.Split(2, 4));
			Assert.Empty(BattleMath.Split(5, 0));
		}

		[Fact]
		public void ElementRatesOfTheListedElementAndNeutralOtherwise()
		{
			// The constructor takes the element, the attack rate, then the defense rate, as the
			// Water check below reads the 2.
			var list = new ElementAbilityList();
			list.Add(new ElementAbility((int)ElementType.Fire, 1.5f, 0.5f));
			list.Add(new ElementAbility((int)ElementType.Fire, 3f, 3f));
			list.Add(new ElementAbility((int)ElementType.Water, 0.8f, 2f));
			Assert.Equal(1.5f, list.AttackRate((int)ElementType.Fire));   // the first entry of an element wins
			Assert.Equal(2f, list.DefenseRate((int)ElementType.Water));
			// Dark is not listed, so both of its rates are the neutral 1.
			Assert.Equal(1f, list.AttackRate((int)ElementType.Dark));
			Assert.Equal(1f, list.DefenseRate((int)ElementType.Dark));
		}

		[Fact]
		public void ItemEffectsFoldByMathTypeAndElementAndSwitchWhenTheDurationRunsOut()
		{
			var item = new BattleItem();
			// The first effect list holds until the Wave duration of 2 has been counted, and then
			// the second list replaces it. An effect with element 0 applies to every element.
			item.AddItem(new BattleEngine.ItemData(
				new List<ItemEffect>
				{
					new ItemEffect(global::Item.MathType.Multiply, global::Item.Parameter.Attack, 1.5f, 0),
					new ItemEffect(global::Item.MathType.Multiply, global::Item.Parameter.Attack, 2f, (int)ElementType.Fire),
					new ItemEffect(global::Item.MathType.Addition, global::Item.Parameter.Attack, 10f, (int)ElementType.Fire),
				},
				new List<ItemEffect> { new ItemEffect(global::Item.MathType.Multiply, global::Item.Parameter.Attack, 0.8f, 0) },
				global::Item.Condition.None, 0f, global::Item.Duration.Wave, 2f));
			// Only with a weapon's HP rate at or under the condition: with no player it never counts.
			item.AddItem(new BattleEngine.ItemData(
				new List<ItemEffect> { new ItemEffect(global::Item.MathType.Multiply, global::Item.Parameter.Attack, 5f, 0) },
				new List<ItemEffect>(), global::Item.Condition.HpRate, 1f, global::Item.Duration.Instant, 0f));

			var mul = global::Item.MathType.Multiply;
			// For Fire, the element-0 x1.5 and the Fire x2 multiply to 3. The Fire-only entries do
			// not reach Water.
			Assert.Equal(3f, item.AggregateValue(global::Item.Parameter.Attack, mul, (int)ElementType.Fire, null, null), 5);
			Assert.Equal(1.5f, item.AggregateValue(global::Item.Parameter.Attack, mul, (int)ElementType.Water, null, null), 5);
			// Additions fold apart from multipliers, so the +10 does not enter the Fire multiply.
			Assert.Equal(10f, item.AggregateValue(global::Item.Parameter.Attack, global::Item.MathType.Addition, (int)ElementType.Fire, null, null), 5);
			// No Defense effect exists, so the multiply fold stays at its start of 1.
			Assert.Equal(1f, item.AggregateValue(global::Item.Parameter.Defense, mul, (int)ElementType.Fire, null, null), 5);

			// One of the two waves is counted, so the first list still holds.
			item.WaveCount();
			Assert.Equal(3f, item.AggregateValue(global::Item.Parameter.Attack, mul, (int)ElementType.Fire, null, null), 5);
			item.WaveCount();
			// After the second wave only the second list's x0.8 counts, and with element 0 it
			// applies to Fire as well.
			Assert.Equal(0.8f, item.AggregateValue(global::Item.Parameter.Attack, mul, (int)ElementType.Fire, null, null), 5);
		}

		/// <summary>A player's weapon (attack 100, Fire unless given) with a x1.2 and a +10 attack skill, HP full.</summary>
		static Player APlayer(int element, int mp, int lp)
		{
			var skills = new PassiveSkillList();
			skills.Add(new PassiveSkill(BattleEngine.Skill.Range.Single, BattleEngine.Skill.Parameter.Attack, BattleEngine.Skill.MathType.Multiply, 1.2f));
			skills.Add(new PassiveSkill(BattleEngine.Skill.Range.Single, BattleEngine.Skill.Parameter.Attack, BattleEngine.Skill.MathType.Addition, 10f));
			// The damage test reads mp as a share of 100 and lp as a share of 10, so mp 25 is 25%
			// MP and lp 3 is 30% LP.
			var weapon = new WeaponData(1, "w", 1, 101, 1, "a", element, 1, new ObscuredInt[0], 1, 1f, 1, 1, 0,
				100, 100, mp, 100, lp, 10, 100, new ObscuredInt[] { 1 }, 50, 0, 0, 0, 0.1f, false);
			var job = new PlayerJob(new JobAbilities(), new PassiveSkillList(), 1, 10);
			return new Player(new PlayerData(0, job, new BattleEngine.Weapon(weapon, skills), null, null, null, null, null, null));
		}

		[Fact]
		public void APlayersHitOnAnEnemyWeakToItsElement()
		{
			BattleData data = Battle();
			data.Item = new BattleItem();
			data.Players = new PlayerList();
			data.BuffSkill = new BuffSkill();
			var abilities = new EnemyAbilities();
			// A Fire defense rate of 1.5 multiplies a Fire weapon's hit. Water is unlisted, so a
			// Water weapon's hit is not multiplied.
			abilities.ElementList.Add(new ElementAbility((int)ElementType.Fire, 1f, 1.5f));
			var enemy = new Enemy(new EnemyData(1, "e", 100, 100, 1, 10, 0, new[] { 1 }, 0, 0, 1f, 0, (int)ElementType.Dark, 0,
				false, false, 1f, "", 0, 0, 0, Vector3.zero, null, null, abilities));

			float Hit(Player player, bool isBreak, int seed)
			{
				Random.InitState(seed);
				return (float)BattleMath.EnemyAttackDamage(new AttackData(player, enemy), isBreak).Total;
			}
			// Drawn after seed 11, the same seed Hit sets before each attack, so the expected
			// values below can use it as the attack's random factor.
			Random.InitState(11);
			float roll = BattleMath.RandomRate();

			// (100 x 1.5 weak element) x 1.2 skill + 10, then x3 for a break.
			Assert.Equal((100f * 1.5f * 1.2f + 10f) * 3f * roll, Hit(APlayer((int)ElementType.Fire, 100, 10), true, 11), 2);
			// A Water weapon misses the weakness and this hit is no break: (100 x 1.2 + 10) = 130
			// times the roll.
			Assert.Equal((100f * 1.2f + 10f) * roll, Hit(APlayer((int)ElementType.Water, 100, 10), false, 11), 2);
			// A weapon low on LP hits harder (x1.5 at 30% or less), low on MP weaker.
			Assert.Equal((100f * 1.5f * 1.2f + 10f) * roll, Hit(APlayer((int)ElementType.Water, 100, 3), false, 11), 2);
			// An MP rate of 0.25 cuts the damage to about 0.33 of 130.
			Assert.Equal((100f * 1.2f + 10f) * BattleMath.MagicDamageRate(0.25f) * roll, Hit(APlayer((int)ElementType.Water, 25, 10), false, 11), 2);
		}

		[Theory]
		[InlineData(0, 100, WeaponHealth.Status.Broken)]
		[InlineData(30, 100, WeaponHealth.Status.Danger)]
		[InlineData(50, 100, WeaponHealth.Status.Warning)]
		[InlineData(51, 100, WeaponHealth.Status.Normal)]
		[InlineData(5, 0, WeaponHealth.Status.None)]
		public void WeaponHealthByTheShareLeft(int current, int maximum, WeaponHealth.Status expected)
		{
			// From the cases: 0 HP is Broken, 30 of 100 is Danger, 50 is Warning and 51 is Normal.
			// A maximum of 0 gives None even with 5 HP left.
			Assert.Equal(expected, WeaponHealth.HpCheck(current, maximum));
		}
	}
}
