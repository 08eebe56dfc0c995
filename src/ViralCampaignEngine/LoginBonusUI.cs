/*
 * Runs the login bonus screen. PartsLoad loads one asset bundle, caches every named texture in
 * partsTextures and then hands them to the widgets; GetParts and PartsUnload read the same cache.
 * The animation stages are chained through LeanTween onComplete callbacks: OpenBonusLogo starts a
 * looping squat, EffectStart makes miniRidy take three spline jumps with a sparkle each and then
 * sends LoginBonusSuccess, and SuccessEnable slides the text and character in before showing the
 * balloon and finger. OnTapAttention cancels all tweens and snaps the current stage to its end
 * positions. Effect must be assigned before the jumps start, because KiraEffect instantiates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Menu;
using Nordatro;
using AssetLoad;
using DG.Tweening;
using Sound = Nordatro.Sound;

namespace ViralCampaignEngine
{
	public class LoginBonusUI : MonoBehaviour
	{
		private const string firstSprite = "serif_ridy_job_2";
		private const string secondSprite = "serif_ridy_job_3";

		[SerializeField]
		private UITexture bonusSprite;
		[SerializeField]
		private UITexture firstBarTex;
		[SerializeField]
		private UITexture secondBarTex;
		[SerializeField]
		private UITexture barChar;
		[SerializeField]
		private UITexture barBg;
		[SerializeField]
		private UITexture success;
		[SerializeField]
		private UITexture loginBonusLogo;
		[SerializeField]
		private UITexture miniRidy;
		[SerializeField]
		private UITexture ridy;
		[SerializeField]
		private UITexture textBaloon;
		[SerializeField]
		private UITexture letsWorking;
		[SerializeField]
		private GameObject balloonFinger;
		[SerializeField]
		private UITexture nextBonusTexture;
		[SerializeField]
		private UILabel bonusMessage;
		[SerializeField]
		private GameObject defaultText;
		[SerializeField]
		private GameObject nextBonus;
		[SerializeField]
		private GameObject npcObject;
		[SerializeField]
		private GameObject textBalloonObject;
		[SerializeField]
		private GameObject tapAttention;
		[SerializeField]
		private Popup rewardPopup;
		[SerializeField]
		private LoginBonusCountDown countDown;

		/// <summary>
		/// Set to true by OnTapAttention; only the IsTap setter sets it back.
		/// </summary>
		private bool isTap;
		/// <summary>
		/// Snap targets for a tap skip. SuccessFinish uses ridyEndPoint and successEndPoint, and
		/// EffectFinish() uses miniRidyEndPoint. The x of 180 equals SuccessEnable's 160 + 20 final
		/// drift.
		/// </summary>
		private Vector3 ridyEndPoint = new Vector3(180, -370f, 0f);
		private Vector3 successEndPoint = new Vector3(85, 35, 0f);
		private Vector3 miniRidyEndPoint = new Vector3(-220, 0, 0f);

		/// <summary>
		/// Easing curves that RidySquat applies to the width spread and to the height and position
		/// squat.
		/// </summary>
		[SerializeField]
		private AnimationCurve widthCurve;
		[SerializeField]
		private AnimationCurve squatCurve;
		[SerializeField]
		private GameObject nextBonusFinger;

		/// <summary>
		/// The full set of keys PartsLoad caches. GetParts throws for any other name, including a
		/// BonusSpriteName that isn't listed here.
		/// </summary>
		private List<string> partsList = new List<string>{
			"bg_job_bar",
			"chara_bar_ridy",
			"frame_serif_job_pattern",
			"item_ridy_job_1",
			"item_ridy_job_10",
			"item_ridy_job_11",
			"item_ridy_job_12",
			"item_ridy_job_13",
			"item_ridy_job_14",
			"item_ridy_job_15",
			"item_ridy_job_2",
			"item_ridy_job_3",
			"item_ridy_job_4",
			"item_ridy_job_5",
			"item_ridy_job_6",
			"item_ridy_job_7",
			"item_ridy_job_8",
			"item_ridy_job_9",
			"label_login_get",
			"label_login_next",
			"label_present_diamond",
			"label_present_emerald",
			"label_present_medal",
			"label_present_ruby",
			"label_ridy_title",
			"text_success",
			"text_working",
			"effect_bar_1",
			"effect_bar_2",
			"chara_bar2",
			"chara_ridy_on_mochi"
		};
		private Dictionary<string, Texture2D> partsTextures = new Dictionary<string, Texture2D>();

		public IEnumerator PartsLoad()
		{
			// The bundle is created on the first pass only, so it loads once for the whole list.
			// Its loader enumerator is stepped by hand, yielding a frame per step, so the caller's
			// coroutine waits until the bundle is ready.
			AssetLoad.LoginBonusParts asset = null;
			foreach(string partsName in partsList){
				if(asset == null){
					asset = new AssetLoad.LoginBonusParts();
					var load = asset.LoadBundle();
					while( load.MoveNext()){
						yield return null;
					}
				}
				// The indexer overwrites, so a repeated name or a second PartsLoad replaces the
				// entry instead of throwing.
				partsTextures[partsName] = asset.LoadTexture(partsName);
			}
			// Runs only after every texture is cached, because each GetParts lookup below would
			// throw on a missing key.
			this.SetupUI();
		}

		private void SetupUI()
		{
			this.success.mainTexture = GetParts("text_success");
			this.firstBarTex.mainTexture = GetParts("effect_bar_1");
			this.secondBarTex.mainTexture = GetParts("effect_bar_2");
			this.barChar.mainTexture = GetParts("chara_bar2");
			this.barBg.mainTexture = GetParts("bg_job_bar");
			this.loginBonusLogo.mainTexture = GetParts("label_login_get");
			this.miniRidy.mainTexture = GetParts("chara_bar_ridy");
			this.ridy.mainTexture = GetParts("chara_ridy_on_mochi");
			this.textBaloon.mainTexture = GetParts("frame_serif_job_pattern");
			this.letsWorking.mainTexture = GetParts("text_working");
			this.nextBonusTexture.mainTexture = GetParts("label_login_next");
		}

		public Texture2D GetParts(string key)
		{
			// The Dictionary indexer throws KeyNotFoundException for an unknown key rather than
			// returning null.
			return partsTextures[key];
		}

		public void PartsUnload()
		{
			// Only releases the textures; the entries stay in partsTextures.
			foreach(Texture2D texture in this.partsTextures.Values)
				AssetLoad.Unloader.Texture(texture);
		}

		[SerializeField]
		private GameObject receiver;

		private GameObject effect;
		public GameObject Effect
		{
			set{ effect = value; }
			get{ return effect; }
		}

		/// <summary>
		/// Holds the latest cleanup coroutine; each KiraEffect call overwrites it.
		/// </summary>
		protected IEnumerator elementEffect;
		/// <summary>
		/// Spawns a copy of the effect under this object, 100 units below miniRidy and scaled 3x,
		/// then plays a sound. After a zero-length wait it activates the copy, gives it a 2x2
		/// UIUnityRenderer at depth 100, and starts EffectFinish to destroy it when its animation
		/// ends.
		/// </summary>
		public IEnumerator KiraEffect()
		{
			float wait = 0f;
			var newObj = (GameObject)Instantiate(effect);
			newObj.transform.parent = this.transform;
			newObj.transform.localPosition = new Vector3(miniRidy.transform.localPosition.x, miniRidy.transform.localPosition.y - 100, 0f);
			newObj.transform.localScale = Vector3.one * 3f;

			SoundController.PlaySE(Sound.SE.FallinLove);
			yield return new WaitForSeconds(wait);
			newObj.SetActive(true);
			var renderer = newObj.AddComponent<UIUnityRenderer>();
			renderer.depth = 100;
			renderer.width = renderer.height = 2;
			this.elementEffect = this.EffectFinish(newObj.GetComponent<Animator>(), () => { });

			StartCoroutine(this.elementEffect);
		}

		/// <summary>
		/// Polls layer 0 once per frame. A normalizedTime of 1 or more means the current state has
		/// played through once, so the object is deactivated and destroyed and onComplete runs.
		/// </summary>
		protected IEnumerator EffectFinish(Animator animator, Action onComplete)
		{
			while (true)
			{
				// Yields before the first check, so the animator gets at least one frame of update
				// before it is read.
				yield return null;

				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (1f <= info.normalizedTime)
					break;
			}

			animator.gameObject.SetActive(false);
			Destroy(animator.gameObject);
			onComplete();
		}

		public LoginBonusCountDown CountDown
		{
			set{ countDown = value; }
			get{ return countDown; }
		}
		public Popup RewardPopup
		{
			set{ rewardPopup = value; }
			get{ return rewardPopup; }
		}
		public bool IsTap
		{
			set{ isTap = value; }
			get{ return isTap; }
		}
		public void Reset()
		{
			// Undoes SetupNextBonus by showing the default text and hiding the next-bonus panel.
			defaultText.SetActive(true);
			nextBonus.SetActive(false);
		}

		public void NPCEnable(bool value)
		{
			npcObject.SetActive(value);
		}

		public void ReceiverEnable(bool value)
		{
			receiver.SetActive(value);
		}

		/// <summary>
		/// Hides every animated element so the sequence starts from an empty screen.
		/// MakePixelPerfect restores miniRidy to its native size, and RidySquat then tweens from
		/// that width and height.
		/// </summary>
		public void Standby()
		{
			this.loginBonusLogo.gameObject.SetActive(false);
			this.miniRidy.MakePixelPerfect();
			this.ridy.gameObject.SetActive(false);
			this.miniRidy.gameObject.SetActive(false);
			this.BalloonEnable(false);
			this.NPCEnable(false);
			this.success.gameObject.SetActive(false);
			this.countDown.gameObject.SetActive(false);
			this.nextBonus.SetActive(false);
		}

		public void BalloonEnable(bool value)
		{
			textBalloonObject.SetActive(value);
		}

		public void TapAttentionEnable(bool value)
		{
			// Showing fades the text from 0 to 1 over 0.5 s; hiding drops alpha to 0 at once.
			float time = 0.5f;
			if(value)
			{
				letsWorking.alpha = 0f;
				LeanTween.value(gameObject, v => {
					letsWorking.alpha = v;
				}, 0f , 1f, time);
			}
			else
			{
				letsWorking.alpha = 0f;
			}
			tapAttention.SetActive(value);
		}

		public void OpenBonusLogo(bool value)
		{
			if(value)
			{
				RidySquat(true);
				Vector3 moveTo = Vector3.one;
				float time = 0.3f;
				// Scale (0,1,0) collapses the logo horizontally, so the 0.3 s tween to one opens
				// it sideways.
				this.loginBonusLogo.gameObject.transform.localScale = new Vector3(0, 1, 0);
				this.loginBonusLogo.gameObject.SetActive(true);
				LTDescr moveDesc = LeanTween.scale(this.loginBonusLogo.gameObject, moveTo, time);
				moveDesc.setEase(LeanTweenType.easeInQuad);
			}
			else
			{
				this.loginBonusLogo.gameObject.SetActive(false);
			}
		}

		public void EffectStart()
		{
			RidyJumpStart();
		}

		/// <summary>
		/// Three 0.4 s spline jumps chained through onComplete, the second and third after a 0.2 s
		/// delay, each starting a sparkle. Each jump reads miniRidy's current position and starts
		/// from it with y set to 0; the third keeps pos2 as its second point. Control points step
		/// left in 80-unit strides, from x 185 down to -295.
		/// </summary>
		void RidyJumpStart()
		{
			var miniRidy = this.miniRidy;
			float height = 25f;
			miniRidy.gameObject.transform.localPosition = new Vector3(230, 0, 0);
			miniRidy.gameObject.SetActive(true);
			StartCoroutine(KiraEffect());
			/* 1st jump */
			var points = new Vector3[] { miniRidy.gameObject.transform.localPosition, miniRidy.gameObject.transform.localPosition, new Vector3(185, height, 0), new Vector3(105, height, 0), new Vector3(25, 0, 0) };
			LTDescr moveDesc = LeanTween.moveSplineLocal(miniRidy.gameObject, points, 0.4f);
			moveDesc.onComplete = () => {
				StartCoroutine(KiraEffect());
				var pos = miniRidy.gameObject.transform.localPosition;
				/* 2nd jump */
				var points2 = new Vector3[]{new Vector3(pos.x, 0), new Vector3(pos.x, 0), new Vector3(25, height - 5, 0), new Vector3(-55, height, 0), new Vector3(-135, 0)};
				LTDescr moveDesc2 = LeanTween.moveSplineLocal(miniRidy.gameObject, points2, 0.4f);
				moveDesc2.delay = 0.2f;
				moveDesc2.onComplete = () => {
					StartCoroutine(KiraEffect());
					var pos2 = miniRidy.gameObject.transform.localPosition;
					/* 3rd jump */
					var points3 = new Vector3[]{new Vector3(pos2.x, 0), pos2, new Vector3(-135, height - 5, 0), new Vector3(-215, height, 0), new Vector3(-295, 0f)};
					LTDescr moveDesc3 = LeanTween.moveSplineLocal(miniRidy.gameObject, points3, 0.4f);
					moveDesc3.delay = 0.2f;
					moveDesc3.onComplete = () => {
						// Fires only if the third jump completes.
						ViralCampaignSceneManager.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.LoginBonusSuccess);
					};
				};
			};
		}

		/// <summary>
		/// Does nothing when value is false. It starts three 0.75 s tweens shaped by the curves:
		/// height from h to h-20, y down by heightFall / 2 = 10 (integer division), and width from
		/// w to w+20.
		/// </summary>
		void RidySquat(bool value)
		{
			var miniRidy = this.miniRidy;
			int heightFall = 20;
			int widthSpread = 20;
			float time = 0.75f;
			if(value)
			{
				miniRidy.gameObject.transform.localPosition = new Vector3(230, 0, 0);
				miniRidy.gameObject.SetActive(true);
				var squatUp = LeanTween.value(gameObject, v => {
					// Widget sizes are ints, so each tweened value is truncated.
					miniRidy.height = (int)v;
				}, (float)miniRidy.height , (float)(miniRidy.height - heightFall) , time);
				// Loop count 0 together with clamp looping makes the squat restart from its start
				// values instead of stopping; OnTapAttention's cancelAll stops it.
				squatUp.setEase(squatCurve).setLoopCount(0).setLoopClamp();
				var squatDown = LeanTween.moveLocalY(miniRidy.gameObject, miniRidy.gameObject.transform.localPosition.y - heightFall / 2, time);
				squatDown.setEase(squatCurve).setLoopCount(0).setLoopClamp();

				var spreadUp = LeanTween.value(miniRidy.gameObject, v => {
					miniRidy.width = (int)v;
				}, (float)miniRidy.width , (float)(miniRidy.width + widthSpread) , time);
				spreadUp.setEase(widthCurve).setLoopCount(0).setLoopClamp();
			}
		}

		public void SuccessEnable(bool value)
		{
			if(value)
			{
				// Text slides from x 520 to 85 in 0.3 s, then drifts to 65 over 0.5 s. Ridy then
				// slides from -500 to 160 in 0.3 s and drifts to 180 over 0.5 s, and only then do
				// the balloon and finger appear. False hides only the text.
				this.success.gameObject.transform.localPosition = new Vector3(520, 35, 0);
				this.ridy.gameObject.transform.localPosition = new Vector3(-500, -370, 0);
				this.success.gameObject.SetActive(true);
				this.ridy.gameObject.SetActive(true);

				float moveTo = successEndPoint.x;
				float time = 0.3f;
				float ridyMoveTo = 160;
				float ridyTime = 0.3f;
				var success = LeanTween.moveLocalX(this.success.gameObject, moveTo, time);
				SoundController.PlaySE(Sound.SE.LevelUp);
				success.onComplete = () => {
					LeanTween.moveLocalX(this.success.gameObject, moveTo - 20, time + 0.2f);
					var ridy = LeanTween.moveLocalX(this.ridy.gameObject, ridyMoveTo, ridyTime);
					ridy.onComplete = () => {
						var ridy2 = LeanTween.moveLocalX(this.ridy.gameObject, ridyMoveTo + 20, ridyTime + 0.2f);
						ridy2.onComplete = () => {
							BalloonEnable(true);
							BalloonFingerEnable(true);
						};
					};
				};
			}
			else
			{
				this.success.gameObject.SetActive(false);
			}
		}

		public void BalloonFingerEnable(bool value)
		{
			balloonFinger.SetActive(value);
			if(value)
			{
				var toPos = new Vector3(165, -95, 0);
				var time = 0.25f;
				// Each enable builds a new sequence. After a 0.25 s interval the finger eases to y
				// -100 (-95 - 5) and yoyos back, with -1 meaning endless loops.
				var balloonSequence = DG.Tweening.DOTween.Sequence();
				balloonSequence.Append(balloonFinger.transform.DOLocalMoveY(toPos.y -5, time).SetEase(DG.Tweening.Ease.InOutQuad));
				balloonSequence.SetLoops(-1, DG.Tweening.LoopType.Yoyo);
				balloonSequence.PrependInterval(0.25f);
				balloonSequence.Play();
			}
		}

		public void SetupNextBonus(string timeZone, BonusType bonusItemType)
		{
			// Only "daytime" and "night" set the message; any other value leaves the previous
			// text.
			switch(timeZone)
			{
				case "daytime":
				{
					this.bonusMessage.text = "次はこれが\nもらえるってー!!\n4じくらいに\nまたきてねー♪";
					break;
				}
				case "night":
				{
					this.bonusMessage.text = "次はこれが\nもらえるってー!!\n16じくらいに\nまたきてねー♪";
					break;
				}
			}
			// The sprite name must be in partsList, or GetParts throws.
			this.bonusSprite.mainTexture = this.GetParts(bonusItemType.BonusSpriteName);
			this.defaultText.SetActive(false);
			// The panel starts at y -50 and slides to -255 in 0.3 s.
			this.nextBonus.transform.localPosition = new Vector3(65, -50, 0);
			this.nextBonus.SetActive(true);
			float moveTo = -255f;
			float time = 0.3f;
			LeanTween.moveLocalY(this.nextBonus, moveTo, time);
		}

		public void OnTapAttention()
		{
			this.isTap = true;
			// IsEffectStart is checked first, so it wins when both flags are set.
			// LeanTween.cancelAll stops every LeanTween tween, including the squat loops and the
			// fade, before the stage is snapped to its end positions.
			ViralCampaignSceneManager.TryAction((ViralCampaignSceneManager manager) => {
				if(manager.IsEffectStart)
				{
					LeanTween.cancelAll();
					this.EffectFinish();
				} else if(manager.IsSuccess)
				{
					LeanTween.cancelAll();
					this.SuccessFinish();
				}
			});
		}

		/// <summary>
		/// A different overload from the Animator coroutine above; it only snaps miniRidy to its
		/// end point.
		/// </summary>
		private void EffectFinish() {
			this.miniRidy.gameObject.transform.localPosition = this.miniRidyEndPoint;
		}

		private void SuccessFinish()
		{
			this.ridy.gameObject.transform.localPosition = this.ridyEndPoint;
			this.success.gameObject.transform.localPosition = this.successEndPoint;
		}

		public void RewardEnable()
		{
			// Activated before Setup so the popup fills its bonus rows.
			this.rewardPopup.gameObject.SetActive(true);
			this.rewardPopup.Setup();
		}

		public void RewardEnd()
		{
			this.BalloonEnable(false);
			this.NPCEnable(false);
			// Hides the character and balloon and shows the countdown.
			this.countDown.gameObject.SetActive(true);
		}

		public void ShowNextBonus()
		{
			ViralCampaignMaker.Instance.ShowNextBonus();
		}
	}
}
