/*
 * Checks the list sorts and filters against small hand-built lists, comparing the ids each
 * extension returns in order. Weapons share one static fixture across the weapon tests; jobs,
 * materia, items, missions and guild members each build their own. The materia test first loads
 * master data, because the owned materia carry only a material_id. Each assertion traces one sort
 * setting or one added filter, so the order of statements inside a test matters.
 */
using System.Linq;
using Model;
using Nordatro;
using Nordatro.Sort;
using Xunit;

namespace Maken.Tests
{
	/// <summary>The list sorts and filters of Nordatro.Sort as the extensions apply them to small lists.</summary>
	public class RulesSortTests
	{
		/// <summary>
		/// Puts the master weapon's id 100 above the owned id, so a sort that read the wrong id
		/// would give different numbers.
		/// </summary>
		static UserWeapon W(int id, int rarity, int element, int type, int sortOrder, int attack, bool favorite = false, int deckSequence = 0)
		{
			return new UserWeapon
			{
				id = id, attack = attack, favorite = favorite, user_deck_sequence = deckSequence,
				weapon = new Weapon { id = 100 + id, rarity = rarity, element_id = element, weapon_type_id = type, sort_order = sortOrder },
			};
		}

		/// <summary>
		/// Weapon 1 is the only favorite and weapon 2 the only one in a deck; 2 and 3 tie at attack
		/// 80, and 3 alone has rarity 1.
		/// </summary>
		static readonly UserWeapon[] Weapons =
		{
			W(1, 3, 1, 1, 3, 50, favorite: true),
			W(2, 3, 2, 1, 1, 80, deckSequence: 1),
			W(3, 1, 1, 1, 2, 80),
			W(4, 3, 1, 2, 4, 10),
		};

		/// <summary>
		/// The Rank case puts weapon 3 (rarity 1) first, then breaks the rarity-3 tie by sort_order
		/// 1, 3 and 4, which gives weapons 2, 1 and 4.
		/// </summary>
		[Theory]
		[InlineData(WeaponSort.Order.Attack, false, false, new[] { 4, 1, 2, 3 })] // ties (80) by master sort_order
		[InlineData(WeaponSort.Order.Attack, true, false, new[] { 3, 2, 1, 4 })]  // reverse turns the tie round too
		[InlineData(WeaponSort.Order.Attack, true, true, new[] { 2, 3, 1, 4 })]   // equip: deck weapons first, order kept
		[InlineData(WeaponSort.Order.Rank, false, false, new[] { 3, 2, 1, 4 })]
		public void WeaponOrder(WeaponSort.Order order, bool reverse, bool equip, int[] expected)
		{
			var sort = new WeaponSort { order = order, reverse = reverse, equip = equip };
			Assert.Equal(expected, Weapons.SortIds(sort, uw => uw.id));
		}

		/// <summary>
		/// The filters add up, so each step must run after the one before it: S with Fire keeps the
		/// rarity-3, element-1 weapons 1 and 4; switching favorite off drops weapon 1; Sword then
		/// matches neither, since weapon 4 is type 2.
		/// </summary>
		[Fact]
		public void WeaponFiltersEachNarrowTheList()
		{
			var sort = new WeaponSort { reverse = false };
			sort.ranks.Add(Rank.S);
			sort.elements.Add(ElementType.Fire);
			Assert.Equal(new[] { 1, 4 }, Weapons.SortIds(sort, uw => uw.id));
			sort.favorite = Switch.Off;
			Assert.Equal(new[] { 4 }, Weapons.SortIds(sort, uw => uw.id));
			sort.types.Add(WeaponType.Sword);
			Assert.Empty(Weapons.SortIds(sort, uw => uw.id));
		}

		static JobAbility Ability(string type, int id, int rank)
		{
			return new JobAbility { data_type = type, data_id = id, ability_rank = new AbilityRank { rank = rank } };
		}

		[Fact]
		public void JobsByHowWellTheySuitTheWeaponAndFilteredByElement()
		{
			var jobs = new[]
			{
				new UserJob { id = 1, job = new Job { id = 201, sort_order = 1, job_abilities = new[] { Ability("Element", 1, 3) } } },
				new UserJob { id = 2, job = new Job { id = 202, sort_order = 2, job_abilities = new[] { Ability("Element", 1, 1), Ability("WeaponType", 5, 4) } } },
				new UserJob { id = 3, job = new Job { id = 203, sort_order = 3, job_abilities = new[] { Ability("Element", 1, 0) } } },
			};
			// The weapon set here has element 1 and type 5, and job 2 alone has a WeaponType
			// ability for type 5.
			var sort = new JobSort { order = JobSort.Order.Good, reverse = false };
			sort.SetWeapon(new Weapon { element_id = 1, weapon_type_id = 5 });
			Assert.Equal(new[] { 3, 1, 2 }, jobs.SortIds(sort, uj => uj.id));
			// A rank of 0 is not good with the element.
			sort.element = ElementType.Fire;
			sort.reverse = true;
			Assert.Equal(new[] { 2, 1 }, jobs.SortIds(sort, uj => uj.id));
		}

		[Fact]
		public void MateriaFilterKeepsElementlessOnesAndEffectOrdersByRankThenValue()
		{
			// Sets the materials that the materia sort looks up by material_id, so owned materia
			// 4, whose material 99 is absent, drops out of every result.
			MasterData.Set(new MasterDataSet
			{
				materials = new[]
				{
					new Material { id = 11, element_id = 1, parameter_type = "Attack", conditional_parameter = true },
					new Material { id = 12, element_id = 0, parameter_type = "Defense" },
					new Material { id = 13, element_id = 2, parameter_type = "Attack" },
				},
			});
			var owned = new[]
			{
				new UserMaterial { id = 1, material_id = 11, value_rank = "s", value = 1 },
				new UserMaterial { id = 2, material_id = 12, value_rank = "a", value = 9 },
				new UserMaterial { id = 3, material_id = 13, value_rank = "d" },
				new UserMaterial { id = 4, material_id = 99, value_rank = "sss" }, // not in the master: left out
				new UserMaterial { id = 5, material_id = 12, value_rank = "a", value = 3 },
			};
			var sort = new MateriaSort { order = MateriaSort.Order.Effect, reverse = false };
			sort.elements.Add(ElementType.Fire);
			// Fire keeps material 11 (element 1) and the elementless 12 but not 13 (element 2);
			// rank "a" comes before "s", and within "a" value 3 (id 5) comes before value 9 (id
			// 2).
			Assert.Equal(new[] { 5, 2, 1 }, owned.SortIds(sort));
			sort.condition = MateriaCondition.No;
			// No drops id 1, the only one whose material has conditional_parameter set.
			Assert.Equal(new[] { 5, 2 }, owned.SortIds(sort));
			sort.condition = MateriaCondition.All;
			sort.types.Add(MateriaType.Attack);
			Assert.Equal(new[] { 1 }, owned.SortIds(sort));
		}

		[Fact]
		public void ItemFilterByCategoryAndGenerateIgnoresIt()
		{
			UserItem I(int id, string category, bool displayable = true, int materials = 0)
			{
				return new UserItem { item_id = id, item = new Model.Item { id = id, category = category, displayable = displayable, item_materials = new ItemMaterial[materials] } };
			}
			var items = new[] { I(1, "drug"), I(2, "evolve", materials: 2), I(3, "drug", displayable: false), I(4, "ticket") };
			// Drag returns only item 1 because item 3 is not displayable, and the default sort
			// keeps every displayable item; with generate set, the Ticket filter gives way and
			// only item 2, the one with materials, is left.
			Assert.Equal(new[] { 1 }, items.SortItemIds(new ItemSort { filter = ItemSort.Filter.Drag }));
			Assert.Equal(new[] { 1, 2, 4 }, items.SortItemIds(new ItemSort()));
			Assert.Equal(new[] { 2 }, items.SortItemIds(new ItemSort { filter = ItemSort.Filter.Ticket, generate = true }));
		}

		[Fact]
		public void MiniMissionsClearedFirstThenMasterOrderWithinThePeriod()
		{
			UserMiniMission M(int id, string period, int order, bool cleared)
			{
				return new UserMiniMission { id = id, cleared = cleared, mini_mission = new Model.MiniMission { period = period, sort_order = order } };
			}
			var list = new[] { M(1, "Daily", 1, false), M(2, "Daily", 3, true), M(3, "Weekly", 0, true), M(4, "Daily", 2, true) };
			// Within Daily, cleared missions come first in sort_order (4 at 2, 2 at 3) and
			// uncleared 1 comes last; with no filter, Weekly mission 3 (sort_order 0) leads the
			// cleared ones.
			Assert.Equal(new[] { 4, 2, 1 }, list.SortIds(new MiniMissionSort { filter = MiniMissionSort.Filter.Daily }));
			Assert.Equal(new[] { 3, 4, 2, 1 }, list.SortIds(new MiniMissionSort()));
		}

		[Theory]
		[InlineData(GuildMemberSort.Order.Contribute, new[] { 2, 3, 1 })]
		[InlineData(GuildMemberSort.Order.Rank, new[] { 1, 3, 2 })]
		public void GuildMembersFromTheHighest(GuildMemberSort.Order order, int[] expected)
		{
			GuildUser G(int id, int contribution, int rank)
			{
				return new GuildUser { user_id = id, contribution = contribution, user = new User { rank = rank } };
			}
			// Both orders run highest first: contribution 50, 20, 10 gives 2, 3, 1, and rank 90,
			// 30, 5 gives 1, 3, 2.
			var list = new[] { G(1, 10, 90), G(2, 50, 5), G(3, 20, 30) };
			Assert.Equal(expected, list.SortIds(new GuildMemberSort { order = order }));
		}
	}
}
