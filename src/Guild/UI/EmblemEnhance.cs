/*
 * Dialog for choosing how much platinum to invest in one guild emblem. Show finds the emblem in
 * the player's guild, caps the amount at the user's current platinum and resets it to 0. Button
 * presses add to the amount, and Refresh updates the text and button states. Confirming the prompt
 * stores the amount in guild state and starts the hide animation, after which Update deactivates
 * the object.
 */
using UnityEngine;
using UnityEngine.UI;
using Global.UI;

namespace Guild.UI
{
	public class EmblemEnhance : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Image typeIcon;
		[SerializeField]
		private Text typeName;
		[SerializeField]
		private Text amountText;
		[SerializeField]
		private Text quantityText;
		[SerializeField]
		private PlatinumButton[] buttons;
		[SerializeField]
		private ButtonEvent submit;
		[SerializeField]
		private Material grayscale;

		private AnimatorStateInfo info;
		private int maximum;
		private int quantity;

		public bool IsActive { get { return gameObject.activeSelf; } }

		private void Update ()
		{
			if (animator.isActiveAndEnabled && animator.GetBool ("IsHide")) {
				info = animator.GetCurrentAnimatorStateInfo (0);
				// Deactivates only after the Hide state has played to its end.
				if (info.IsName ("Hide") && 1f <= info.normalizedTime) {
					SetActive (false);
				}
			}
		}

		public void SetActive (bool value)
		{
			gameObject.SetActive (value);
		}

		public void Show (int emblemId)
		{
			var guild = GuildManager.Data.MyGuild.guild_detail;
			var gEmblem = guild.guild_emblems.FindData ((Model.GuildEmblem ge) => {
				return ge.emblem_id == emblemId;
			});
			if (gEmblem == null)
				return;

			SetActive (true);
			maximum = Menu.UserManager.Platinum;
			quantity = 0;
			typeName.text = gEmblem.emblem.name;
			amountText.text = maximum.ToString ("N0");
			typeIcon.sprite = GuildManager.Asset.EmblemIcon (gEmblem.emblem_id);
			typeIcon.SetNativeSize ();
			Refresh ();
		}

		private void Refresh ()
		{
			quantityText.text = quantity.ToString ("N0");
			submit.SetTaboo (quantity == 0);
			submit.SetMaterial (quantity != 0 ? null : grayscale);

			var val = maximum - quantity;
			foreach (var b in buttons) {
				// A button with a positive value stays enabled while that value fits in the
				// remaining platinum. A button with a non-positive value means all and stays
				// enabled while anything remains. Example: maximum 1000 and quantity 900 leave
				// 100, so a 100 button stays on and a 500 button turns off.
				if (0 < b.value) {
					b.SetEnable (b.value <= val);
				} else {
					b.SetEnable (0 < val);
				}
			}
		}

		public void OnPlatinum (PlatinumButton btn)
		{
			if (0 < btn.value) {
				// Adding is capped at maximum: 900 plus 500 with a maximum of 1000 gives 1000.
				quantity = Mathf.Min (btn.value + quantity, maximum);
			} else {
				quantity = maximum;
			}
			Refresh ();
		}

		public void OnSubmit ()
		{
			string message = quantity + "を投資しますか？";
			Nordatro.SceneFront.TryShowSelect (message, string.Empty, SelectAction);
		}

		private void SelectAction (bool flag)
		{
			if (flag) {
				GuildManager.State.Platinum = quantity;
				OnClose ();
			}
		}

		public void OnReset ()
		{
			quantity = 0;
			Refresh ();
		}

		public void OnClose ()
		{
			if (animator.GetBool ("IsHide") == false) {
				animator.SetBool ("IsHide", true);
			}
		}
	}
}
