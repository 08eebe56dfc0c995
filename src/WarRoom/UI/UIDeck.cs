/*
 * Drives the deck panel shown before entering a quest. Setup reads the quest id from
 * WarRoomManager.State. For a positive id it configures the difficulty selectors, picks a
 * difficulty and restores the saved motivation choice. It then swaps the entry button sprite for
 * special quests and rebuilds the deck scroll view from its prefab. OnEntry either sends the Entry
 * event at once or, for special quests, first opens an item-cost confirmation whose callback sends
 * it.
 */
using UnityEngine;
using System;
using Model;
using Nordatro;
using UnityEngine.UI;
using Global.UI;
using QuestEngine.UI;

namespace WarRoom.UI
{
	/// <summary>
	/// デッキ情報
	/// </summary>
	public class UIDeck : MonoBehaviour
	{
		[Header("[Difficulties]")]
		[SerializeField] private GameObject difficulties = null;
		[SerializeField] private LevelSelect[] levelSelects = null;

		[Header("[Deck]")]
		[SerializeField] private Prefab scrollViewPrefab = null;
		[SerializeField] private UIDragScrollView drag = null;
		[SerializeField] private DeckScrollView scroll = null;
		[SerializeField] private Nordatro.UI.ScrollPosition scrollPosition = null;

		[Header("[Button]")]
		[SerializeField] private Image buttonImage = null;
		[SerializeField] private ButtonEvent entryButton = null;

		[Header("[Motivation]")]
		[SerializeField] private GameObject motivation = null;
		[SerializeField] private Image normalImage = null;
		[SerializeField] private Image higherImage = null;
		[SerializeField] private GameObject normalArrow = null;
		[SerializeField] private GameObject higherArrow = null;

		[Header("[Sprite]")]
		[SerializeField] private Sprite[] buttonSprites = null;
		[SerializeField] private Sprite[] normalSprites = null;
		[SerializeField] private Sprite[] higherSprites = null;

		/// <summary>
		/// Set by Setup from the current quest and read by OnEntry, so Setup must run before the
		/// entry button is used.
		/// </summary>
		private bool isSpecial = false;

		public Nordatro.UI.ScrollPosition ScrollPosition { get { return scrollPosition; } }

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Setup()
		{
			isSpecial = false;

			int questId = WarRoomManager.State.QuestId;
			// A quest id of zero or less means no quest is selected: the difficulty and motivation
			// rows are hidden and isSpecial stays false.
			if (0 < questId)
			{
				var userQuests = WarRoomManager.Data.UserQuests;

				var userQuest = userQuests.FindData((uq) => uq.quest_id == questId);

				isSpecial = userQuest.quest.IsSpecial();

				difficulties.SetActive(true);
				motivation.SetActive(true);

				foreach(var level in levelSelects)
				{
					level.Setup(userQuest, OnLevelSelect);
				}

				// The stored difficulty is cast straight to LevelSelect.Type. If no active
				// selector has that type, the first active selector is chosen instead.
				int difficulty = DifficultyData.Get(questId);
				var selectType = (LevelSelect.Type)difficulty;
				if(!levelSelects.AnyData((ls) => ls.IsActive && ls.type == selectType))
				{
					selectType = Array.Find(levelSelects, (ls) => ls.IsActive).type;
				}
				OnLevelSelect(selectType);

				SetMotivation(GameData.MultiSelectType == "Higher");
			}
			else
			{
				difficulties.SetActive(false);
				motivation.SetActive(false);
			}

			// Index 0 is the normal entry sprite and index 1 the special one.
			buttonImage.sprite = !isSpecial ? buttonSprites[0] : buttonSprites[1];
			buttonImage.SetNativeSize();


			// The previous scroll view is destroyed before a fresh clone is made, so repeated
			// Setup calls don't stack copies under the drag area.
			Clear();

			var obj = scrollViewPrefab.CloneAsChildren(drag.transform);
			obj.transform.SetAsLastSibling();
			scroll = obj.GetComponent<DeckScrollView>();
			drag.scrollView = scroll.ScrollView;
			scroll.Init();
			scroll.Setup();

		}

		public void Clear()
		{
			if (scroll != null)
			{
				Destroy(scroll.gameObject);
			}
			drag.scrollView = null;
		}

		public void OnLevelSelect(LevelSelect.Type type)
		{
			foreach (var level in levelSelects)
			{
				level.Choice(level.type == type);
			}
		}

		public void EntryLock(bool value)
		{
			entryButton.SetTaboo(value);
			buttonImage.color = !value ? Color.white : Color.gray;
		}

		public void OnEntry()
		{
			// The confirm dialog gets the quest's cost, the player's count of the cost item and
			// ConfirmAction, which sends Entry only when the player submits.
			if (isSpecial)
			{
				var questId = WarRoomManager.State.QuestId;

				var userQuests = WarRoomManager.Data.UserQuests;

				var userQuest = userQuests.FindData((uq) => uq.quest_id == questId);

				var item = WarRoomManager.Data.GetItemCount(userQuest.quest.cost.item_id);

				WarRoomManager.Front.ItemConfirm.SetActive(true);
				WarRoomManager.Front.ItemConfirm.Setup(userQuest.quest.cost, item, ConfirmAction);
			}
			else
			{
				WarRoomManager.State.SendEvent(WarRoom.Task.EventKey.Entry);
			}
		}

		private void ConfirmAction(bool submit)
		{
			if (submit)
			{
				WarRoomManager.State.SendEvent(WarRoom.Task.EventKey.Entry);
			}

		}

		public void OnMotivation(bool higher)
		{
			// The string stored here is what Setup compares against "Higher" to restore the
			// selection.
			GameData.MultiSelectType = !higher ? "Normal" : "Higher";
			SetMotivation(higher);
		}

		private void SetMotivation(bool higher)
		{

			WarRoomManager.State.SeniorBattle = higher;

			normalArrow.SetActive(!higher);
			higherArrow.SetActive(higher);

			// Sprite index 1 marks the selected option: higher picks normalSprites[0] and
			// higherSprites[1], normal picks the reverse.
			normalImage.sprite = !higher ? normalSprites[1] : normalSprites[0];
			higherImage.sprite = !higher ? higherSprites[0] : higherSprites[1];
			normalImage.SetNativeSize();
			higherImage.SetNativeSize();
		}
	}
}
