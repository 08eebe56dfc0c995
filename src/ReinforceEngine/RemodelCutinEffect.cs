/*
 * Plays the remodel cut-in animation. InitSetup resets the widgets, builds four effect objects and
 * loads the textures for the current and evolved weapon. FirstAnimation then starts a chain in
 * which each step starts the next from a LeanTween onComplete or a coroutine: black fade-in,
 * weapon scale-up, white flash with a voice line, swap to the evolved weapon, circle burst,
 * Japanese label, English text and lines, and finally the label fades out. At the end of the
 * chain, or in SkipEffect, the effect objects are destroyed, the textures are unloaded, the
 * widgets are hidden and the receiver object is turned off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Nordatro;

namespace ReinforceEngine
{
	public class RemodelCutinEffect : Menu.UIEffect
	{
		/// <summary>
		/// Voice id passed to WeaponVoice.Play, with either the pre-remodel or the evolved weapon
		/// id, when the white flash fades.
		/// </summary>
		private const int remodelVoiceId = 28;

		// フィールド
		[SerializeField]
		private GameObject effectCameraObject;

		[SerializeField]
		private UITexture currentWeapon;
		[SerializeField]
		private UITexture evolvedWeapon;
		[SerializeField]
		private UITexture whiteWeapon;
		[SerializeField]
		private UITexture circle;
		[SerializeField]
		private UITexture blackScreen;
		[SerializeField]
		private UITexture lineL;
		[SerializeField]
		private UITexture lineR;
		[SerializeField]
		private UITexture englishL;
		[SerializeField]
		private UITexture englishR;
		[SerializeField]
		private UITexture japanese;
		[SerializeField]
		private UIWidget labelWidget;
		[SerializeField]
		private UITexture whiteScreen;
		[SerializeField]
		private AnimationCurve jpLabelCurve;
		[SerializeField]
		private AnimationCurve gbaCurve;
		[SerializeField]
		private AnimationCurve whiteEffectCurve;

		/// <summary>
		/// Active only while the cut-in plays: FirstAnimation turns it on, and the end of
		/// LabelAnimation and SkipEffect turn it off.
		/// </summary>
		[SerializeField]
		private GameObject remodelEffectReceiver;

		[SerializeField]
		private RemodelUIEffect uiEffect;
		[SerializeField]
		private RemodelSelectAfterEffect selectAfterEffect;

		// 全演出のコルーチン
		private IEnumerator rootCoroutine;

		//エフェクト演出のラベル
		enum EffectLabel
		{
			Center,
			First,
			Second,
			Third,
		}

		private void MakeEffectObject(GameObject sourceObj, Vector3 position, EffectLabel label)
		{
			// The clone is created at this transform's world position, but the local position set
			// after parenting decides where it ends up.
			var newObj = Instantiate(sourceObj, transform.position, Quaternion.identity) as GameObject;
			newObj.name = "Effect" + label.ToString();
			newObj.transform.parent        = transform;
			newObj.transform.localPosition = position;
			newObj.transform.localScale    = Vector3.one * magnification;

			newObj.SetActive(false);
			effectObjectList[label.ToString()] = newObj;
		}

		/// <summary>
		/// Waits, then activates the labelled effect object, gives it a renderer at depth 80 and
		/// size 2, and starts EffectFinish on its Animator with the callback. If the label has no
		/// object, for example after DestroyEffects cleared the dictionary, nothing happens and the
		/// callback never runs.
		/// </summary>
		private IEnumerator PlayAnimation(EffectLabel label, float wait, Action callback)
		{
			yield return new WaitForSeconds(wait);

			if (effectObjectList.ContainsKey(label.ToString()) && (effectObjectList[label.ToString()] != null))
			{
				effectObjectList[label.ToString()].SetActive(true);
				var renderer = effectObjectList[label.ToString()].AddComponent<UIUnityRenderer>();
				renderer.depth = 80;
				renderer.width = renderer.height = 2;
				elementEffect = EffectFinish(effectObjectList[label.ToString()].GetComponent<Animator>(), () =>
				{
					callback();
				});
				StartCoroutine(elementEffect);
			}
		}

		//演出の♀画像とかを設定する
		private IEnumerator MakenGirlTextureSetup(ClientWeapon weapon)
		{
			// Loads the "stand_ll" texture of the selected weapon into currentWeapon, then the
			// evolved weapon's "stand_ll" from RemodelMaker into both whiteWeapon and
			// evolvedWeapon. A null weapon skips both loads.
			if (weapon != null)
			{
				//成長する前の身体をセットする
				var parts = new AssetLoad.WeaponParts(weapon.userWeapon.weapon_id);
				// The using block disposes the bundle object after the texture is taken. The
				// widget keeps the texture until UnloadWeaponTexture releases it.
				using (parts)
				{
					yield return StartCoroutine(parts.LoadBundle());

					var textureL = parts.LoadTexture("stand_ll");
					currentWeapon.mainTexture = textureL;
					currentWeapon.MakePixelPerfect();
				}

				//IDを入れたら成長後の身体をセットする
				var weaponId = Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.evolvedUserWeapon.weapon_id;
				// Reuses the variable for a new bundle; the first one was already disposed by its
				// using block.
				parts = new AssetLoad.WeaponParts(weaponId);
				using (parts)
				{
					yield return StartCoroutine(parts.LoadBundle());

					var textureL = parts.LoadTexture("stand_ll");
					whiteWeapon  .mainTexture = textureL;
					whiteWeapon  .MakePixelPerfect();
					evolvedWeapon.mainTexture = textureL;
					evolvedWeapon.MakePixelPerfect();
				}
			}
		}

		//初期化
		private void InitObjects()
		{
			// Hides the weapons, both screens, the circle and the Japanese label. The lines and
			// English labels are not deactivated here and rely on InitLabel setting their alpha to
			// 0.
			japanese    .gameObject.SetActive(false);
			whiteScreen .gameObject.SetActive(false);
			blackScreen .gameObject.SetActive(false);
			circle      .gameObject.SetActive(false);
			whiteWeapon .gameObject.SetActive(false);
			currentWeapon.gameObject.SetActive(false);
			evolvedWeapon.gameObject.SetActive(false);
		}

		private void InitMakenGirl()
		{
			currentWeapon.gameObject.SetActive(false);
			evolvedWeapon.gameObject.SetActive(false);
		}

		private void InitScreen()
		{
			blackScreen .alpha = 0;
			whiteScreen .alpha = 0;
		}

		private void InitLabel()
		{
			// Undoes LabelAnimation, which scaled the label group to 2 and faded it to 0. Also
			// sets the Japanese label back to 4x so JpLabelAnimation can shrink it to 1.
			labelWidget.alpha = 1;
			labelWidget           .gameObject.transform.localScale = Vector3.one;

			japanese.alpha = 0;
			japanese.transform.localScale = new Vector3(4, 4, 1);

			lineL.alpha = 0;
			lineR.alpha = 0;

			englishL.alpha = 0;
			englishR.alpha = 0;

			circle.mainTexture = Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts("effect_3_all");
		}

		private void InitWhiteOut()
		{
			// Leaves the white screen active but transparent, so the flash in ScaleUpMakenGirl
			// only has to tween its alpha.
			whiteScreen.alpha = 0;
			whiteScreen.gameObject.SetActive(true);
		}

		private void BlackOutStandby()
		{
			blackScreen.alpha = 0;
			blackScreen.gameObject.SetActive(true);
		}

		private void WhiteWeaponStandby()
		{
			// Copies the current weapon's scale and position, so the white silhouette covers it
			// exactly.
			whiteWeapon.gameObject.transform.localScale    = currentWeapon.gameObject.transform.localScale;
			whiteWeapon.gameObject.transform.localPosition = currentWeapon.gameObject.transform.localPosition;
			whiteWeapon.gameObject.SetActive(true);
		}

		private void EvolvedWeaponStandby()
		{
			evolvedWeapon.gameObject.transform.localScale    = currentWeapon.gameObject.transform.localScale;
			evolvedWeapon.gameObject.transform.localPosition = currentWeapon.gameObject.transform.localPosition;

			// Swaps in the evolved weapon at the same spot. At this point the scale is 0.7, left
			// by the shrink tween.
			currentWeapon.gameObject.SetActive(false);
			evolvedWeapon.gameObject.SetActive(true);
		}

		private void CircleStandby()
		{
			circle.alpha = 1;
			// Starts at half size; CircleEffect grows it to 6, twelve times larger.
			circle.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			circle.gameObject.SetActive(true);
		}

		private void JpLabelStandby()
		{
			japanese.alpha = 1;
			japanese.gameObject.SetActive(true);
		}

		private void EnglishAndLineStandby()
		{
			lineL    .gameObject.SetActive(true);
			lineR    .gameObject.SetActive(true);
			englishL .gameObject.SetActive(true);
			englishR .gameObject.SetActive(true);
		}

		//最初の初期化
		public override IEnumerator InitSetup(Action callback)
		{
			// Everything FirstAnimation needs, the effect objects and the weapon textures, is
			// ready before callback runs.
			InitMakenGirl();
			InitLabel();
			InitWhiteOut();
			InitScreen();

			selectAfterEffect.MochiSquatStandbyFlag = false;

			yield return StartCoroutine(EffectSetup(Menu.UIEffect.EffectType.Kira2, "effect_l"));
			yield return StartCoroutine(EffectSetup(Menu.UIEffect.EffectType.Kira3, "effect_l"));
			yield return StartCoroutine(EffectObjectSetup());
			yield return StartCoroutine(MakenGirlTextureSetup(Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon));

			callback();
		}

		//SetActiveを使うので使うタイミングが大事
		private IEnumerator EffectObjectSetup()
		{
			// These prefabs come from the two EffectSetup calls in InitSetup, so this must run
			// after them.
			var effect1 = effectList[Menu.UIEffect.EffectType.Kira2];
			var effect2 = effectList[Menu.UIEffect.EffectType.Kira3];

			// Read by MakeEffectObject; with 2, each clone is twice unit scale.
			magnification = 2;

			// Center goes with the circle burst, First with the Japanese label, and Second and
			// Third with fixed offsets after the lines fill.
			MakeEffectObject(effect2, circle.gameObject.transform.position, EffectLabel.Center);
			MakeEffectObject(effect2, japanese.gameObject.transform.position, EffectLabel.First);
			MakeEffectObject(effect1, new Vector3(260, 75, 0), EffectLabel.Second);
			MakeEffectObject(effect1, new Vector3(-170, -110, 0), EffectLabel.Third);
			yield return null;
		}

		//最初の演出の動き。FirstAnimation->BlackOut->ScaleUpMakenGirlの順番
		public override void FirstAnimation()
		{
			remodelEffectReceiver.SetActive(true);

			//演出最初に上に作ったコルーチンを始動する
			rootCoroutine = BlackOut(0f);

			// Only the head of the chain is stored here. Later steps are separate coroutines and
			// tweens, so SkipEffect stops them with StopAllCoroutines and LeanTween.cancelAll.
			effectCameraObject.SetActive(true);
			StartCoroutine(rootCoroutine);
		}

		//黒の出現
		private IEnumerator BlackOut(float wait)
		{
			// The black screen is activated and transparent before the wait, so the 0.3 s fade to
			// opaque can start at once. The weapon scale-up starts only when that fade completes.
			BlackOutStandby();

			yield return new WaitForSeconds(wait);
			LTDescr blackScreenTween = LeanTween.value(blackScreen.gameObject, (v) => blackScreen.alpha = v, 0.0f, 1.0f, 0.3f);
			blackScreenTween.onComplete = () =>
			{
				StartCoroutine(ScaleUpMakenGirl(0f));
			};
		}

		//武器の出現。白飛びもある
		private IEnumerator ScaleUpMakenGirl(float wait)
		{
			yield return new WaitForSeconds(wait);

			// Trace: the weapon appears at 0.7 and grows to 1.0 over 0.5 s on gbaCurve, while its
			// tint goes from half grey to white over 1 s. Then the white screen fades in over 0.2
			// s and out over 0.2 s, while the weapon shrinks back to 0.7 over 0.5 s on
			// whiteEffectCurve.
			float startSize = 0.7f;
			float endSize   = 1.0f;
			float scaleSize = 0.5f;

			Vector3 to = new Vector3(endSize, endSize, 1f);
			
			// A fixed 40 px shift to the left; the white and evolved copies take this position
			// later.
			currentWeapon.transform.localPosition = new Vector3(-40f, 0f, 0f);
			currentWeapon.gameObject.transform.localScale = new Vector3(startSize, startSize, startSize);
			currentWeapon.gameObject.SetActive(true);

			LTDescr makenGirlTween = LeanTween.scale(currentWeapon.gameObject, to, scaleSize);
			makenGirlTween.animationCurve = gbaCurve;
			LeanTween.value(this.gameObject, (v) => currentWeapon.color = v, new Color(0.5f, 0.5f, 0.5f, 1), Color.white, 1);

			makenGirlTween.onComplete = () =>
			{
				LTDescr whiteOutTween = LeanTween.value(this.gameObject, (v) => whiteScreen.alpha = v, 0, 1, 0.2f);
				whiteOutTween.onComplete = () =>
				{
					Vector3 endSizeVec3 = new Vector3(startSize, startSize, startSize);
					LeanTween.value(this.gameObject, (v) => whiteScreen.alpha = v, 1.0f, 0.0f, 0.2f);
					LTDescr degreeEvolveTween = LeanTween.scale(currentWeapon.gameObject, endSizeVec3, scaleSize);
					degreeEvolveTween.animationCurve = whiteEffectCurve;

					// An evolve_count of 0 plays the voice of the selected weapon. A count of 1,
					// or any other value, plays the voice of the evolved weapon from RemodelMaker.
					switch(Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.weapon.evolve_count)
					{
						case 0:
							Nordatro.WeaponVoice.Play( Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.weapon_id, remodelVoiceId );
							break;
						
						case 1:
							Nordatro.WeaponVoice.Play( Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.evolvedUserWeapon.weapon_id, remodelVoiceId );
							break;
						default:
							Nordatro.WeaponVoice.Play( Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.evolvedUserWeapon.weapon_id, remodelVoiceId );
							break;
					}

					
					degreeEvolveTween.onComplete = () =>
					{
						// The white copy is placed first, then the weapons are swapped; both steps
						// copy currentWeapon's transform.
						WhiteWeaponStandby();
						EvolvedWeaponStandby();

						Nordatro.SoundController.PlaySE( 65 );	// SE再生

						// The white silhouette greys, grows to 1.2 and fades out over 0.6 to 0.7
						// s. At the same time the circle and the Center sparkle start, and the
						// Japanese label follows 0.2 s later.
						LeanTween.value(this.gameObject, (c) => whiteWeapon.color = c, Color.white, new Color(0.5f, 0.5f, 0.5f, 1), 0.6f);
						LeanTween.scale(whiteWeapon.gameObject, Vector3.one * 1.2f, 0.6f);
						LeanTween.value(this.gameObject, (v) => whiteWeapon.alpha = v, 1, 0, 0.7f);
						
						StartCoroutine(CircleEffect(0f));
						StartCoroutine(PlayAnimation(EffectLabel.Center, 0f, () =>
						{
						}));
						StartCoroutine(JpLabelAnimation(0.2f));
					};
				};
			};
		}

		//カシャン（光彩演出）を出す
		private IEnumerator CircleEffect(float wait)
		{
			// The circle grows from 0.5 to 6 over 1.5 s. Its alpha tween starts after 0.3 s and
			// reaches 0 at 1.3 s, so the circle is invisible for the last 0.2 s of growth.
			yield return new WaitForSeconds(wait);

			CircleStandby();
			Vector3 scaleTo = Vector3.one * 6f;
			float time = 1.5f;

			LeanTween.scale(circle.gameObject, scaleTo, time);
			LTDescr cirlceAlphaTween = LeanTween.value(gameObject, (v) => circle.alpha = v, 1, 0, 1f);
			cirlceAlphaTween.delay = 0.3f;
		}

		//日本語が出る
		private IEnumerator JpLabelAnimation(float wait)
		{
			// The label shrinks from 4 to 1 over 2 s on jpLabelCurve. The First sparkle fires 0.5
			// s in, and the lines and English labels start only when the shrink completes.
			yield return new WaitForSeconds(wait);

			JpLabelStandby();

			Vector3 scale = new Vector3(1f, 1f, 1f);
			LTDescr jpLabelTween = LeanTween.scale(japanese.gameObject, scale, 2f);
			jpLabelTween.animationCurve = jpLabelCurve;
			jpLabelTween.onComplete = () => StartCoroutine(ShowLineAndCharacter());

			StartCoroutine(PlayAnimation(EffectLabel.First, 0.5f, () =>
			{
			}));
		}

		//ラインと英語が出る
		private IEnumerator ShowLineAndCharacter()
		{
			// Runs one frame after the Japanese label's scale tween completes.
			yield return null;

			EnglishAndLineStandby();
			// The English labels start 0.2 s after the lines.
			StartCoroutine(EnLabelAnimation(0.2f));
			StartCoroutine(LineAnimation(0.0f));
		}

		private IEnumerator EnLabelAnimation(float wait)
		{
			yield return new WaitForSeconds(wait);

			// The fill completes in 0.3 s, while the alpha takes 0.5 s to reach 1.
			LeanTween.value(englishL .gameObject, (v) =>  englishL.fillAmount = v, 0, 1, 0.3f);
			LeanTween.value(englishR .gameObject, (v) =>  englishR.fillAmount = v, 0, 1, 0.3f);
			LeanTween.value(englishL .gameObject, (v) =>  englishL.alpha      = v, 0, 1, 0.5f);
			LeanTween.value(englishR .gameObject, (v) =>  englishR.alpha      = v, 0, 1, 0.5f);
		}

		//細長いラインが出る
		private IEnumerator LineAnimation(float wait)
		{
			yield return new WaitForSeconds(wait);

			lineL.alpha = 1;
			lineR.alpha = 1;

			// The fill is reset in the same frame the alpha is raised, so the lines start empty.
			lineL.fillAmount = 0;
			lineR.fillAmount = 0;

			LTDescr lineTweenL = LeanTween.value(lineL.gameObject, (v) => lineL.fillAmount = v, 0, 1, 0.3f);
			LeanTween.value(lineR.gameObject, (v) => lineR.fillAmount = v, 0, 1, 0.3f);
			// Only the left line's completion drives the rest, since both fills take 0.3 s. Second
			// fires at once, Third 0.7 s later, and the label fade 1.5 s later.
			lineTweenL.onComplete = () =>
			{
				StartCoroutine(PlayAnimation(EffectLabel.Second, 0f, () =>
				{
				}));
				StartCoroutine(PlayAnimation(EffectLabel.Third, 0.7f, () =>
				{
				}));
				StartCoroutine(LabelAnimation(1.5f));
			};
		}

		//ラベルが拡大しながら消える
		private IEnumerator LabelAnimation(float wait)
		{
			yield return new WaitForSeconds(wait);

			// The label group doubles in size and fades out over 0.3 s; cleanup runs when it
			// completes.
			LTDescr label = LeanTween.scale(labelWidget.gameObject, new Vector3(2, 2, 2), 0.3f);
			LeanTween.value(labelWidget.gameObject, (v) => labelWidget.alpha = v, 1, 0, 0.3f);

			label.onComplete = () =>
			{
				// Starts callback as a coroutine, then resets objects, textures and widgets to
				// their initial state.
				StartCoroutine(callback);

				//演出が終わって最初の状態に戻す。
				DestroyEffects();
				UnloadWeaponTexture();
				InitObjects();

				// Takes the first weapon flagged BeforeRemodel; with no such weapon the result is
				// null.
				var userWeapon = DeckManager.userWeapons.Values.Where((v, i) => { var tmpVar = true; return v.BeforeRemodel == tmpVar; }).FirstOrDefault();
				// With no weapon flagged BeforeRemodel, the scene goes Home if a SceneManager
				// instance exists. Otherwise selectedWeapon is set to that null result.
				if (userWeapon == null)
				{
					if (Nordatro.SingletonMonoBehaviour<Nordatro.SceneManager>.HasInstance)
					{
						Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
					}
					else
					{
						Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon = userWeapon;
					}
				}

				// Hides RemodelMaker's parameters and window before the receiver is turned off.
				Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.ParametersEnable(false);
				Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.WindowObjectEnable(false);

				uiEffect.UiInit();
				remodelEffectReceiver.SetActive(false);
			};
		}

		private void UnloadWeaponTexture()
		{
			// Hands each widget's texture to the unloader and clears it; a second call finds null
			// textures and does nothing.
			if (currentWeapon.mainTexture != null)
			{
				AssetLoad.Unloader.Texture(currentWeapon.mainTexture);
				currentWeapon.mainTexture = null;
			}

			if (whiteWeapon.mainTexture != null)
			{
				AssetLoad.Unloader.Texture(whiteWeapon.mainTexture);
				whiteWeapon.mainTexture = null;
			}

			if (evolvedWeapon.mainTexture != null)
			{
				AssetLoad.Unloader.Texture(evolvedWeapon.mainTexture);
				evolvedWeapon.mainTexture = null;
			}
		}

		//ヒットエフェクトやCutinオブジェクトが残ってしまうのを防止
		private void DestroyEffects()
		{
			// Destroys every clone and empties the dictionary, so later PlayAnimation calls find
			// no entry.
			foreach (var e in effectObjectList.Values)
			{
				if (e != null)
				{
					UnityEngine.Object.Destroy(e);
				}
			}
			effectObjectList.Clear();

			UnloadEffect();
		}

		public override void SkipEffect()
		{
			// cancelAll cancels every LeanTween tween, not just this effect's, and
			// StopAllCoroutines stops this component's coroutines. Because of this, no pending
			// onComplete can continue the chain after the reset below.
			LeanTween.cancelAll();
			StopAllCoroutines();
			effectCameraObject.SetActive(false);

			InitSetup(() => { });

			InitObjects();
			InitLabel();
			InitScreen();

			DestroyEffects();
			UnloadWeaponTexture();

			uiEffect.UiInit();
			remodelEffectReceiver.SetActive(false);
			// Unlike the normal end in LabelAnimation, a skip sends RemodelEffectFinish to
			// ReinforceSceneManager.
			Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelEffectFinish);
		}
	}
}
