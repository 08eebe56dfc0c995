/*
 * Switches the home screen between its top panel, quest menu, quest select and multi quest panels
 * by setting each panel animator's StateNum integer and the IsShow bools. Each Move method picks
 * an enter direction from where the user came from, hides the other quest panels, records the
 * entering panel's animator and activates receiver. Update then watches that animator and
 * deactivates receiver once its Show animation has played through. BackScene maps the current home
 * state to the event for the screen before it.
 */
using UnityEngine;

namespace HomeEngine.UI
{
	public class HomeCanvas : MonoBehaviour
	{
		/// <summary>
		/// These values are written to the animators' StateNum parameter as ints: Wait 0, ShowL 1,
		/// ShowR 2, HideL 3, HideR 4.
		/// </summary>
		public enum StateNum
		{
			Wait,
			ShowL,
			ShowR,
			HideL,
			HideR,
		}

		[SerializeField]
		TopicPath topicPath		= null;
		[SerializeField]
		Home	home			= null;
		[SerializeField]
		QuestMenu	questMenu	= null;
		[SerializeField]
		QuestSelect	questSelect	= null;
		[SerializeField]
		MultiQuest	multiQuest	= null;
		[SerializeField]
		GameObject	receiver	= null;
		[SerializeField]
		Animator	uiAnimator	= null;

		Animator	currentAnimator = null;

		public Home Top{get{return home;}}
		public TopicPath TopicPath{get{return topicPath;}}
		public QuestMenu QuestMenu{get{return questMenu;}}
		public QuestSelect QuestSelect{get{return questSelect;}}
		public MultiQuest MultiQuest{get{return multiQuest;}}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);

			home.gameObject.SetActive(value);
			questMenu.gameObject.SetActive(value);
			questSelect.gameObject.SetActive(value);
			multiQuest.gameObject.SetActive(value);
			uiAnimator.gameObject.SetActive(value);
		}

		void Update()
		{
			if(currentAnimator != null && receiver.activeSelf)
			{
				var state = currentAnimator.GetCurrentAnimatorStateInfo(0);

				// A normalizedTime above 1 means the Show state has completed at least one full
				// play; for example, 1.02 is reached just after a one-second clip ends.
				if(state.IsTag("Show") && 1.0f < state.normalizedTime)
				{
					currentAnimator = null;
					receiver.SetActive(false);
				}
			}
		}

		public void MoveHome()
		{
			HideAnimation(questMenu.Animator, StateNum.HideR);
			HideAnimation(questSelect.Animator, StateNum.HideR);
			HideAnimation(multiQuest.Animator, StateNum.HideR);

			home.Animator.SetBool("IsShow", true);
			uiAnimator.SetBool("IsShow", false);
			currentAnimator = home.Animator;
			receiver.SetActive(true);
		}

		public void MoveQuestSelect()
		{
			// If home is still flagged IsShow, the menu enters with ShowR; otherwise it enters
			// with ShowL.
			if (home.Animator.GetBool("IsShow"))
			{
				ShowAnimation(questMenu.Animator, StateNum.ShowR);
			}
			else
			{
				ShowAnimation(questMenu.Animator, StateNum.ShowL);
			}

			HideAnimation(questSelect.Animator, StateNum.HideR);
			HideAnimation(multiQuest.Animator, StateNum.HideR);

			home.Animator.SetBool("IsShow", false);
			uiAnimator.SetBool("IsShow", true);
			currentAnimator = questMenu.Animator;
			receiver.SetActive(true);
		}

		public void MoveSingleQuest()
		{
			// When returning from multi recruit, the panel enters from the left and the others
			// hide to the right. Otherwise a redirect also enters from the left, any other arrival
			// enters from the right, and the others leave to the left.
			if (HomeScene.State.IsPreviousMultiRecruit)
			{
				ShowAnimation(questSelect.Animator, StateNum.ShowL);
				HideAnimation(questMenu.Animator, StateNum.HideR);
				HideAnimation(multiQuest.Animator, StateNum.HideR);
			}
			else
			{
				if (HomeScene.State.IsPreviousRedirect)
				{
					ShowAnimation(questSelect.Animator, StateNum.ShowL);
				}
				else
				{
					ShowAnimation(questSelect.Animator, StateNum.ShowR);
				}

				HideAnimation(questMenu.Animator, StateNum.HideL);
				HideAnimation(multiQuest.Animator, StateNum.HideL);
			}

			// In every Move method, home's IsShow and uiAnimator's IsShow are set opposite to each
			// other.
			home.Animator.SetBool("IsShow", false);
			uiAnimator.SetBool("IsShow", true);
			currentAnimator = questSelect.Animator;
			receiver.SetActive(true);
		}

		public void MoveMultiQuest()
		{
			if (HomeScene.State.IsPreviousRedirect)
			{
				ShowAnimation(multiQuest.Animator, StateNum.ShowL);
			}
			else
			{
				ShowAnimation(multiQuest.Animator, StateNum.ShowR);
			}

			HideAnimation(questMenu.Animator, StateNum.HideL);
			HideAnimation(questSelect.Animator, StateNum.HideL);

			home.Animator.SetBool("IsShow", false);
			uiAnimator.SetBool("IsShow", true);
			currentAnimator = multiQuest.Animator;
			receiver.SetActive(true);
		}

		void ShowAnimation(Animator anim , StateNum num)
		{
			// A panel already in a Show-tagged state is left alone so it does not replay.
			// HideAnimation below mirrors this and changes only panels that are showing.
			if(!anim.GetCurrentAnimatorStateInfo(0).IsTag("Show"))
			{
				anim.SetInteger("StateNum", (int)num);
			}
		}

		void HideAnimation(Animator anim , StateNum num)
		{
			if(anim.GetCurrentAnimatorStateInfo(0).IsTag("Show"))
			{
				anim.SetInteger("StateNum", (int)num);
			}
		}

		public void BackScene()
		{
			var state = HomeScene.State;

			// States not matched by any branch send nothing.
			if (state.IsHomeTop)
			{
				Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
			}
			else if (state.IsQuestMenu)
			{
				state.SendEvent(Task.HomeSendKey.HomeTop);
			}
			else if (state.IsQuestSelect || state.IsMultiEntry)
			{
				state.SendEvent(Task.HomeSendKey.QuestMenu);
			}
			else if (state.IsMultiRecruit)
			{
				state.SendEvent(Task.HomeSendKey.QuestSelect);
			}
		}
	}
}
