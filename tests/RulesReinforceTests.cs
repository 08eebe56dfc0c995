using Blacksmith;
using Model;
using Nordatro;
using Xunit;

namespace Maken.Tests
{
	/// <summary>Reinforcing a weapon: the ruby cost of a level range, the status at a level, and experience toward levels.</summary>
	public class RulesReinforceTests
	{
		public RulesReinforceTests()
		{
			ReinforceCost.LoadReinforceCost(new[]
			{
				new Model.ReinforceCost { level = 1, value1 = 10, value2 = 20, value3 = 30, value4 = 40 },
				new Model.ReinforceCost { level = 2, value1 = 11, value2 = 21, value3 = 31, value4 = 41 },
				new Model.ReinforceCost { level = 3, value1 = 12, value2 = 22, value3 = 32, value4 = 42 },
				new Model.ReinforceCost { level = 4, value1 = 13, value2 = 23, value3 = 33, value4 = 43 },
			});
		}

		[Theory]
		[InlineData(1, 2, 4, 11 + 12)]   // the rows from the current level up to the one before the target
		[InlineData(3, 2, 4, 31 + 32)]   // rarity S reads the third column
		[InlineData(4, 1, 5, 40 + 41 + 42 + 43)]
		[InlineData(9, 1, 2, 10)]        // an unknown rarity reads the first column
		[InlineData(2, 4, 4, 0)]         // no level to gain
		public void CostOfALevelRange(int rarity, int current, int next, int expected)
		{
			Assert.Equal(expected, ReinforceCost.GetCost(rarity, current, next));
		}

		[Fact]
		public void TheWeaponsCostAndStatusAtATargetLevel()
		{
			var weapon = new Weapon { id = 101, rarity = 2, max_max_level = 4, initial_hp = 100, max_hp = 401 };
			var userWeapon = new UserWeapon { weapon_id = 101, level = 2, weapon = weapon };
			Assert.Equal(21 + 22, userWeapon.ReinforceCost(4));
			Assert.Equal(0, new UserWeapon { weapon_id = 999, level = 1 }.ReinforceCost(3)); // no master weapon
			// The gain spread evenly over the levels, rounded down: 100 + 301/3 * (level - 1).
			Assert.Equal(100, weapon.NextStatus(1, weapon.initial_hp, weapon.max_hp));
			Assert.Equal(200, weapon.NextStatus(2, weapon.initial_hp, weapon.max_hp));
			Assert.Equal(300, weapon.NextStatus(3, weapon.initial_hp, weapon.max_hp));
		}

		[Fact]
		public void ExperiencePassesThresholdsIntoLevels()
		{
			var exp = new ExpManager(3, 10, 90, new[] { 100, 250, 400 }) { Addition = 200 };
			Assert.Equal(5, exp.Level);
			Assert.Equal(400 + 1 - 290, exp.NextExp);
			Assert.Equal(2 + 40f / 151f, exp.AddRate, 4);
			Assert.Equal(26, exp.ExpPercent);

			// Capped at the maximum level: no next level and a full gauge.
			var capped = new ExpManager(3, 4, 90, new[] { 100, 250, 400 }) { Addition = 200 };
			Assert.Equal(4, capped.Level);
			Assert.Equal(-1, capped.NextExp);
			Assert.Equal(100, capped.ExpPercent);
		}
	}
}
