using Model;
using Nordatro;
using Xunit;

namespace Maken.Tests
{
	/// <summary>Nordatro.MasterData: look-ups by id after Set, missing ids, tables replaced by the next Set.</summary>
	public class RulesMasterDataTests
	{
		static MasterDataSet Data()
		{
			return new MasterDataSet
			{
				master_data_version = 7,
				weapons = new[]
				{
					new Weapon { id = 101, name = "剣", max_hp = 900, max_attack = 50 },
					new Weapon { id = 102, name = "槍", max_hp = 700, max_attack = 80 },
				},
				jobs = new[] { new Job { id = 201, name = "騎士" } },
				items = new[] { new Model.Item { id = 301, name = "石" } },
				evolution_recipes = new[] { new EvolutionRecipe { before_weapon_id = 101, after_weapon_id = 102 } },
			};
		}

		[Fact]
		public void SetThenGetByIdAndMissingIdsGiveNull()
		{
			MasterData.Set(Data());
			Assert.Equal(7, MasterData.Version);
			Assert.Equal("槍", MasterData.GetWeapon(102).name);
			Assert.Equal("騎士", MasterData.GetJob(201).name);
			Assert.Equal("石", MasterData.GetItem(301).name);
			Assert.Null(MasterData.GetWeapon(999));
			Assert.Null(MasterData.GetJob(101));
			Assert.Null(MasterData.GetItem(0));
			Assert.Null(MasterData.GetMaterial(301));
			// The recipe is found by the weapon before evolution, not by the one after.
			Assert.Equal(102, MasterData.GetEvolutionRecipe(101).after_weapon_id);
			Assert.Null(MasterData.GetEvolutionRecipe(102));
			// The gauges' upper ends are the highest values among the weapons, each on its own.
			Assert.Equal(900, MasterData.MaxWeaponHP);
			Assert.Equal(80, MasterData.MaxWeaponAttack);
		}

		[Fact]
		public void ALaterSetReplacesEveryTableAndALeftOutTableBecomesEmpty()
		{
			MasterData.Set(Data());
			MasterData.Set(new MasterDataSet { master_data_version = 8, weapons = new[] { new Weapon { id = 103, max_hp = 10 } } });
			Assert.Equal(8, MasterData.Version);
			Assert.Null(MasterData.GetWeapon(101));
			Assert.NotNull(MasterData.GetWeapon(103));
			Assert.Null(MasterData.GetJob(201));
			Assert.Null(MasterData.GetItem(301));
			Assert.Null(MasterData.GetEvolutionRecipe(101));
			Assert.Empty(MasterData.ReinforceCosts);
			Assert.Equal(10, MasterData.MaxWeaponHP);
		}
	}
}
