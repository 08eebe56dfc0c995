/*
 * Keeps the id arrays and sort settings of the deck-editing screen and forwards record lookups and
 * writes to DeckData. SetUserDeck and SetPatternList fill the id arrays from server data and pass
 * that data on to DeckData. The CreateSort methods map the stored ids to records, sort them with
 * the current filter and keep the result in SortWeaponIds or SortJobIds. Clear empties every array
 * and takes the sort settings from SortMenuData.
 */
using System.Linq;
using Nordatro;
using Nordatro.Sort;
using Model;

namespace Note
{
	public class NoteData
	{
		/// <summary>
		/// Static, so it is shared by every instance and is not reset by Clear.
		/// </summary>
		public static int EditDeckSequence;

		/// <summary>
		/// Raw ids in server order, filled by SetUserDeck and read by the CreateSort methods.
		/// </summary>
		private int[] weaponIds;
		private int[] jobIds;

		// 編成ソート用配列
		public int[] SortDecks { get; private set; }
		public int[] SortWeaponIds { get; private set; }
		public int[] SortJobIds { get; private set; }
		public int[] SortPatternIds { get; private set; }
		// 武器ソートフィルタ
		public WeaponSort WeaponSort { get; set; }
		// 精霊ソートフィルタ
		public JobSort JobSort { get; set; }
		// 編成パターン上限フラグと解放費用
		public bool MaximumDeckPattern { get; private set; }
		public int DeckPatternCost { get; private set; }

		/// <summary>
		/// 武器IDから武器データを取得
		/// </summary>
		public UserWeapon GetUserWeapon(int weaponid)
		{
			return DeckData.UserWeapon(weaponid);
		}

		/// <summary>
		/// 精霊IDから精霊データを取得
		/// </summary>
		public UserJob GetUserJob(int jobId)
		{
			return DeckData.UserJob(jobId);
		}

		/// <summary>
		/// 編成保持データを作成
		/// </summary>
		public void SetUserDeck(UserDeckData data)
		{
			// SortDecks holds deck sequences, not ids, in server order, and FindUserDeckIndex
			// searches it.
			SortDecks = data.user_decks.Select(ud => ud.sequence).ToArray();
			weaponIds = data.user_weapons.Select(uw => uw.weapon_id).ToArray();
			jobIds = data.user_jobs.Select(uj => uj.job_id).ToArray();

			DeckData.SetUserDeckData(data);
		}

		/// <summary>
		/// 編成IDから編成データを取得
		/// </summary>
		public UserDeck GetUserDeck(int sequence)
		{
			return DeckData.UserDeck(sequence);
		}

		/// <summary>
		/// 編成番号から編成リストのインデックスを探す
		/// </summary>
		public int FindUserDeckIndex(int sequence)
		{
			UserDeck userDeck;
			// Linear scan that checks each deck's sequence and returns -1 when none matches; for
			// example, SortDecks {3, 1, 2} with sequence 1 gives 1.
			for (var i = 0; i < SortDecks.Length; ++i)
			{
				userDeck = GetUserDeck(SortDecks[i]);

				if (userDeck != null && userDeck.sequence == sequence)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// 編成パターンのリストを作成
		/// </summary>
		public void SetPatternList(UserDeckPatternList list)
		{
			var patterns = list.user_deck_patterns;

			// 配列作成
			SortPatternIds = patterns.Select(p => p.id).ToArray();

			// 上限情報を保持
			MaximumDeckPattern = list.max_user_deck_pattern_count <= patterns.Length;
			DeckPatternCost = list.user_deck_pattern_unlock_diamond_cost;

			// 編成パターンデータを更新
			DeckData.SetUserDeckPattern(list);
		}

		/// <summary>
		/// 編成パターンの新規連番を作成
		/// 編成1を1として、次の編成番号を算出
		/// </summary>
		/// <returns>次の連番</returns>
		public int NextDeckPatternSequence()
		{
			// One past the highest stored sequence, for example sequences 1, 2 and 4 give 5; no
			// patterns give 1.
			return SortPatternIds.Select(id => GetUserDeckPattern(id).sequence)
				.DefaultIfEmpty(0).Max() + 1;
		}

		/// <summary>
		/// ユーザーデッキパターンの所持データを取得
		/// </summary>
		public UserDeckPattern GetUserDeckPattern(int id)
		{
			return DeckData.DeckPattern(id);
		}

		/// <summary>
		/// ユーザーデッキパターンの消去
		/// </summary>
		public UserDeckPattern ClearUserDeckPattern(int id)
		{
			return DeckData.ClearDeckPattern(id);
		}

		/// <summary>
		/// ユーザーデッキパターンの保存
		/// 保存した編成パターンデータを返す
		/// </summary>
		public UserDeckPattern WriteUserDeckPattern(int id, int sequence)
		{
			return DeckData.WriteDeckPattern(id, sequence);
		}

		/// <summary>
		/// ユーザーデッキパターンの装備
		/// </summary>
		public void EquipUserDeckPattern(int id, int sequence)
		{
			DeckData.EquipDeckPattern(id, sequence);
		}

		/// <summary>
		/// ユーザーの武器IDソート
		/// </summary>
		public int[] CreateSortUserWeapons()
		{
			int[] rets = weaponIds
				.Select(id => GetUserWeapon(id))
				.SortIds(WeaponSort, uw => uw.weapon_id);

			SortWeaponIds = rets;
			return rets;
		}

		/// <summary>
		/// ユーザーの精霊IDソート
		/// </summary>
		public int[] CreateSortUserJobs(Weapon weapon)
		{
			// The weapon is set on the job sort before sorting, so the order depends on it; the
			// sorted array is also kept in SortJobIds.
			JobSort.SetWeapon(weapon);
			int[] rets = jobIds
				.Select(id => GetUserJob(id))
				.SortIds(JobSort, uj => uj.job_id);

			SortJobIds = rets;
			return rets;
		}

		/// <summary>
		/// リクエストデータの作成
		/// </summary>
		public ApiCall.UpdateUserDecksRequest CreateUserDecksRequest()
		{
			return DeckData.CreateApiData();
		}

		/// <summary>
		/// 変数の初期化
		/// </summary>
		public void Clear()
		{
			weaponIds = null;
			jobIds = null;

			SortDecks = null;
			SortWeaponIds = null;
			SortJobIds = null;
			SortPatternIds = null;
			MaximumDeckPattern = false;
			DeckPatternCost = 0;

			WeaponSort = SortMenuData.NoteWeaponSort;
			JobSort = SortMenuData.NoteJobSort;
		}
	}
}
