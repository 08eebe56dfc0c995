/*
 * Candidate detail panel for the weapon id on the blackboard. Setup fills the portrait, the name,
 * kana and cv texts, the rarity, type and element icons, the ticket holdings and the vote button.
 * The panel also plays and stops a random voice and opens the status or vote confirmation views,
 * stopping any voice first. Hidden lets ActionCandidate wait for the hide animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using WeaponStatus;

namespace Poll.UI
{
	public class Candidate : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private RawImage girlImage;
		[SerializeField]
		private Text girlName;
		[SerializeField]
		private Text girlKana;
		[SerializeField]
		private Text girlCV;
		[SerializeField]
		private Image girlRarity;
		[SerializeField]
		private Image girlType;
		[SerializeField]
		private Image girlElement;
		[SerializeField]
		private Image iconItem1;
		[SerializeField]
		private Image iconItem2;
		[SerializeField]
		private Text quantityItem1;
		[SerializeField]
		private Text quantityItem2;
		[SerializeField]
		private Global.UI.ButtonEvent voteButton;
		[SerializeField]
		private Material grayscale;

		// 内部で使用する機能
		private ISoundPlayer voiceSound;
		/// <summary>
		/// Voice numbers that PlayVoice chooses from.
		/// </summary>
		private int[] voices = new int [] { 1, 2, 3, 4 };


		// Properties
		public bool Hidden {
			// An inactive animator counts as hidden, so waiting ends at once; otherwise the Hide
			// state must reach normalized time 1.
			get {
				if (animator.isActiveAndEnabled) {
					var info = animator.GetCurrentAnimatorStateInfo(0);
					return info.IsName("Hide") && 1f <= info.normalizedTime;
				}
				return true;
			}
		}


		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void PlayHide()
		{
			if (animator.isActiveAndEnabled) {
				// Jumps straight to the Hide state. Nothing happens when the animator is inactive,
				// and Hidden then reports true.
				animator.Play("Hide");
			}
		}

		public void Setup()
		{
			int weaponId = PollManager.State.WeaponId;
			var weapon = PollManager.Data.GetWeapon(weaponId);
			var voting = PollManager.Data.Voting;
			girlImage.texture = PollManager.Asset.GetWaistShot();
			girlImage.SetNativeSize();
			girlName.text = weapon.name;
			girlKana.text = weapon.kana;
			girlCV.text = weapon.cv;
			girlRarity.sprite = Nordatro.UI.IconAtlas.RarityDetailIcon(weapon.rarity_code);
			girlRarity.SetNativeSize();
			girlType.sprite = Nordatro.UI.IconAtlas.WeaponTypeLargeIcon(weapon.weapon_type_id);
			girlType.SetNativeSize();
			girlElement.sprite = Nordatro.UI.IconAtlas.ElementIcon(weapon.element_id);
			girlElement.SetNativeSize();
			iconItem1.sprite = AssetLoad.ItemIcon.GetIcon(voting.ticket1_quantity.item_id);
			iconItem1.SetNativeSize();
			iconItem2.sprite = AssetLoad.ItemIcon.GetIcon(voting.ticket2_quantity.item_id);
			iconItem2.SetNativeSize();
			quantityItem1.text = ":" + voting.ticket1_quantity.quantity;
			quantityItem2.text = ":" + voting.ticket2_quantity.quantity;
			// When voting is closed the vote button is blocked and grayed.
			voteButton.SetTaboo(!voting.enable_voting);
			voteButton.SetImage(PollManager.Asset.GetPollParts("btn_character_rank_vote"), true);
			voteButton.SetMaterial(voting.enable_voting ? null : grayscale);
		}

		public void StopVoice()
		{
			// Only a playing voice is stopped and its reference dropped.
			if (voiceSound != null && voiceSound.IsPlaying) {
				voiceSound.Stop(1f);
				voiceSound = null;
			}
		}

		public void PlayVoice()
		{
			int weaponId = PollManager.State.WeaponId;
			// Random.Range with ints excludes the upper bound, so the index runs from 0 to 3 and
			// the voice from 1 to 4.
			int voice = voices[Random.Range(0, voices.Length)];
			voiceSound = Nordatro.WeaponVoice.Play(weaponId, voice, true);
		}

		public void OpenDetail()
		{
			StopVoice();
			int weaponId = PollManager.State.WeaponId;
			var weapon = PollManager.Data.GetWeapon(weaponId);
			StatusManager.Show(weapon);
		}

		public void OpenVote()
		{
			StopVoice();
			int weaponId = PollManager.State.WeaponId;
			PollManager.Front.VoteConfirm.Show(weaponId);
		}
	}
}
