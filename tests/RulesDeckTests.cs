/*
 * Tests DeckManager, ClientDeck and DeckData on static state that each test sets up again in the
 * constructor. The constructor loads three master jobs with WeaponType abilities for type 5 and
 * clears the decks. It then fills DeckManager with five weapons, where weapon i has 10 x i HP out
 * of 100, and three jobs, where user job i is master job 200 + i. Deck registers a deck under type
 * 1, sequence 2, after which its weapons report inDeck and their PositionKey. The last test works
 * on DeckData's own user deck data instead.
 */
using System.Collections.Generic;
using System.Linq;
using Menu;
using Model;
using Nordatro;
using Xunit;

namespace Maken.Tests
{
	/// <summary>DeckManager, ClientDeck and DeckData: slots kept with their weapon and job, slots closed up, the job and weapon picked for a slot.</summary>
	public class RulesDeckTests
	{
		static JobAbility TypeAbility(int typeId, double value)
		{
			// positive_value is the fit that the compatible-job test ranks jobs by.
			return new JobAbility { data_type = "WeaponType", data_id = typeId, ability_rank = new AbilityRank { positive_value = value, rank = 1 } };
		}

		public RulesDeckTests()
		{
			// Job 202 has two type-5 abilities, 1.1 and 1.5, and the compatible-job test shows
			// that its best one counts.
			MasterData.Set(new MasterDataSet
			{
				jobs = new[]
				{
					new Job { id = 201, rarity = 1, job_abilities = new[] { TypeAbility(5, 1.2) } },
					new Job { id = 202, rarity = 3, job_abilities = new[] { TypeAbility(5, 1.1), TypeAbility(5, 1.5) } },
					new Job { id = 203, rarity = 2, job_abilities = new[] { TypeAbility(5, 1.3) } },
				},
			});
			DeckManager.DeckClear();
			DeckManager.userWeapons = new Dictionary<int, ClientWeapon>();
			DeckManager.userJobs = new Dictionary<int, ClientJob>();
			for (int i = 1; i <= 5; i++)
			{
				// HP rises with the id, from 10 to 50, so weapon 5 is the healthiest and weapon 4
				// comes next.
				DeckManager.userWeapons[i] = new ClientWeapon(new UserWeapon { id = i, hp = 10 * i, max_hp = 100 });
			}
			for (int i = 1; i <= 3; i++)
			{
				// Empty deck sequences, so no job starts in a party.
				DeckManager.userJobs[i] = new ClientJob(new UserJob { id = i, job_id = 200 + i, user_deck_sequences = new int[0] });
			}
		}

		/// <summary>Deck type 1, sequence 2, with weapon i and job i at each given position.</summary>
		static ClientDeck Deck(params int[] positions)
		{
			var deck = new UserDeck { deck_type = 1, sequence = 2 };
			// The index, not the position, picks the id: Deck(1, 3, 4) puts weapon 1 at slot 1,
			// weapon 2 at slot 3 and weapon 3 at slot 4.
			var weapons = positions.Select((p, i) => new UserWeapon { id = i + 1, position = p }).ToArray();
			var jobs = positions.Select((p, i) => new UserJob { id = i + 1, position = p }).ToArray();
			var cd = new ClientDeck(deck, jobs, weapons);
			DeckManager.SetDeck(new DeckKey(1, 2), cd);
			return cd;
		}

		[Fact]
		public void RebuildClosesUpTheSlotsAndEachJobMovesWithItsWeapon()
		{
			ClientDeck deck = Deck(1, 3, 4);
			Assert.True(DeckManager.userWeapons[2].inDeck);
			// The key reads deck type, sequence, then slot, so weapon 2 is in slot 3 before the
			// rebuild.
			Assert.Equal(new PositionKey(1, 2, 3), DeckManager.userWeapons[2].key);

			// Filled slots move down over the gaps in order, so 1, 3, 4 becomes 1, 2, 3, and slot
			// 4 then reads 0.
			deck.Rebuild();

			Assert.Equal(3, deck.WeaponCount);
			Assert.Equal(1, deck.GetUserWeaponId(new PositionKey(1, 2, 1)));
			Assert.Equal(2, deck.GetUserWeaponId(new PositionKey(1, 2, 2)));
			Assert.Equal(3, deck.GetUserWeaponId(new PositionKey(1, 2, 3)));
			Assert.Equal(0, deck.GetUserWeaponId(new PositionKey(1, 2, 4)));
			Assert.Equal(3, deck.GetUserJobId(new PositionKey(1, 2, 3)));
			// The weapon's own key follows the move, and job 3 keeps only its new slot 3 in place
			// of slot 4.
			Assert.Equal(new PositionKey(1, 2, 2), DeckManager.userWeapons[2].key);
			Assert.Equal(new[] { new PositionKey(1, 2, 3) }, DeckManager.userJobs[3].keys);
		}

		[Fact]
		public void ARemovedWeaponIsOutAndTheOutsideWeaponPickedIsTheHealthiestOther()
		{
			Deck(1, 2);
			// The outside count of 4 is the five weapons less weapon 1, which is still inside.
			DeckManager.RemoveWeapon(new PositionKey(1, 2, 2));
			Assert.False(DeckManager.userWeapons[2].inDeck);
			Assert.True(DeckManager.userWeapons[2].key.IsBlank);
			Assert.Equal(4, DeckManager.GetOutsideWeaponCount());
			Assert.Equal(new[] { 1 }, DeckManager.GetInsideWeapons().Select(w => w.userWeapon.id));

			// Weapon 5 has the most HP left, but it is the one selected, so weapon 4 is picked.
			Assert.Equal(4, DeckManager.GetOutsideWeapon(DeckManager.userWeapons[5]).userWeapon.id);
		}

		[Fact]
		public void TheCompatibleJobIsTheBestFitForTheWeaponTypeAmongJobsNotInTheParty()
		{
			var slot = new PositionKey(1, 2, 2);
			// Job 2's best ability for type 5 (1.5) beats job 3 (1.3) and job 1 (1.2).
			Assert.Equal(2, DeckManager.GetCompatibleJob(slot, 5).userJob.id);

			Deck(1); // job 1 in party 1-2
			// Job 2 now sits in party 1-2 alongside job 1, so job 3 is the only one left for that
			// party.
			DeckManager.userJobs[2].AddKey(new PositionKey(1, 2, 3));
			Assert.Equal(3, DeckManager.GetCompatibleJob(slot, 5).userJob.id);
			// The same job in another party does not count.
			Assert.Equal(2, DeckManager.GetCompatibleJob(new PositionKey(1, 1, 2), 5).userJob.id);
		}

		[Fact]
		public void AJobSetIntoAnEmptySlotWhileEveryWeaponIsInADeckLeavesTheSlotEmpty()
		{
			// The only weapon is already in deck 1, so no weapon is free for deck 2.
			var weapon = new UserWeapon { id = 1, weapon_id = 101, user_materials = new UserMaterial[0] };
			var job = new UserJob { id = 1, job_id = 201, user_deck_sequences = new int[0] };
			DeckData.AllClear();
			DeckData.SetUserDeckData(new UserDeckData
			{
				user_weapons = new[] { weapon },
				user_jobs = new[] { job, new UserJob { id = 2, job_id = 202, user_deck_sequences = new int[0] } },
				user_decks = new[]
				{
					new UserDeck { deck_type = 1, sequence = 1, user_weapons = new[] { weapon }, user_jobs = new[] { job } },
					new UserDeck { deck_type = 1, sequence = 2, user_weapons = new UserWeapon[0], user_jobs = new UserJob[0] },
				},
			});

			// The call reports true, yet deck 2 stays empty below: with no free weapon the job is
			// not put in.
			Assert.True(DeckData.EntryJob(2, 1, 202));

			Assert.Empty(DeckData.UserDeck(2).user_weapons);
			Assert.Empty(DeckData.UserDeck(2).user_jobs);
			// Deck 1 keeps its weapon, so the entry does not take it from another deck.
			Assert.Equal(new[] { weapon }, DeckData.UserDeck(1).user_weapons);
		}
	}
}
