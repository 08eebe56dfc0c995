/*
 * Ballot top panel. Setup fills the icons, ticket counts, schedule, buttons and character from the
 * stored voting record. Update does two jobs each frame: it deactivates the panel once the Hide
 * animation has played past its end, which the list and ranking loaders wait on, and it drives the
 * banner through request, poll and fade-in. Setup shows an available banner at once; otherwise it
 * disables the banner so Update starts loading it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Model;
using Global.UI;

namespace Poll.UI
{
	public class Ballot : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private RawImage banner;
		[SerializeField]
		private RawImage character;
		[SerializeField]
		private GameObject loading;
		[SerializeField]
		private Image schedule;
		[SerializeField]
		private Image ruleImage;
		[SerializeField]
		private Image iconItem1;
		[SerializeField]
		private Image iconItem2;
		[SerializeField]
		private Text quantityItem1;
		[SerializeField]
		private Text quantityItem2;
		[SerializeField]
		private ButtonEvent listButton;
		[SerializeField]
		private ButtonEvent rankingButton;
		[SerializeField]
		private UnityEngine.Material grayscale;

		// 内部で使用する機能
		private AnimatorStateInfo info;
		private Tween imageTween;
		private string imageUrl;


		// Properties
		public bool IsActive { get { return gameObject.activeSelf; } }


		private void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			// Past normalized time 1 the hide clip has finished, so the banner is released and the
			// panel deactivated, which also stops Update.
			if (info.IsName("Hide") && 1f < info.normalizedTime) {
				if (!string.IsNullOrEmpty(imageUrl)) {
					PollManager.Asset.ReleaseBanner(imageUrl);
				}
				SetActive(false);
			}
			// banner更新
			if (!banner.enabled && !string.IsNullOrEmpty(imageUrl)) {
				if (loading.activeSelf) {
					banner.texture = PollManager.Asset.GetBannerImage(imageUrl);
					if (banner.texture != null) {
						banner.enabled = true;
						banner.SetNativeSize();
						loading.SetActive(false);
						// The banner starts fully transparent and fades to opaque over 0.3
						// seconds.
						banner.color = new Color(1f, 1f, 1f, 0f);
						imageTween = banner.DOFade(1f, 0.3f);
						imageTween.OnComplete(() => {
							imageTween = null;
						});
					}
				}
				else {
					loading.SetActive(true);
					PollManager.Asset.LoadBanner(imageUrl);
				}
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Hide()
		{
			if (animator.isActiveAndEnabled) {
				animator.SetBool("isHide", true);
			}
		}

		public void Setup()
		{
			Voting voting = PollManager.Data.Voting;

			imageUrl = voting.image_url;
			iconItem1.sprite = AssetLoad.ItemIcon.GetIcon(voting.ticket1_quantity.item_id);
			iconItem1.SetNativeSize();
			iconItem2.sprite = AssetLoad.ItemIcon.GetIcon(voting.ticket2_quantity.item_id);
			iconItem2.SetNativeSize();
			quantityItem1.text = ":" + voting.ticket1_quantity.quantity;
			quantityItem2.text = ":" + voting.ticket2_quantity.quantity;
			schedule.sprite = PollManager.Asset.GetPollParts("character_rank_first_schedule");
			schedule.SetNativeSize();
			// A closed vote or ranking blocks its button and swaps in the grayscale material.
			listButton.SetTaboo(!voting.enable_voting);
			listButton.SetImage(PollManager.Asset.GetPollParts("btn_character_rank_vote"), true);
			listButton.SetMaterial(voting.enable_voting ? null : grayscale);
			rankingButton.SetTaboo(!voting.enable_ranking_button);
			rankingButton.SetImage(PollManager.Asset.GetPollParts(voting.ranking_button_name), true);
			rankingButton.SetMaterial(voting.enable_ranking_button ? null : grayscale);
			ruleImage.sprite = PollManager.Asset.GetPollParts("btn_character_rank_rule");
			ruleImage.SetNativeSize();
			character.texture = PollManager.Asset.GetCharaCran();
			character.SetNativeSize();

			// A fade still running from an earlier banner is stopped so it cannot change the color
			// set below.
			if (imageTween != null && imageTween.IsPlaying()) {
				imageTween.Kill();
				imageTween = null;
			}
			loading.SetActive(false);
			banner.texture = PollManager.Asset.GetBannerImage(imageUrl);
			if (banner.texture != null) {
				banner.enabled = true;
				banner.color = Color.white;
				banner.SetNativeSize();
			}
			else {
				banner.enabled = false;
			}
		}

		public void OnGirlList()
		{
			PollManager.State.SendEvent(Task.EventKey.GirlList);
		}

		public void OnPopular()
		{
			PollManager.State.SendEvent(Task.EventKey.Ranking);
		}

		public void OpenRule()
		{
			Voting voting = PollManager.Data.Voting;
			ApiCall.GenerateTopicUrl(voting.rule_topic_code, (res) => {
				Application.OpenURL(res.url);
			});
		}
	}
}
