/*
 * Builds the deck carousel and difficulty buttons for multi-quest setup. MakeQuests takes the
 * shared quest dictionary from MultiQuestSceneManager.Data, selects its last entry and sets up the
 * level buttons. MakeDecks stores the decks in that same data, instantiates one PartySelect card
 * per deck ordered around the last-used deck, and turns on the grid, wrap and centering
 * components. When a card is centered, OnCenterCallback locks or unlocks the entry button and
 * pushes the deck's sequence to the scroll indicator, the ready UI and GameData.QuestDeckSelect.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Nordatro;
using Nordatro.UI;
using Model;
using Global.UI;
using DG.Tweening;
using UnityEngine.UI;
using HomeEngine;

namespace MultiQuestEngine {
	public class MultiQuestDragView : MonoBehaviour {
		[SerializeField]
		private UIScrollView     scrollView = null;
		[SerializeField]
		private UIPanel          panel = null;
		[SerializeField]
		private UIGrid           grid = null;
		[SerializeField]
		private UIWrapContent    wrapContent = null;
		[SerializeField]
		private UICenterOnChild  centerOnChild = null;
		[SerializeField]
		private GameObject       deckPrefab = null;
		[SerializeField]
		private GameObject       deckParent = null;
		[SerializeField]
		private MultiQuestScrollView multiQuestScrollView = null;
		[SerializeField]
		private ScrollPosition   scrollPosition = null;
		[SerializeField]
		private MultiQuestLevelSelect[] levelSelects = null;
		[SerializeField]
		private ButtonEvent      entryButton = null;
		[SerializeField]
		private Image            buttonImage = null;

		public Dictionary<int, UserDeck> UserDecks{get; private set;}
		public Dictionary<int, UserQuest> UserQuests{get; private set;}
		public int SelectQuestId{get; set;}
		/// <summary>
		/// The indexer throws when SelectQuestId is not a key, or when UserQuests is still null.
		/// </summary>
		public UserQuest SelectUserQuest{ get{ return UserQuests[SelectQuestId]; } }

		public void MakeQuests(){
			UserQuests = MultiQuestSceneManager.Data.UserQuests;
			if(UserQuests != null){
				// Last follows the dictionary's enumeration order, not key order; an empty
				// dictionary throws here.
				SelectQuestId = UserQuests.Last().Value.quest_id;
				SetupDifficulty();
			}
		}

		public void MakeDecks(UserDeck[] decks){
			MultiQuestSceneManager.Data.SetUserDecks(decks);
			multiQuestScrollView.Init();

			var userDecks = decks.OrderBy(d => d.sequence).ToList();
			// FindIndex gives -1 when the remembered deck is not among these; CenterSort receives
			// that value unchanged.
			var index = userDecks.FindIndex(d => d.sequence == GameData.QuestDeckSelect);
			// Cards are created in the order CenterSort returns, not in plain sequence order.
			var target = ArrayManager.CenterSort(index, userDecks);
			foreach(var deck in target){
				MakeDeck(deck);
			}
			// The indicator gets sequences in the order of the array as passed, not the sorted
			// order.
			var sequences = decks.Select(deck => deck.sequence).ToArray();
			scrollPosition.Setup(sequences);

			var gridComponent = deckParent.GetComponent<UIGrid>();
			gridComponent.enabled = true;
		}

		private void MakeDeck(UserDeck deck){
			var obj = Instantiate(deckPrefab);
			var trans = obj.transform as RectTransform;
			trans.SetParent(deckParent.transform);
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;

			var select = obj.GetComponent<PartySelect>();
			select.Setup(deck, scrollView);
			// The face count comes from the prefab; slots past the deck's partners or weapons
			// receive null textures.
			for(var i = 0; i < select.Faces.Length; i ++){
				Texture2D batteImage = null;
				Texture2D damageImage = null;
				if(i < deck.user_partners.Length){
					var partnerId = deck.user_partners[i].partner.texture_id;
					batteImage = MultiQuestSceneManager.Asset.PartnerBattle(partnerId);
				}
				if(i < deck.user_weapons.Length){
					var weaponId = deck.user_weapons[i].weapon_id;
					// Broken weapons show their damaged sprite, the rest their standing one.
					if(deck.user_weapons[i].IsBreak()){
						damageImage = MultiQuestSceneManager.Asset.WeaponDamageSB(weaponId);
					}else{
						damageImage = MultiQuestSceneManager.Asset.WeaponStandSB(weaponId);
					}
				}
				select.Faces[i].SetTexture(batteImage, damageImage);
			}

			// Runs for every card; onCenter is reassigned each time with the same handler.
			grid.enabled = true;
			wrapContent.enabled = true;
			centerOnChild.enabled = true;
			centerOnChild.onCenter = OnCenterCallback;
		}

		private void OnCenterCallback(GameObject centeredObject){
			var select = centeredObject.GetComponent<PartySelect>();
			// Decks whose can_quest is false gray out and taboo the entry button.
			EntryLock(!select.UserDeck.can_quest);
			var deckSeq = select.UserDeck.sequence;
			scrollPosition.ActiveNumber(deckSeq);
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.ReadyUI.SelectDeckSeq = deckSeq;
			GameData.QuestDeckSelect = deckSeq;

			// Re-enables MultiQuestGeneralUI.OnBack, which ignores presses while its
			// colliderEnable is false.
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.GeneralUI.ColliderActive(true);
		}

		private void SetupDifficulty(){
			var userQuest = SelectUserQuest;
			foreach(var levelSelect in levelSelects){
				levelSelect.Setup(userQuest, OnLevelSelect);
			}

			// DifficultyData holds the last level chosen per quest, written by
			// MultiQuestLevelSelect.Choice; the cast maps 1, 2, 3 to Normal, Hard, Lunatic.
			var difficulty = DifficultyData.Get(userQuest.quest_id);
			var selectType = (MultiQuestLevelSelect.Type)difficulty;
			if(!levelSelects.Any(ls => ls.IsActive && ls.type == selectType)){
				// Falls back to the first active button; if none is active, Find returns null and
				// reading type throws.
				selectType = System.Array.Find(levelSelects, ls => ls.IsActive).type;
			}
			OnLevelSelect(selectType);
		}

		/// <summary>
		/// Chooses each button whose type matches and unchooses the rest; Choice(true) also records
		/// the level in DifficultyData.
		/// </summary>
		private void OnLevelSelect(MultiQuestLevelSelect.Type type){
			foreach(var levelSelect in levelSelects){
				levelSelect.Choice(levelSelect.type == type);
			}
		}

		#region UIObject
		private void EntryLock(bool value){
			entryButton.SetTaboo(value);
			buttonImage.color = value ? Color.gray : Color.white;
		}
		#endregion
	}
}
