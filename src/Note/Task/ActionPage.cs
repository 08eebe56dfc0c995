/*
 * Runs the server round trips behind the equipment memo screen as enumerators that the task steps
 * once per update. OnExecute shows the loading indicator and picks the enumerator for the type,
 * and OnUpdate advances it and ends the task when it finishes. Each enumerator sends API calls
 * whose callbacks fill local variables, yields until they are filled, and then stores results in
 * NoteManager.Data. Finally it clears the State fields it used, refreshes the page and hides the
 * loading indicator.
 */
namespace Note.Task
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using NodeCanvas.Framework;
	using UnityEngine;

	/// <summary>
	/// 装備メモの挙動
	/// </summary>
	public class ActionPage : NoteActionTask 
	{
		/// <summary>
		/// 動作タイプ.
		/// </summary>
		public Type type = Type.Setup;
		
		private IEnumerator enumerator;

		/// <summary>
		/// 動作名
		/// </summary>
		protected override string info { get { return "Page" + type; } }

		/// <summary>
		/// Each enumerator hides the loading indicator again as its last step. A type with no
		/// branch here, such as List, assigns no enumerator.
		/// </summary>
		protected override void OnExecute()
		{
			if (type == Type.Setup)
			{
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = PageSetup();
			}

			if (type == Type.Update)
			{
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = PageUpdat();
			}

			if (type == Type.Clear)
			{
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = PageClear();
			}

			if (type == Type.Write)
			{
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = PageWrite();
			}

			if (type == Type.Equip)
			{
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = PageEquip();
			}

			if (type == Type.Addition)
			{
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = PageAddition();
			}
		}

		protected override void OnUpdate()
		{
			// Each MoveNext runs the enumerator up to its next yield. When it returns false the
			// work is done and the task ends on the same update.
			if (enumerator != null && !enumerator.MoveNext())
			{
				enumerator = null;
			}

			if (enumerator == null)
			{
				EndAction();
			}
		}

		/// <summary>
		/// 装備メモの初期設定.
		/// </summary>
		private IEnumerator PageSetup()
		{
			/* API取得 */
			Model.UserDeckData deckData = null;
			// Both requests are sent before either is awaited, so they are in flight together. The
			// waits below go on only once each callback has delivered a non-null response.
			ApiCall.GetUserDeckData((Model.UserDeckData res) =>
			{
				deckData = res;
			});

			/* API取得2 */
			Model.UserDeckPatternList partnerList = null;
			ApiCall.GetUserDeckPatterns((Model.UserDeckPatternList res) =>
			{
				partnerList = res;
			});

			// 装備リストが取れたらマスタに登録
			while (deckData == null)
			{
				yield return null;
			}

			NoteManager.Data.SetUserDeck(deckData);

			while (partnerList == null)
			{
				yield return null;
			}

			NoteManager.Data.SetPatternList(partnerList);

			// LoadFinish runs only after both lists are stored. The screen is then held back until
			// Scene.IsEnable reports the models ready.
			NoteManager.Scene.LoadFinish();

			// 3Dモデルのロードが終わるまで待機
			while (!NoteManager.Scene.IsEnable)
			{
				yield return null;
			}

			Nordatro.SceneFront.TryShowLoading(false, true);
			NoteManager.Front.SetActive(true);
			NoteManager.Base.SetActive(true);
			NoteManager.Base.Page.Setup();
		}

		/// <summary>
		/// 装備メモの更新の設定.
		/// </summary>
		private IEnumerator PageUpdat()
		{
			int id = NoteManager.State.DetailPageId;
			Model.UserDeckPattern pattern = NoteManager.Data.GetUserDeckPattern(id);

			// Only a page marked by a Replace in the detail screen is uploaded; zero skips the
			// upload.
			if (0 < NoteManager.State.UpdatePageId)
			{
				var request = CreateUserDeckPatternRequest(pattern);
				bool isApi = true;
				ApiCall.UpdateUserDeckPattern(pattern.sequence, request, (Model.EmptyResponse res) =>
				{
					isApi = false;
				});
				
				while(isApi)
				{
					yield return null;
				}
			}

			if (NoteManager.State.ChangePageName)
			{
				// An empty name is replaced by a placeholder title, which is also written into the
				// local pattern before the rename is sent.
				if (string.IsNullOrEmpty(pattern.name))
				{
					pattern.name = "未登録";
				}

				bool isApi = true;
				ApiCall.RenameUserDeckPattern(pattern.sequence, pattern.name, (Model.EmptyResponse res) =>
				{
					isApi = false;
				});

				while(isApi)
				{
					yield return null;
				}
			}

			// リストを編集していた場合 
			if (NoteManager.State.ChangeUserDeck)
			{
				bool isApi = true;
				var req = NoteManager.Data.CreateUserDecksRequest();
				ApiCall.UpdateUserDecks(req, (Model.EmptyResponse res) =>
				{
					isApi = false;
				});

				while(isApi)
				{
					yield return null;
				}
			}

			// These are cleared only after every awaited call has answered.
			NoteManager.State.UpdatePageId = 0;
			NoteManager.State.DetailPageId = 0;
			NoteManager.State.ChangePageName = false;
			NoteManager.State.ChangeUserDeck = false;
			NoteManager.Base.Page.Refresh();
			Nordatro.SceneFront.TryShowLoading(false, true);
		}
		
		/// <summary>
		/// 装備メモの消去.
		/// </summary>
		private IEnumerator PageClear()
		{
			int id = NoteManager.State.UpdatePageId;
			// The page is cleared locally first, and its emptied slots are what gets uploaded.
			Model.UserDeckPattern pattern = NoteManager.Data.ClearUserDeckPattern(id);
			var request = CreateUserDeckPatternRequest(pattern);
			bool isApi = true;
			ApiCall.UpdateUserDeckPattern(pattern.sequence, request, (Model.EmptyResponse res) =>
			{
				isApi = false;
			});
			
			while(isApi)
			{
				yield return null;
			}

			NoteManager.State.UpdatePageId = 0;
			NoteManager.Base.Page.Refresh();
			Nordatro.SceneFront.TryShowLoading(false, true);
		}

		/// <summary>
		/// 装備メモへの書き込み
		/// </summary>
		private IEnumerator PageWrite()
		{
			int seq = NoteManager.State.DeckSequence;
			int id = NoteManager.State.UpdatePageId;
			// Copies the deck chosen by DeckSequence into the memo page locally, then uploads the
			// page's new contents.
			Model.UserDeckPattern pattern = NoteManager.Data.WriteUserDeckPattern(id, seq);
			var request = CreateUserDeckPatternRequest(pattern);
			bool isApi = true;
			ApiCall.UpdateUserDeckPattern(pattern.sequence, request, (Model.EmptyResponse res) =>
			{
				isApi = false;
			});
			
			while(isApi)
			{
				yield return null;
			}


			NoteManager.State.UpdatePageId = 0;
			NoteManager.Base.Page.Refresh();
			Nordatro.SceneFront.TryShowLoading(false, true);
		}

		/// <summary>
		/// 装備メモを装備
		/// </summary>
		private IEnumerator PageEquip()
		{
			int seq = NoteManager.State.DeckSequence;
			int id = NoteManager.State.UpdatePageId;
			// Equipping changes the user decks rather than the pattern, so the whole deck list is
			// sent.
			NoteManager.Data.EquipUserDeckPattern(id, seq);
			bool isApi = true;
			var req = NoteManager.Data.CreateUserDecksRequest();
			ApiCall.UpdateUserDecks(req, (Model.EmptyResponse res) =>
			{
				isApi = false;
			});
			
			while(isApi)
			{
				yield return null;
			}

			NoteManager.State.UpdatePageId = 0;
			NoteManager.Base.Page.Refresh();
			Nordatro.SceneFront.TryShowLoading(false, true);
		}

		/// <summary>
		/// 装備メモの追加
		/// </summary>
		private IEnumerator PageAddition()
		{
			// Apiリクエスト
			ApiCall.PaymentConfirmResponse confirm = null;
			// Unlocking takes two calls, because the confirm call returns the transaction id that
			// the execute call needs.
			ApiCall.ConfirmUnlockDeckPattern((ApiCall.PaymentConfirmResponse res) =>
			{
				confirm = res;
			});

			while (confirm == null)
			{
				yield return null;
			}

			Model.DeckPatternUnlockResult result = null;
			ApiCall.ExecuteUnlockDeckPattern(confirm.transaction_id, (Model.DeckPatternUnlockResult res) =>
			{
				result = res;
			});

			while (result == null)
			{
				yield return null;
			}

			Menu.UserManager.diamond = result.diamond_amount;
			
			Model.UserDeckPatternList partnerList = null;
			ApiCall.GetUserDeckPatterns((Model.UserDeckPatternList res) =>
			{
				partnerList = res;
			});

			while (partnerList == null)
			{
				yield return null;
			}

			NoteManager.Data.SetPatternList(partnerList);
			// The grown pattern list is fetched again and stored before the page is rebuilt.
			NoteManager.Base.Page.Restructure();
			Nordatro.SceneFront.TryShowLoading(false, true);
		}

		/// <summary>
		/// UserDeckPatternを作成する
		/// </summary>
		/// <returns>The user deck pattern request.</returns>
		/// <param name="pattern">Pattern.</param>
		private ApiCall.UpdateUserDeckPatternRequest CreateUserDeckPatternRequest(Model.UserDeckPattern pattern)
		{
			var request = new ApiCall.UpdateUserDeckPatternRequest();

			int job;
			int weapon;
			int i;

			// Always fills exactly three job and weapon slots, and a slot past the end of an array
			// or holding null is sent as 0. For example, user_jobs of length 2 holding a job with
			// id 5 and then null gives user_job1_id 5, user_job2_id 0 and user_job3_id 0.
			for (i = 0; i < 3; i++)
			{
				job = weapon = 0;
				if (i < pattern.user_jobs.Length && pattern.user_jobs[i] != null)
				{
					job = pattern.user_jobs[i].id;
				}
				if(i < pattern.user_weapons.Length && pattern.user_weapons[i] != null)
				{
					weapon = pattern.user_weapons[i].id;
				}

				switch (i)
				{
					case 0:
						request.user_job1_id = job;
						request.user_weapon1_id = weapon;
						break;
					case 1:
						request.user_job2_id = job;
						request.user_weapon2_id = weapon;
						break;
					case 2:
						request.user_job3_id = job;
						request.user_weapon3_id = weapon;
						break;
				}
			}

			return request;
		}

		/// <summary>
		/// 動作タイプ.
		/// </summary>
		public enum Type
		{
			Setup,
			List,
			Update,
			Clear,
			Write,
			Equip,
			Addition,
		}
	}
}
