/*
 * One difficulty button whose type (Normal, Hard or Lunatic) is set in the inspector. Setup hides
 * the button when the quest has no difficulty of that type; otherwise it shows the level, the
 * element icons, and a win or perfect icon from the player's result. Choice raises the button and
 * fades its focus in when chosen, lowers and fades it out when not, and records a chosen level in
 * DifficultyData. MultiQuestDragView calls Setup on every button and then Choice on all of them,
 * and OnClick passes the type to the callback given in Setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Model;
using System.Linq;
using DG.Tweening;
using System;
using Nordatro;
using Sound = Nordatro.Sound;
using Global.UI;

namespace MultiQuestEngine {
	public class MultiQuestLevelSelect : MonoBehaviour {
		public enum Type {
			/// <summary>
			/// Values match the difficulty ints in quest data and in DifficultyData.
			/// </summary>
			Normal = 1,
			Hard = 2,
			Lunatic = 3,
		}

		public Type type;

		[SerializeField]
		private RectTransform rectTransform;
		[SerializeField]
		private Image         focus;
		[SerializeField]
		private Text          levelText;
		[SerializeField]
		private GameObject    winIcon;
		[SerializeField]
		private GameObject    perfectIcon;
		[SerializeField]
		private GameObject[]  elements;

		private UnityAction<Type> onClick;
		private int           questId;

		private bool          isChoice;

		private DG.Tweening.Sequence      tweenBase;

		public bool IsActive{ get{ return gameObject.activeSelf; } }
		public void SetActive(bool value){
			gameObject.SetActive(value);
		}

		public void Setup(UserQuest userQuest, UnityAction<Type> onAction){
			var questDifficulty = Array.Find(userQuest.quest.quest_difficulties, d => d.difficulty == (int)type);
			// Cleared first, so a hidden button's click does nothing.
			onClick = null;
			if(questDifficulty == null){
				SetActive(false);
				return;
			}
			questId = userQuest.quest_id;
			onClick = onAction;
			SetActive(true);

			// Snaps to the unchosen look without a tween, so the next Choice(true) differs from
			// isChoice and animates.
			isChoice = false;
			var anchor = rectTransform.anchoredPosition;
			anchor.y = 0;
			rectTransform.anchoredPosition = anchor;
			var color = focus.color;
			color.a = 0;
			focus.color = color;

			levelText.text = questDifficulty.level.ToString();
			for(var i = 0; i < elements.Length; i ++){
				// Each flag toggles one element icon; icon slots beyond the data are hidden.
				if(i < questDifficulty.elements.Length){
					elements[i].SetActive(questDifficulty.elements[i]);
				}else{
					elements[i].SetActive(false);
				}
			}

			var userQuestDifficulty = Array.Find(userQuest.user_quest_difficulties, d => d.difficulty == (int)type);
			winIcon.SetActive(false);
			perfectIcon.SetActive(false);
			// The result is matched by substring: containing both "win" and "perfect" shows the
			// perfect icon, containing only "win" shows the win icon.
			if(userQuestDifficulty != null && userQuestDifficulty.result.Contains("win")){
				if(userQuestDifficulty.result.Contains("perfect")){
					perfectIcon.SetActive(true);
				}else{
					winIcon.SetActive(true);
				}
			}
		}

		public void Choice(bool value){
			if(value){
				// Recorded even when already chosen, before the early return below.
				DifficultyData.Set(questId, (int)type);
			}
			if(isChoice == value){
				return;
			}
			isChoice = value;

			if(tweenBase != null){
				// Kill(false) stops the running tween without jumping to its end, so the new tween
				// starts from the current alpha and position.
				tweenBase.Kill(false);
			}
			var focusAlpha = value ? 1f: 0f;
			var anchorPosition = rectTransform.anchoredPosition;
			// Chosen buttons rise 12 units, reading x and y from anchoredPosition.
			anchorPosition.y = value ? 12f: 0f;
			tweenBase = DOTween.Sequence();
			tweenBase.Join(focus.DOFade(focusAlpha, 0.3f));
			tweenBase.Join(rectTransform.DOAnchorPos(anchorPosition, 0.3f, false));
			// Clears the field once finished, so the next Choice has no completed sequence to
			// kill.
			tweenBase.OnComplete(() => tweenBase = null);
			tweenBase.Play();
		}

		private void OnClick(){
			// Null when Setup found no matching difficulty, so clicks on a hidden button play no
			// sound.
			if(onClick != null){
				onClick(type);
				SoundController.PlaySE(Sound.SE.TapNext);
			}
		}
	}
}
