/*
 * Shows a yes/no dialog and reports the choice once its close animation has played out. Show fills
 * the title and message and stores the callback, while the Show helpers only format the message
 * text. The Yes and No buttons record the answer and set the animator's IsClose flag. Update then
 * watches layer 0, and when the Hide state reaches its end it hides the object and calls the
 * callback with the stored answer.
 */
namespace Note.UI
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class Confirm : MonoBehaviour
	{
		[SerializeField]
		private Animator animator = null;

		[SerializeField]
		private Text uiTitle = null;

		[SerializeField]
		private Text uiMessage = null;

		/// <summary>
		/// 「はい」を押したか
		/// </summary>
		private bool yes;

		private Action<bool> onSelect;

		private AnimatorStateInfo info;

		private void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);

			// A normalizedTime of 1 or more means the Hide clip has played through once.
			if(info.IsName("Hide") && 1.0f <= info.normalizedTime)
			{
				this.SetActive(false);

				if(onSelect != null)
				{
					// The field is cleared before the call, so a callback that opens another
					// dialog through Show keeps its new callback instead of losing it.
					var onSelect = this.onSelect;
					this.onSelect = null;
					onSelect(yes);
				}
			}
		}

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void ShowEquip(Model.UserDeck deck, Model.UserDeckPattern pattern, Action<bool> onSelect)
		{
			string caption = "装備メモ{0}の内容を\n装備リスト{1}に装備しますか？";
			caption = string.Format(caption, pattern.sequence, deck.sequence);
			Show("装備メモを装備", caption, onSelect);
		}
		
		public void ShowWrite(Model.UserDeckPattern pattern, Model.UserDeck deck, Action<bool> onSelect)
		{
			string caption = "装備リスト{0}の編成を\n装備メモ{1}に書き込みますか？";
			caption = string.Format(caption, deck.sequence, pattern.sequence);
			Show("装備メモに書き込む", caption, onSelect);
		}

		public void ShowClear(Model.UserDeckPattern pattern, Action<bool> onSelect)
		{
			string caption = "「{0}」\nメモ内容を消去し白紙に戻しますか？";
			caption = string.Format(caption, pattern.name);
			Show("メモ消去", caption, onSelect);
		}

		public void ShowAddition(int cost, int number, Action<bool> onSelect)
		{
			string caption = "【ダイヤ×{0}】で{1}つ目の装備メモを追加しますか？";
			caption = string.Format(caption, cost, number);
			Show("装備メモ追加", caption, onSelect);
		}

		public void ShowDiamondShort(Action<bool> onSelect)
		{
			Show("装備メモ追加", "ダイヤが不足しています。\nダイヤを購入しますか？", onSelect);
		}
		
		public void Show(string title, string message, Action<bool> onSelect)
		{
			SetActive(true);

			this.onSelect = onSelect;
			uiTitle.text = title;
			uiMessage.text = message;
		}
		
		public void NoBtn()
		{
			yes = false;
			animator.SetBool("IsClose", true);
		}
		
		public void YesBtn()
		{
			yes = true;
			animator.SetBool("IsClose", true);
		}
	}
}
