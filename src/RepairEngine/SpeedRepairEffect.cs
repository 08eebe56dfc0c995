/*
 * Plays the speed-repair animation with NGUI widgets and LeanTween. InitSetup must finish first,
 * since it loads the two weapon textures, the cran and ridy textures, and the receiver's tap
 * effect. FirstAnimation then starts a chain in which each tween's onComplete begins the next
 * step: cran and ridy drop and reshape, the screen darkens, makenGirl slides in, and the gauge
 * appears while the receiver takes taps. Update then polls WhiteFlash until the receiver's gauge
 * is full, the repaired makenGirl is shown, and Finish releases the textures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using Nordatro;
using Menu;
using AssetLoad;

namespace RepairEngine
{
	/// <summary>
	/// 高速修復アニメーション
	/// </summary>
	public class SpeedRepairEffect : UIEffect {
	[SerializeField] GameObject effectReceiver;
		[SerializeField] private UITexture cran = null;
		[SerializeField] private UITexture ridy = null;
		[SerializeField] private UITexture blackScreen = null;
		[SerializeField] private UITexture makenGirl = null;
		[SerializeField] private UIWidget hp = null;
		[SerializeField] private UISprite gauge = null;
		[SerializeField] private SpeedRepairReceiver receiver = null;

		[SerializeField] private Vector3 ridyDefaultPosition = Vector3.zero;
		[SerializeField] private Vector3 ridyDivePoint = Vector3.zero;
		[SerializeField] private Vector3 cranDefaultPosition = Vector3.zero;
		[SerializeField] private Vector3 cranDivePoint = Vector3.zero;
		[SerializeField] private Vector3 makenGirlDefaultPosition = Vector3.zero;

		/// <summary>
		/// Index 0 holds "stand_ll" and index 1 holds "damage_ll", in load order. FirstAnimation
		/// and ShowRepairedMakenGirl read them by index.
		/// </summary>
		List<Texture2D> textureList = new List<Texture2D>();
		/// <summary>
		/// An enumerator that Update steps one frame at a time; null means there is nothing to
		/// poll.
		/// </summary>
		private IEnumerator loadWhiteFlash = null;

		private int shrinkSizeH = 40;
		private int shrinkSizeW = 20;
		private float defaultScale = 1.25f;

		// 主人公が出てくるアニメーションの終わりのα値
		private float makenGirlStartAlpha = 0.1f;

	public void DebugStart ()
	{
		EffectStart(Dummy());
	}
	/// <summary>
	/// Finishes after a single yield and is only used by DebugStart.
	/// </summary>
	IEnumerator Dummy ()
	{
		yield return null;
	}

	public void OnFullSkipButton()
	{
		// Every value tween is attached to this object, so this call stops all of them, and the
		// next call stops makenGirl's move and scale tweens.
		LeanTween.cancel(gameObject);
		LeanTween.cancel(makenGirl.gameObject);
		// Finish releases the textures before the Setup calls below reset positions, sizes and
		// visibility. The enumerator is then dropped, so Update no longer waits on the gauge.
		Finish();

		// 座標のサイズの初期化
		SetupScreen();
		SetupRidy();
		SetupCran();
		SetupGirl();
		SetupHp();
		SetupReceiver();

		// 中断
		loadWhiteFlash = null;
	}

	/// <summary>
	/// Resets every widget to its start state, then sets RepairEffectController's setupDoneFlag.
	/// </summary>
	public void Setup ()
	{
		SetupScreen();
		SetupRidy();
		SetupCran();
		SetupGirl();
		SetupHp();
		SetupReceiver();

		(SingletonMonoBehaviour<RepairEffectController>.Instance).setupDoneFlag = true;
	}

	// 背景画像
	private void SetupScreen()
	{
		blackScreen.alpha = 0f;
		blackScreen.color = new Color(0f, 0f, 0f, 0f);
		blackScreen.depth = 1;
	}
	// リディーの座標のリセット
	private void SetupRidy()
	{
		ridy.gameObject.SetActive(false);
		ridy.gameObject.transform.localPosition = ridyDefaultPosition;
		ridy.gameObject.transform.localScale = new Vector3(-defaultScale, defaultScale, defaultScale);
		// Each call takes another 40 off the height and adds 20 to the width, while
		// DiveCranAndRidy adds 40 back and takes off only 10. For example, 300×200 becomes 260×220
		// here and 300×210 after the dive.
		ridy.height -= shrinkSizeH;
		ridy.width += shrinkSizeW;
	}
	// クランの座標のリセット
	private void SetupCran()
	{
		cran.gameObject.SetActive(false);
		cran.gameObject.transform.localPosition = cranDefaultPosition;
		cran.gameObject.transform.localScale = new Vector3(-defaultScale, defaultScale, defaultScale);
		cran.height -= shrinkSizeH;
		cran.width += shrinkSizeW;
	}
	// 主人公の初期化
	private void SetupGirl()
	{
		makenGirl.alpha = 0.5f;
		makenGirl.color = new Color(0.5f, 0.5f, 0.5f);
		makenGirl.enabled = false;
		makenGirl.transform.localPosition = makenGirlDefaultPosition;
		makenGirl.transform.localScale = new Vector3(defaultScale, defaultScale, defaultScale);
	}
	private void SetupHp()
	{
		gauge.fillAmount = 0f;
		hp.gameObject.SetActive(false);
	}

		private void SetupReceiver()
		{
			receiver.gameObject.SetActive(false);
		}

		public override IEnumerator InitSetup (Action callback)
		{
			// Runs in sequence: textures first, then the receiver's effect. The callback fires
			// only after both have finished.
			yield return StartCoroutine(MakenGirlTextureSetup(SingletonMonoBehaviour<RepairMaker>.Instance.weaponId));
			yield return StartCoroutine(receiver.EffectSetup());

			callback();
		}

		public override void FirstAnimation ()
		{
			// Needs InitSetup to have filled textureList; index 1 is the damage texture.
			makenGirl.mainTexture = textureList[1];
			makenGirl.MakePixelPerfect();
			StartCoroutine(DiveCranAndRidy(0.1f));
		}

		// 主人公のテクスチャをセット
		private IEnumerator MakenGirlTextureSetup(int weaponId)
		{
			receiver.WeaponId = weaponId;

			using (var parts = new AssetLoad.WeaponParts(weaponId))
			{
				yield return StartCoroutine(parts.LoadBundle());
			
				var standLC = parts.LoadTexture("stand_ll");
				var damageLC = parts.LoadTexture("damage_ll");

				textureList.Add(standLC);
				textureList.Add(damageLC);
			}

			using (var cranParts = new CharacterParts(19))
			{
				yield return StartCoroutine(cranParts.LoadBundle());

				var cranTexture = cranParts.LoadTexture("0019_000");
				cran.mainTexture = cranTexture;
				cran.MakePixelPerfect();
			}

			using (var ridyParts = new CharacterParts(3))
			{
				yield return StartCoroutine(ridyParts.LoadBundle());

				var ridyTexture = ridyParts.LoadTexture("0003_100");
				ridy.mainTexture = ridyTexture;
				ridy.MakePixelPerfect();
			}
		}
			
		/// <summary>
		/// クランとリディーが落ちてくるアニメーション
		/// </summary>
		/// <param name="wait">Wait.</param>
		private IEnumerator DiveCranAndRidy(float wait)
		{
			yield return new WaitForSeconds(wait);

			const float time = 0.3f;
			ridy.gameObject.SetActive(true);
			cran.gameObject.SetActive(true);
			var tween = LeanTween.moveLocal(ridy.gameObject, ridyDivePoint, time);
			LeanTween.moveLocal(cran.gameObject, cranDivePoint, time);
			// Random.Range with ints excludes the upper bound, so the voice index is 13 or 14.
			SoundController.PlayVoice(2016, UnityEngine.Random.Range(13, 15));
			tween.onComplete = () => {
				// リディー変型
				var heightTween = LeanTween.value(gameObject, v => ridy.height = (int)v, ridy.height, ridy.height+shrinkSizeH, 0.2f);
				LeanTween.value(gameObject, v => ridy.width = (int)v, ridy.width, ridy.width-shrinkSizeW/2, 0.2f);
				LeanTween.moveLocalY(ridy.gameObject, ridy.gameObject.transform.localPosition.y+shrinkSizeH/2, 0.2f);

				// クラン変型
				LeanTween.value(gameObject, v => cran.height = (int)v, cran.height, cran.height+shrinkSizeH, 0.2f);
				LeanTween.value(gameObject, v => cran.width = (int)v, cran.width, cran.width-shrinkSizeW/2, 0.2f);
				LeanTween.moveLocalY(cran.gameObject, cran.gameObject.transform.localPosition.y+shrinkSizeH/2, 0.2f);

				// Only ridy's height tween chains on. The darkening starts at once, and makenGirl
				// follows 0.8 later.
				heightTween.onComplete = () => {
					// 画面を黒くして主人公を出す
					StartCoroutine(BlackAlpha(0f));
					StartCoroutine(ComeDownMakenGirl(0.8f));
				};

			};
		}

		/// <summary>
		/// 画面を暗くする
		/// </summary>
		/// <param name="wait">Wait.</param>
		private IEnumerator BlackAlpha(float wait)
		{
			yield return new WaitForSeconds(wait);

			const float time = 1f;
			LeanTween.value(gameObject, v => blackScreen.alpha = v, 0.5f, 1f, time);
		}

		/// <summary>
		/// 主人公を出してゲージを出す。
		/// </summary>
		/// <param name="wait">Wait.</param>
		private IEnumerator ComeDownMakenGirl(float wait)
		{
			yield return new WaitForSeconds(wait);

			const float time = 0.75f;
			float moveTo = 0f;
			makenGirl.gameObject.SetActive(true);
			makenGirl.enabled = true;
			LeanTween.moveLocalY(makenGirl.gameObject, moveTo, time);
			// Tweens makenGirl's grey level from 0.5 down to makenGirlStartAlpha (0.1), darkening
			// it rather than changing its alpha. This component's gauge starts at the same 0.1.
			var alphaTween = LeanTween.value(gameObject, v => makenGirl.color = new Color(v, v, v), 0.5f, makenGirlStartAlpha, time);
			gauge.fillAmount = makenGirlStartAlpha;
			alphaTween.onComplete = () => {
				StartCoroutine(ShowHp(0f));
			};
		}

		/// <summary>
		/// ゲージを出す
		/// </summary>
		/// <param name="wait">Wait.</param>
		private IEnumerator ShowHp(float wait)
		{
			yield return new WaitForSeconds(wait);
		Nordatro.TapEffect.SetActive(false);
			const float time = 0.3f;
			hp.alpha = 0f;
			hp.gameObject.SetActive(true);
			// Activating the receiver starts its Update, which fills its gauge and brightens its
			// target every frame.
			receiver.gameObject.SetActive(true);
	effectReceiver.SetActive(false);
			var tween = LeanTween.value(gameObject, v => hp.alpha = v, 0f, 1f, time);
			tween.onComplete = () => {
				// Handed to Update to step frame by frame; setting the field to null, as
				// OnFullSkipButton does, stops it.
				loadWhiteFlash = WhiteFlash();
			};
		}

		// 完成したら
		private void Update()
		{
			if(loadWhiteFlash != null)
			{
				if(!loadWhiteFlash.MoveNext())
					loadWhiteFlash = null;
			}
		}

		/// <summary>
		/// 高速修復完成
		/// </summary>
		private IEnumerator WhiteFlash()
		{
			const float time = 0.3f;

			// Polls the receiver's gauge, not this component's own gauge field.
			while(receiver.gauge.fillAmount < 1f)			// ゲージが100%かどうか
			{
				yield return null;
			}

			// 画面の一番上にする
			blackScreen.depth = 11;

			if(SingletonMonoBehaviour<RepairMaker>.Instance.IsLost){
				WeaponVoice.Play(receiver.WeaponId, 3);
			}else{
				WeaponVoice.Play(receiver.WeaponId, 30);
			}
			// Color(v, v, v) has full alpha, so the screen becomes opaque and fades from black to
			// white over 0.3.
			var whiteScreenAlpha = LeanTween.value(gameObject, v => blackScreen.color = new Color(v, v, v), 0f, 1f, time);
			whiteScreenAlpha.onComplete = () =>{
				StartCoroutine(ShowRepairedMakenGirl(0f));
			};
		}
		/// <summary>
		/// 修復完了した主人公を出す
		/// </summary>
		/// <param name="wait">Wait.</param>
		private IEnumerator ShowRepairedMakenGirl(float wait)
		{
			yield return new WaitForSeconds(wait);
		
			const float time = 1f;
			float moveTo = 0f;
			const int squatSize = 150;

			hp.gameObject.SetActive(false);
			makenGirl.alpha = 1f;
			makenGirl.color = new Color(0.5f, 0.5f, 0.5f);
			makenGirl.mainTexture = textureList[0];
			// Starts 50 above its final position and drops to y 0 over one second, while the white
			// screen fades out over two seconds.
			makenGirl.transform.localPosition = new Vector3(0, 50,0);
			makenGirl.gameObject.SetActive(true);

			ridy.gameObject.SetActive(false);
			cran.gameObject.SetActive(false);
			LeanTween.value(gameObject, v => blackScreen.alpha = v, 1f, 0f, 2f);
			var moveTween = LeanTween.moveLocalY(makenGirl.gameObject, moveTo, time);
			moveTween.onComplete = () => {
				const float squatTime = 0.3f;
				// The squat shrinks the height by 150 and moves the widget down by 75
				// (squatSize/2) over 0.3.
				var squatTween = LeanTween.value(gameObject, v => makenGirl.height = (int)v, makenGirl.height, makenGirl.height-150, squatTime);
				LeanTween.moveLocalY(makenGirl.gameObject, makenGirl.transform.localPosition.y-squatSize/2, squatTime);
				squatTween.onComplete = () => {
					const float standTime = 2f;
					// Scale Y then goes to standTime (2) and scale X to 0 over 0.2, while the
					// widget moves to y 75. The end of this tween calls Finish.
					var standTween = LeanTween.scaleY(makenGirl.gameObject, standTime, 0.2f);
					LeanTween.scaleX(makenGirl.gameObject, 0f, 0.2f);
					LeanTween.moveLocalY(makenGirl.gameObject, 75f, 0.2f);
					standTween.onComplete = () => {
					  	Finish();
					};
				};
			};

		}

		// 最後の終了処理
		private void Finish()
		{
			makenGirl.gameObject.SetActive(false);
		SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.FriendlyEffect);
			receiver.gameObject.SetActive(false);
		Nordatro.TapEffect.SetActive(true);

			// Calls the private Destroy below rather than UnityEngine.Object.Destroy, so only the
			// textures are released and the component itself remains.
			this.Destroy();
		}

		private void Destroy()
		{
			// Unloads every texture loaded for makenGirl and empties the list. Because the checks
			// below null each field after unloading, a second call finds nothing left to unload.
			foreach(var texture in this.textureList)
				Unloader.Texture(texture);
			textureList.Clear();

			makenGirl.mainTexture = null;

			if(this.cran.mainTexture != null)
			{
				Unloader.Texture(this.cran.mainTexture);
				this.cran.mainTexture = null;
			}

			if(this.ridy.mainTexture != null)
			{
				Unloader.Texture(this.ridy.mainTexture);
				this.ridy.mainTexture = null;
			}
		}
	}
}
