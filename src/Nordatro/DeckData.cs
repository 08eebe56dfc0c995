/*
 * Keeps the player's owned weapons, jobs, decks, deck patterns and materials in static
 * dictionaries. The dictionaries are keyed by id, and the class applies edits to deck and pattern
 * slots. Deck edits fill slot halves, swap entries between slots or decks, and compact each deck
 * so every remaining slot has both a weapon and a job. After loads and most edits, SafeData
 * resolves each id to a single shared instance across decks, patterns and weapons. It then
 * rebuilds the derived maps: which deck and position hold each weapon, which deck sequences hold
 * each job, and which weapon carries each material. CreateApiData flattens the current decks into
 * an update request of three weapon ids and three job ids per deck.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Model;

namespace Nordatro
{
	public static class DeckData
	{
		#region Private Variables
		/// <summary>
		/// Owned weapons keyed by weapon_id; SafeData makes deck and pattern slots point at these
		/// instances.
		/// </summary>
		private static Dictionary<int, UserWeapon> userWeapons = new Dictionary<int, UserWeapon>();
		/// <summary>
		/// Owned jobs keyed by job_id.
		/// </summary>
		private static Dictionary<int, UserJob> userJobs = new Dictionary<int, UserJob>();
		/// <summary>
		/// Decks keyed by their sequence number.
		/// </summary>
		private static Dictionary<int, UserDeck> userDecks = new Dictionary<int, UserDeck>();
		/// <summary>
		/// Deck patterns keyed by pattern id. Patterns are stored layouts that EquipDeckPattern can
		/// write into a deck.
		/// </summary>
		private static Dictionary<int, UserDeckPattern> deckPatterns = new Dictionary<int, UserDeckPattern>();
		/// <summary>
		/// Owned materials keyed by material id.
		/// </summary>
		private static Dictionary<int, UserMaterial> userMaterials = new Dictionary<int, UserMaterial>();
		/// <summary>
		/// Maps a material id to the weapon_id of the weapon carrying it. It is rebuilt only by
		/// SafeWeapon, so it reflects the state at the last SafeData call.
		/// </summary>
		private static Dictionary<int, int> equipMaterials = new Dictionary<int, int>();
		/// <summary>
		/// Maps a weapon_id to its deck placement. SafeDeck fills it, and SafeWeapon reads it to
		/// rewrite each weapon's placement fields.
		/// </summary>
		private static Dictionary<int, DeckWeaponValue> _deckWeapons = new Dictionary<int, DeckWeaponValue>();
		/// <summary>
		/// Maps a job_id to every deck sequence using that job. SafeDeck fills it, and SafeJob
		/// copies it into the jobs.
		/// </summary>
		private static Dictionary<int, DeckJobValue> _deckJobs = new Dictionary<int, DeckJobValue>();
		#endregion

		// 初期化
		public static void AllClear()
		{
			userWeapons.Clear();
			userJobs.Clear();
			userDecks.Clear();
			deckPatterns.Clear();
			userMaterials.Clear();
			equipMaterials.Clear();
		}

		#region Public Methods

		// 所持武器情報を取得
		public static UserWeapon UserWeapon(int weaponId) { return userWeapons.TryGetValue(weaponId); }

		// 所持ジョブ情報を取得
		public static UserJob UserJob(int jobId) { return userJobs.TryGetValue(jobId); }

		// デッキの取得
		public static UserDeck UserDeck(int sequence) { return userDecks.TryGetValue(sequence); }

		/// <summary>
		/// Looks up a deck pattern by id; callers treat a null result as an unknown pattern.
		/// </summary>
		public static UserDeckPattern DeckPattern(int id) { return deckPatterns.TryGetValue(id); }

		// 所持　素材データの取得
		public static UserMaterial UserMaterial(int id) { return userMaterials.TryGetValue(id); }

		// 装着している素材の武器データを返す
		public static UserWeapon EquipUserWeapon(int id)
		{
			// Returns null for a material that no weapon carried at the last SafeData call.
			if (!equipMaterials.ContainsKey(id)) return null;
			return UserWeapon(equipMaterials[id]);
		}

		// 全てのデータに規定のデータをセット
		public static void SetUserDeckData(UserDeckData data)
		{
			// Only weapons, jobs and decks are replaced; patterns and materials loaded earlier
			// stay.
			userWeapons.Clear();
			userJobs.Clear();
			userDecks.Clear();

			for (int i = 0; i < data.user_weapons.Length; ++i) {
				userWeapons[data.user_weapons[i].weapon_id] = data.user_weapons[i];
			}

			for (int i = 0; i < data.user_jobs.Length; ++i) {
				userJobs[data.user_jobs[i].job_id] = data.user_jobs[i];
			}

			for (int i = 0; i < data.user_decks.Length; ++i) {
				userDecks[data.user_decks[i].sequence] = data.user_decks[i];
			}

			// updateDeck makes each deck's own weapon and job instances replace the dictionary
			// entries. Patterns then adopt those instances, and weapons' materials overwrite
			// userMaterials.
			SafeData(updatePattern: false, updateDeck: true, updateWeapon: true, updateJob: true);
		}

		// 所持武器情報を更新・追加
		public static void UpdateUserWeapon(params UserWeapon[] args)
		{
			// Overwrites entries with the same weapon_id. In the following SafeData, decks and
			// patterns swap in these instances, and updateWeapon lets their materials replace
			// userMaterials entries.
			for (int i = 0; i < args.Length; ++i) userWeapons[args[i].weapon_id] = args[i];
			SafeData(false, false, true, false);
		}

		/// <summary>
		/// Unlike UpdateUserWeapon, only adds weapons whose weapon_id is not yet known; existing
		/// instances stay untouched.
		/// </summary>
		public static void SafeUpdateUserWeapon(params UserWeapon[] args)
		{
			for (int i = 0; i < args.Length; ++i) {
				if (!userWeapons.ContainsKey(args[i].weapon_id)) userWeapons[args[i].weapon_id] = args[i];
			}
			SafeData(false, false, true, false);
		}

		// 編成パターンを設定
		public static void SetUserDeckPattern(UserDeckPatternList list)
		{
			deckPatterns.Clear();
			for (int i = 0; i < list.user_deck_patterns.Length; ++i)
			{
				deckPatterns[list.user_deck_patterns[i].id] = list.user_deck_patterns[i];
			}

			// updatePattern makes the pattern-held weapon and job instances replace dictionary
			// entries, and decks then adopt them.
			SafeData(updatePattern: true, updateDeck: false, updateWeapon: true, updateJob: true);
		}

		// 所持素材を設定
		public static void SetUserMaterial(UserMaterialList list)
		{
			userMaterials.Clear();
			for (int i = 0; i < list.user_materials.Length; ++i)
			{
				userMaterials[list.user_materials[i].id] = list.user_materials[i];
			}
			// Weapons then swap in the new instances for matching ids, and any material a weapon
			// carries that is absent from the list is added back.
			SafeData();
		}

		// 所持素材の更新
		public static void UpdateUserMaterial(params UserMaterial[] args)
		{
			for(int i = 0; i < args.Length; ++i) userMaterials[args[i].id] = args[i];
			SafeData();
		}

		// 所持素材の削除
		public static void DeleteUserMaterial(params int[] ids)
		{
			// SafeWeapon re-registers every material still present in a weapon's user_materials. A
			// removal therefore lasts only for materials attached to no weapon.
			for (int i = 0; i < ids.Length; ++i) userMaterials.Remove(ids[i]);
			SafeData();
		}

		// 編成　武器を編成にセットする
		public static bool EntryWeapon(int sequence, int position, int weaponId)
		{
			// Positions are 1-based over three slots; p is the matching array index.
			if (position < 1 || 3 < position) return false;

			int p = position - 1;

			// 編成のシーケンス番号で编成データを取得する
			// シーケンス番号が指し示す编成がなければエラー
			UserDeck selfDeck = UserDeck(sequence);
			if (selfDeck == null) return false;

			#region 替え武器データを取得する

			// 武器IDで武器データを取得する
			// 指定IDの武器がなければエラー
			UserWeapon weapon = UserWeapon(weaponId);
			if (weapon == null) return false;

			//編成中が指し示す場所に既に武器が入っているならば（交代）
			if (selfDeck.user_weapons.Length < position) Array.Resize(ref selfDeck.user_weapons, position);
			// Growing the job array here keeps the read of user_jobs[p] at the job-filling step in
			// range.
			if (selfDeck.user_jobs.Length < position) Array.Resize(ref selfDeck.user_jobs, position);

			// 編成情報を探索し指定した武器とジョブが他の編成に編成されているならば
			int deckPosition = 0;
			UserDeck otherDeck = null;
			HashSet<int> deckWeaponIds = new HashSet<int>();
			// Scans every deck, including this one. It records where the weapon already sits,
			// matching by id, and collects the id of every deployed weapon.
			foreach (UserDeck uDeck in userDecks.Values) {
				for (int j = 0; j < uDeck.user_weapons.Length; ++j) {
					if (uDeck.user_weapons[j] != null) {
						if (uDeck.user_weapons[j].id == weapon.id) {
							otherDeck = uDeck;
							deckPosition = j;
						}
						deckWeaponIds.Add(uDeck.user_weapons[j].id);
					}
				}
			}
			#endregion

			// 外されるはずの武器
			if (otherDeck != null) {
				// The target slot was empty, so the deck the weapon left would get a hole. It is
				// filled with the highest-id owned weapon that sits in no deck; when every owned
				// weapon is deployed, the hole stays empty.
				if (selfDeck.user_weapons[p] == null) {
					IEnumerable<UserWeapon> ie = userWeapons.Values.Where(uw => !deckWeaponIds.Contains(uw.id));
					var otherWeapon = ie.OrderByDescending(uw => uw.id).FirstOrDefault();
					Debug.LogFormat("{0} <-> {1}", weapon.TryGetWeapon().name, otherWeapon?.TryGetWeapon().name);
					SetWeapon(selfDeck, weapon, position);
					SetWeapon(otherDeck, otherWeapon, deckPosition + 1);
				} else {
					// The target slot is occupied, so the two weapons trade places. Example: deck
					// A [w1,w2], deck B [w3], EntryWeapon(A,1,w3) gives A [w3,w2] and B [w1].
					var deckWeapon = SetWeapon(selfDeck, weapon, position);
					SetWeapon(otherDeck, deckWeapon, deckPosition + 1);
				}
			} else {
				// The weapon was in no deck; the slot's previous weapon is detached by SetWeapon
				// and becomes undeployed.
				SetWeapon(selfDeck, weapon, position);
			}

			// 対象ジョブを所有ジョブから探し空いているなら野良ジョブを空ける位置に代入する
			if (selfDeck.user_jobs[p] == null) {
				// Looks up the master weapon for the job choice.
				Weapon w = weapon.TryGetWeapon();
				// Collects the job_ids already used in this deck; FindBestUserJob receives them
				// along with the weapon.
				int[] empIds = selfDeck.user_jobs.Where(uj => uj != null).Select(uj => uj.job_id).ToArray();

				var uJob = userJobs.Values.FindBestUserJob(w, empIds);
				// If no job is found, null is stored and CloseUp below drops this slot.
				SetJob(selfDeck, uJob, position);
			}



			#region もし武器を交換したならば交換された武器にシーケンス番号が入っているのでリセットする
			// Compacting drops any slot left without both halves and renumbers the weapons'
			// positions from 1.
			CloseUp(selfDeck);
			// Compares references, so a move inside one deck compacts it only once.
			if (otherDeck != null && (object)selfDeck != (object)otherDeck) {
				CloseUp(otherDeck);
			}
			#endregion

			return true;
		}

		// 編成　ジョブを編成にセットする
		public static bool EntryJob(int sequence, int position, int jobId)
		{
			// Computing p before the range check is harmless because p is not used before that
			// check.
			int p = position - 1;
			if (position < 1 || 3 < position) return false;

			// 編成のシーケンス番号で编成データを取得する
			// シーケンス番号が指し示す编成がなければエラー
			UserDeck selfDeck = UserDeck(sequence);
			if (selfDeck == null) return false;

			#region ジョブ（交代）対象を取得する
			// ジョブIDでジョブデータを取得する
			// 指定IDのジョブがなければエラー
			UserJob userJob = UserJob(jobId);
			if (userJob == null) return false;

			//編成中が指し示す場所に既に武器が入っているならば（交代）
			if (selfDeck.user_weapons.Length < position) Array.Resize(ref selfDeck.user_weapons, position);
			if (selfDeck.user_jobs.Length < position) Array.Resize(ref selfDeck.user_jobs, position);

			// Searches only this deck; the same job may appear in several decks, so other decks
			// are not touched.
			int p2 = Array.FindIndex(selfDeck.user_jobs, uj => uj != null && uj.id == userJob.id);

			#endregion

			#region 交代か新規か確認する

			// 交代
			if (0 <= p2) {

				// 外されるはずの武器
				if (selfDeck.user_jobs[p] == null) {
					UserWeapon uWeapon = selfDeck.user_weapons[p2];
					int[] empIds = selfDeck.user_jobs.Where(uj => uj != null).Select(uj => uj.job_id).ToArray();
					var otherJob = userJobs.Values.FindBestUserJob(uWeapon.TryGetWeapon(), empIds);
					SetJob(selfDeck, userJob, position);
					SetJob(selfDeck, otherJob, p2 + 1);
				} else {
					// Swaps the two jobs. When p2 equals p, the job is written back into its own
					// slot and nothing changes.
					var deckJob = SetJob(selfDeck, userJob, position);
					SetJob(selfDeck, deckJob, p2 + 1);
				}

			} else {
				SetJob(selfDeck, userJob, position);
			}

			// 武器を武器リストから隊列に穴がないか確認して空いているならば編成中のデッキにない武器を穴に入れる
			if (selfDeck.user_weapons[p] == null) {
				// 全てのデッキをスキャン
				HashSet<int> deckWeaponIds = new HashSet<int>();
				foreach (UserDeck uDeck in userDecks.Values) {
					for (int j = 0; j < uDeck.user_weapons.Length; ++j) {
						if (uDeck.user_weapons[j] != null) {
							deckWeaponIds.Add(uDeck.user_weapons[j].id);
						}
					}
				}

				IEnumerable<UserWeapon> ie = userWeapons.Values.Where(uw => !deckWeaponIds.Contains(uw.id));
				// Fills the weapon half with the highest-id weapon not deployed in any deck.
				// When none is free, the slot stays without a weapon and CloseUp drops it.
				var uWeapon = ie.OrderByDescending(uw => uw.id).FirstOrDefault();
				SetWeapon(selfDeck, uWeapon, position);

			}
			#endregion


			#region もし武器を交換したならば交換された武器にシーケンス番号が入っているのでリセットする
			// Only this deck changes in EntryJob, so only it is compacted.
			CloseUp(selfDeck);
			#endregion

			return true;
		}

		// 編成中のデッキを編成に入れる、編成中の武器・ジョブを交代させる、以前のデッキ・武器・ジョブを返す
		private static UserWeapon SetWeapon(this UserDeck uDeck, UserWeapon uWeapon, int position)
		{
            // Clamps instead of failing, so a position such as 5 writes slot 3.
            position = Mathf.Clamp(position, 1, 3);
            if (uDeck.user_weapons.Length < position) Array.Resize(ref uDeck.user_weapons, position);
			// The previous occupant is returned so callers can move it into another slot.
			UserWeapon deckWeapon = uDeck.user_weapons[position - 1];

			// もし先客がいるならば先客からシーケンスを奪う
			if (deckWeapon != null) {
				// Clears the placement before the new weapon's placement is set. When the same
				// weapon is written back, it ends up with its placement restored.
				deckWeapon.user_deck_type = 0;
				deckWeapon.user_deck_sequence = 0;
				deckWeapon.position = 0;
			}

			// 武器が入るならば武器にシーケンスを登録する
			if (uWeapon != null) {
				uWeapon.user_deck_type = uDeck.deck_type;
				uWeapon.user_deck_sequence = uDeck.sequence;
				uWeapon.position = position;
			}

			// 武器を代入する
			uDeck.user_weapons[position - 1] = uWeapon;

			return deckWeapon;
		}

		// 編成中のデッキを編成に入れる、編成中の武器・ジョブを交代させる、以前のデッキ・武器・ジョブを返す
		private static UserJob SetJob(this UserDeck uDeck, UserJob uJob, int position)
		{
            position = Mathf.Clamp(position, 1, 3);
            if (uDeck.user_jobs.Length < position) Array.Resize(ref uDeck.user_jobs, position);
			// The previous job is returned so callers can swap it elsewhere.
			UserJob deckJob = uDeck.user_jobs[position - 1];

			// もし先客がいるならば先客からシーケンスを奪う
			if (deckJob != null) {
				// Removes only this deck's sequence; the job stays listed for any other decks.
				var hs = deckJob.user_deck_sequences.ToHashSet();
				hs.Remove(uDeck.sequence);
				deckJob.user_deck_sequences = hs.ToArray();
			}

			// ジョブが入るならばジョブにシーケンスを登録する
			if (uJob != null) {
				// Adding after removing keeps the sequence when the same job is written back into
				// its own slot.
				var hs = uJob.user_deck_sequences.ToHashSet();
				hs.Add(uDeck.sequence);
				uJob.user_deck_sequences = hs.ToArray();
			}

			// ジョブを代入する
			uDeck.user_jobs[position - 1] = uJob;

			// Hands back the displaced job.
			return deckJob;

		}

		// 指定したデッキを削除する
		public static void RemoveAll(int sequence)
		{
			// Removes from the last slot down because each Remove compacts the deck. For [a,b,c],
			// descending order empties it fully. Ascending order would give [b,c], then [b], then
			// skip position 3, leaving b.
			for(int i = 3; 0 < i; --i)
			{
				Remove(sequence, i);
			}
		}

		// 指定したデッキスロットを削除する
		public static void Remove(int sequence, int position)
		{
			// Silently ignores out-of-range positions and unknown decks.
			if (position < 1 || 3 < position) return;

			UserDeck uDeck = UserDeck(sequence);
			if (uDeck == null) return;

			// The length checks allow a slot that has only one of its halves.
			if (position <= uDeck.user_weapons.Length) {
				UserWeapon uWeapon = uDeck.user_weapons[position - 1];
				uDeck.user_weapons[position - 1] = null;
				if(uWeapon != null) {
					uWeapon.user_deck_type = 0;
					uWeapon.user_deck_sequence = 0;
					uWeapon.position = 0;
				}
			}

			if (position <= uDeck.user_jobs.Length) {
				UserJob uJob = uDeck.user_jobs[position - 1];
				uDeck.user_jobs[position - 1] = null;
				if(uJob != null) {
					var hs = uJob.user_deck_sequences.ToHashSet();
					hs.Remove(uDeck.sequence);
					uJob.user_deck_sequences = hs.ToArray();
				}
			}

			// The slot just cleared always lacks both halves, so CloseUp removes it and shifts
			// later slots forward.
			CloseUp(uDeck);
		}

		// 編成配列中の穴を詰める
		private static void CloseUp(this UserDeck uDeck)
		{
			UserWeapon uWeapon;
			UserJob uJob;

			List<UserWeapon> uWeapons = new List<UserWeapon>();
			List<UserJob> uJobs = new List<UserJob>();

			// Walks the longer array so a half present in only one array is still seen and
			// dropped.
			int max = Mathf.Max(uDeck.user_weapons.Length, uDeck.user_jobs.Length);
			int n = 1;

			for(int i = 0; i < max; ++i)
			{
				uWeapon = null;
				if (i < uDeck.user_weapons.Length) {
					uWeapon = uDeck.user_weapons[i];
				}
				uJob = null;
				if (i < uDeck.user_jobs.Length) {
					uJob = uDeck.user_jobs[i];
				}

				// Only slots holding both a weapon and a job survive. Example: weapons
				// [w1,null,w3] and jobs [j1,j2,j3] become [w1,w3] and [j1,j3], with w3.position 2.
				if(uWeapon != null && uJob != null) {
					uWeapon.user_deck_sequence = uDeck.sequence;
					uWeapon.user_deck_type = uDeck.deck_type;
					uWeapon.position = n;
					uWeapons.Add(uWeapon);

					var hs = uJob.user_deck_sequences.ToHashSet();
					hs.Add(uDeck.sequence);
					uJob.user_deck_sequences = hs.ToArray();
					uJobs.Add(uJob);

					++n; 
				}
			}

			// After this both arrays have equal length and no null entries.
			uDeck.user_weapons = uWeapons.ToArray();
			uDeck.user_jobs = uJobs.ToArray();
		}

		// 編成パターンへの登録
		// 編成パターンへの武器の登録
		public static bool NoteWeapon(int patternId, int position, int weaponId)
		{
			// Edits a stored pattern only: no other deck or pattern is scanned, and no placement
			// field on weapons or jobs changes.
			if (position < 1 || 3 < position) return false;

			int p = position - 1;


			// 編成のシーケンス番号で编成データを取得する
			// シーケンス番号が指し示す编成がなければエラー
			var udp = DeckPattern(patternId);
			if (udp == null) return false;

			#region 替え武器データを取得する

			// 武器IDで武器データを取得する
			// 指定IDの武器がなければエラー
			UserWeapon weapon = UserWeapon(weaponId);
			if (weapon == null) return false;

			if (udp.user_weapons.Length < position) Array.Resize(ref udp.user_weapons, position);
			if (udp.user_jobs.Length < position) Array.Resize(ref udp.user_jobs, position);

			// 編成情報を探索し指定した武器とジョブが他の編成に編成されているならば
			int p2 = Array.FindIndex(udp.user_weapons, uw => uw != null && uw.id == weapon.id);

			#endregion

			//もし入れ替えであるならば
			if (0 <= p2) {
				// 移動しない穴を埋めるなら
				if (udp.user_weapons[p] == null) {
					var ids = udp.user_weapons.Where(uw => uw != null).Select(uw => uw.id).ToArray();
					var iu = userWeapons.Values.Where(uw => !ids.Contains(uw.id));
					var otherWeapon = iu.OrderByDescending(uw => uw.id).FirstOrDefault();
					if (otherWeapon != null) {
						udp.user_weapons[p2] = otherWeapon;
						udp.user_weapons[p] = weapon;
					}
				} else {

					// Swaps the two weapons.
					udp.user_weapons[p2] = udp.user_weapons[p];
					udp.user_weapons[p] = weapon;
				}

			} else {
				udp.user_weapons[p] = weapon;
			}

			// 対象ジョブを所有ジョブから探す
			if (udp.user_weapons[p] != null && udp.user_jobs[p] == null) {
				Weapon w = weapon.TryGetWeapon();
				int[] empIds = udp.user_jobs.Where(uj => uj != null).Select(uj => uj.job_id).ToArray();
				UserJob userJob = userJobs.Values.FindBestUserJob(w, empIds);
				if (userJob != null) {
					udp.user_jobs[p] = userJob;
				} else {
					udp.user_weapons[p] = null;
					udp.user_jobs[p] = null;
				}
			}

			return true;
		}

		public static bool NoteJob(int patternId, int position, int jobId)
		{
			if (position < 1 || 3 < position) return false;

			int p = position - 1;

			// 編成のシーケンス番号で编成データを取得する
			// シーケンス番号が指し示す编成がなければエラー
			var udp = DeckPattern(patternId);
			if (udp == null) return false;

			#region ジョブ（交代）対象を取得する
			// ジョブIDでジョブデータを取得する
			// 指定IDのジョブがなければエラー
			UserJob userJob = UserJob(jobId);
			if (userJob == null) return false;

			//編成中が指し示す場所に既にジョブが入っているならば（交代）
			if (udp.user_jobs.Length < position) Array.Resize(ref udp.user_jobs, position);

			// Finds whether the job already sits in this pattern.
			int p2 = Array.FindIndex(udp.user_jobs, uj => uj != null && uj.id == userJob.id);

			#endregion

			#region 交代か新規か確認する

			// 交代
			if (0 <= p2) {

				// 外されるはずの場所
				if (p2 < p && udp.user_jobs[p] == null) {
					var ids = udp.user_jobs.Where(uj => uj != null).Select(uj => uj.id).ToArray();
					var otherJob = userJobs.Values.Where(uj => !ids.Contains(uj.id)).OrderByDescending(uj => uj.id).FirstOrDefault();
					if (otherJob != null) {
						udp.user_jobs[p2] = otherJob;
						udp.user_jobs[p] = userJob;
					}

				} else {
					// Covers swaps and moves toward an earlier slot. Example: jobs [x,null,j] with
					// j moved to position 1 gives [j,null,x]; with [null,null,j] it gives
					// [j,null,null].
					udp.user_jobs[p2] = udp.user_jobs[p];
					udp.user_jobs[p] = userJob;
				}

			} else {
				udp.user_jobs[p] = userJob;
			}

			#endregion


			return true;
		}

		// 指定した編成パターンのデータを消去
		public static UserDeckPattern ClearDeckPattern(int patternId)
		{
			var udp = DeckPattern(patternId);
			// Resets the pattern to three empty slots and returns the same instance.
			udp.user_jobs = new UserJob[3];
			udp.user_weapons = new UserWeapon[3];
			return udp;
		}

		// 指定した編成パターンに指定したデッキデータを記録する
		public static UserDeckPattern WriteDeckPattern(int patternId, int sequence)
		{
			var udp = DeckPattern(patternId);
			var ud = UserDeck(sequence);
			// New arrays hold the same instances, so later compaction of the deck does not reorder
			// the pattern.
			udp.user_jobs = new UserJob[ud.user_jobs.Length];
			ud.user_jobs.CopyTo(udp.user_jobs, 0);
			udp.user_weapons = new UserWeapon[ud.user_weapons.Length];
			ud.user_weapons.CopyTo(udp.user_weapons, 0);
			return udp;
		}

		// 指定したデッキに指定した編成パターンを書き込む
		public static void EquipDeckPattern(int patternId, int sequence)
		{
			var udp = DeckPattern(patternId);
			var ud = UserDeck(sequence);

			// 武器に対する処理
			int max = Mathf.Max(udp.user_weapons.Length, ud.user_weapons.Length);
			int n = 1;
			for (int i = 0; i < max; ++i) {
				if (i < udp.user_weapons.Length && udp.user_weapons[i] != null) {
					// EntryWeapon may also choose a job for an empty job slot, and its compaction
					// can shift the deck.
					EntryWeapon(ud.sequence, n, udp.user_weapons[i].weapon_id);
					++n;
				} else if (n <= ud.user_weapons.Length) {
					// A pattern hole removes the deck slot at the next position if the deck has
					// one.
					Remove(ud.sequence, n);
				}
			}

			// ジョブに対する処理
			max = Mathf.Max(udp.user_jobs.Length, ud.user_jobs.Length);
			n = 1;
			for (int i = 0; i < max; ++i) {
				if (i < udp.user_jobs.Length && udp.user_jobs[i] != null) {
					// Jobs are applied after weapons and may swap with the jobs chosen during the
					// weapon pass.
					EntryJob(ud.sequence, n, udp.user_jobs[i].job_id);
					++n;
				} else if (n <= ud.user_jobs.Length) {
					Remove(ud.sequence, n);
				}
			}



			// Rebuilds references and derived maps after all the slot edits.
			SafeData();
		}

		// 指定した武器に指定した素材をセット
		public static void EquipMaterial(int weaponId, int uMateriaId)
		{
			var uWeapon = UserWeapon(weaponId);
			var material = UserMaterial(uMateriaId);
			if (uWeapon == null || material == null) return;

			// Uses the material-to-weapon map from the last SafeData call to detach the material
			// from the weapon holding it, so it ends up on just one weapon.
			UserWeapon unresistedWeapon = EquipUserWeapon(uMateriaId);
			if (unresistedWeapon != null) unresistedWeapon.RemoveUserMaterial(material.id);

			uWeapon.EquipUserMaterial(material);
			// Refreshes equipMaterials so the new holder is recorded.
			SafeData();
		}

		// 指定した武器から指定した素材を削除
		public static void RemoveMaterial(int weaponId, int uMateriaId)
		{
			var uWeapon = UserWeapon(weaponId);
			if (uWeapon == null) return;

			// The weapon's own material removal handles the id; SafeData then drops it from
			// equipMaterials unless another weapon carries it.
			uWeapon.RemoveUserMaterial(uMateriaId);
			SafeData();
		}		

		// 全てのデータを確認し参照値を持たせる
		public static void SafeData()
		{
			// With every flag false, dictionary instances win over those held by decks, patterns
			// and weapons, except for ids missing from a dictionary.
			SafeData(false, false, false, false);
		}

		public static void SafeData(bool updatePattern, bool updateDeck, bool updateWeapon, bool updateJob)
		{
			// These maps are derived; they are rebuilt from scratch on each run.
			_deckWeapons.Clear();
			_deckJobs.Clear();
			equipMaterials.Clear();

			// The ref flags turn on when a pattern or deck puts its own instances into a
			// dictionary, so later passes take those instances' data too.
			SafePattern(updatePattern, ref updateWeapon, ref updateJob);
			// デッキが全ての参照元になるので注意
			SafeDeck(updateDeck, ref updateWeapon, ref updateJob);
			// Runs after SafeDeck because it reads the _deckWeapons placements SafeDeck fills.
			SafeWeapon(updateWeapon);
			SafeJob(updateJob);
		}

		// 参照安全を確認する：編成パターン
		private static void SafePattern(bool updated, ref bool updateWeapon, ref bool updateJob)
		{
			int id;
			foreach (UserDeckPattern udp in deckPatterns.Values)
			{
				for (int i = 0; i < udp.user_weapons.Length; ++i)
				{
					if (udp.user_weapons[i] == null) continue;

					id = udp.user_weapons[i].weapon_id;
					// With updated set, the pattern's instance replaces the dictionary entry.
					// Otherwise the slot takes the dictionary instance, so each id resolves to one
					// object. Unknown ids are always added.
					if (updated || !userWeapons.ContainsKey(id)) {
						userWeapons[id] = udp.user_weapons[i];
						updateWeapon = true;
					} else {
						udp.user_weapons[i] = userWeapons[id];
					}
				}
				for(int i = 0; i < udp.user_jobs.Length; ++i)
				{
					if (udp.user_jobs[i] == null) continue;

					id = udp.user_jobs[i].job_id;
					if (updated || !userJobs.ContainsKey(id)) {
						userJobs[id] = udp.user_jobs[i];
						updateJob = true;
					} else {
						udp.user_jobs[i] = userJobs[id];
					}
				}
			}
		}

		// 参照安全を確認する：編成
		private static void SafeDeck(bool updated, ref bool updateWeapon, ref bool updateJob)
		{
			// mature takes the value of the weapon in the first slot, and stays 0 when that slot
			// is empty.
			int id, mature;
			foreach (UserDeck ud in userDecks.Values)
			{
				mature = 0;
				for (int i = 0; i < ud.user_weapons.Length; ++i) {
					if (ud.user_weapons[i] == null) continue;

					id = ud.user_weapons[i].weapon_id;
					if (updated || !userWeapons.ContainsKey(id)) {
						userWeapons[id] = ud.user_weapons[i];
						updateWeapon = true;
					} else {
						ud.user_weapons[i] = userWeapons[id];
					}

					if(i == 0) mature = ud.user_weapons[i].mature;

					// Keyed by weapon_id; if two decks list the same weapon, the last deck visited
					// wins.
					_deckWeapons[id] = new DeckWeaponValue()
					{
						weaponId = id,
						type = ud.deck_type,
						sequence = ud.sequence,
						position = i + 1
					};
				}
				ud.mature = mature;

				for (int i = 0; i < ud.user_jobs.Length; ++i) {
					if (ud.user_jobs[i] == null) continue;

					id = ud.user_jobs[i].job_id;
					if (updated || !userJobs.ContainsKey(id)) {
						userJobs[id] = ud.user_jobs[i];
						updateJob = true;
					} else {
						ud.user_jobs[i] = userJobs[id];
					}

					// Collects every deck using the job, so a job can be listed under several
					// sequences.
					if(!_deckJobs.ContainsKey(id)) {
						_deckJobs.Add(id, new DeckJobValue()
						{
							jobId = id,
							sequences = new HashSet<int>()
						});
					}
					_deckJobs[id].sequences.Add(ud.sequence);
				}
			}
		}

		// 参照安全を確認する：所持素材
		private static void SafeWeapon(bool updated)
		{
			int id;
			foreach (UserWeapon uW in userWeapons.Values)
			{
				for (int i = 0; i < uW.user_materials.Length; ++i)
				{
					if (uW.user_materials[i] == null) continue;

					id = uW.user_materials[i].id;
					// updated lets the weapon's material instance replace the dictionary entry;
					// otherwise the weapon takes the dictionary's instance.
					if (updated || !userMaterials.ContainsKey(id))
						userMaterials[id] = uW.user_materials[i];
					else
						uW.user_materials[i] = userMaterials[id];

					// If two weapons list the same material, the last one visited is recorded.
					equipMaterials[id] = uW.weapon_id;
				}

				// Placement fields are rewritten only when at least one deck holds a weapon.
				// Otherwise every weapon keeps its current fields.
				if (0 < _deckWeapons.Count) {
					if (_deckWeapons.ContainsKey(uW.weapon_id)) {
						uW.user_deck_type = _deckWeapons[uW.weapon_id].type;
						uW.user_deck_sequence = _deckWeapons[uW.weapon_id].sequence;
						uW.position = _deckWeapons[uW.weapon_id].position;
					} else {
						uW.user_deck_type = 0;
						uW.user_deck_sequence = 0;
						uW.position = 0;
					}
				}
			}
		}

		// 参照安全を確認する：所持ジョブ
		private static void SafeJob(bool updated)
		{
			foreach (UserJob uJ in userJobs.Values) {
				if (_deckJobs.ContainsKey(uJ.job_id)) {
					// Each job's list is replaced outright, and jobs in no deck get an empty list.
					uJ.user_deck_sequences = _deckJobs[uJ.job_id].sequences.ToArray();
				} else {
					uJ.user_deck_sequences = new int[0];
				}
			}
		}

		// 編成を更新させるソケット送信情報の作成
		public static ApiCall.UpdateUserDecksRequest CreateApiData()
		{
			var data = new ApiCall.UpdateUserDecksRequest();
			// Builds one request entry per deck, in dictionary order.
			data.user_decks = new ApiCall.UpdateUserDeckRequest[userDecks.Count];
			int i = 0;
			foreach (var uDeck in userDecks.Values)
			{
				data.user_decks[i] = new ApiCall.UpdateUserDeckRequest()
				{
					deck_type = uDeck.deck_type,
					sequence = uDeck.sequence,
					user_job_id1 = uDeck.TryUserJobId(0),
					user_job_id2 = uDeck.TryUserJobId(1),
					user_job_id3 = uDeck.TryUserJobId(2),
					user_weapon_id1 = uDeck.TryUserWeaponid(0),
					user_weapon_id2 = uDeck.TryUserWeaponid(1),
					user_weapon_id3 = uDeck.TryUserWeaponid(2),

				};
				++i;
			}
			return data;
		}

		private static int TryUserJobId(this UserDeck uDeck, int index)
		{
			// Indexes past the compacted array send 0 for that slot.
			if (uDeck != null && index < uDeck.user_jobs.Length) return uDeck.user_jobs[index].id;
			else return 0;
		}

		private static int TryUserWeaponid(this UserDeck uDeck, int index)
		{
			// Same rule for weapons: a slot beyond the array length is sent as 0.
			if (uDeck != null && index < uDeck.user_weapons.Length) return uDeck.user_weapons[index].id;
			else return 0;
		}


		// 武器が編成されているデッキシーケンスデータ
		private struct DeckWeaponValue
		{
			/// <summary>
			/// Identifies the placed weapon by its weapon_id.
			/// </summary>
			public int weaponId;
			/// <summary>
			/// Holds the deck_type of the deck containing the weapon.
			/// </summary>
			public int type;
			/// <summary>
			/// Holds the sequence of the deck containing the weapon.
			/// </summary>
			public int sequence;
			/// <summary>
			/// Holds the 1-based slot of the weapon in that deck.
			/// </summary>
			public int position;
		}

		// ジョブが編成されているデッキシーケンスデータ
		private struct DeckJobValue
		{
			/// <summary>
			/// Identifies the job by its job_id.
			/// </summary>
			public int jobId;
			/// <summary>
			/// Holds every deck sequence that uses this job.
			/// </summary>
			public HashSet<int> sequences;
		}


		#endregion
	}

}
