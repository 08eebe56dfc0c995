/*
 * Plays the intro animation that runs after a weapon is chosen for remodeling. InitSetup hides the
 * status and evolve UI, poses the weapon card, and gives the mochi its gba sprite. It then parks
 * the stones, loads the weapon textures and calls the supplied first-animation callback.
 * FirstAnimation starts a chain in which each LeanTween onComplete starts the next step:
 * AdventWeapon, SlowMove, MoveWeapon, ShowUIFrame, then ToNextState and MoveStones. The end of
 * MoveWeapon sets the squat flag, so Update then makes the mochi squat on a timer.
 */
namespace ReinforceEngine 
{
	using System.Collections;
	using UnityEngine;
    using Nordatro;
    using Menu;
    using Global;

	public class RemodelSelectAfterEffect : UIEffect 
	{
		/// <summary>
		/// Sprite keys passed to ReinforceMaker.GetParts: the gba one is shown during the intro,
		/// and MoveWeapon switches to the normal one once the card reaches the mochi.
		/// </summary>
		const string mochiGbaSpriteName = "mochi_enhance_gba";
		const string mochiNormalSpriteName = "mochi_enhance_nomal";

		[SerializeField] UITexture weaponFace;
		[SerializeField] UITexture weapon;
		[SerializeField] UITexture mochi;
        [SerializeField] UITexture reinforceButton;
		[SerializeField] AnimationCurve boundCurve;

		[SerializeField] GameObject uiFrame;
		[SerializeField] UIPanel mochiParent;
        [SerializeField] UIWidget centerStone, rightStone, leftStone;
        [SerializeField] GameObject status;

        /// <summary>
        /// Rest positions of the three stones. SetupStones parks each one 50 units higher, and
        /// MoveStones tweens Y back to these values, so the center stone starts at y 135 and lands
        /// at 85.
        /// </summary>
        Vector3 centerStoneDefaultPosition = new Vector3(161f, 85f, 0f);
        Vector3 rightStoneDefaultPosition = new Vector3(218f, -12f, 0f);
        Vector3 leftStoneDefaultPosition = new Vector3(105f, -12f, 0f);

        /// <summary>
        /// Cleared by InitSetup so no squat runs during the intro, and set again by MoveWeapon or
        /// by the public setter.
        /// </summary>
        bool mochiSquatStandbyFlag;
		/// <summary>
		/// Runs even while the flag is false; MoveWeapon zeroes it when it sets the flag, so the
		/// first squat comes 4 seconds after that.
		/// </summary>
		float timer;             //もちさとちょうを表示してから1回目のスクワットをするまでの待ち時間　

		public bool MochiSquatStandbyFlag { set { mochiSquatStandbyFlag = value; } }

		void Update()
		{
			//一定間隔ごとにもちがスクワットする
			timer += Time.deltaTime;
            // A squat fires every 4 seconds. The timer keeps counting while the flag is false, and
            // MoveWeapon resets it when it sets the flag.
            if (mochiSquatStandbyFlag && timer >= 4f)
            {
                MochiSquat();
                // Resetting to zero instead of subtracting 4 drops the frame overshoot, so each
                // interval is a little over 4 seconds.
                timer = 0f;
            }
		}

		public void UIFrameEnable(bool value)
        {
            uiFrame.gameObject.SetActive(value);
        }

		//表示テクスチャやアニメーションイベントなどをセットする
		//この時点でオブジェクトはインスタンスされている必要がある
		public override IEnumerator InitSetup(System.Action firstAnimation)
		{
            //ひとまず非アクティブにしておく
            status.SetActive(false);
            // Hidden here and shown again by ToNextState once the intro chain finishes.
            SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.MatureRootActive(false);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.EvolveRubyActive(false);

            //あらかじめ表示するモノ
            weapon.enabled = true;
            // MoveWeapon leaves the card rotated 180 degrees, scaled to 0.3 and moved onto the
            // mochi, so rotation, scale and position are reset here before each new intro.
            weapon.gameObject.transform.localRotation = Quaternion.identity;
            weapon.gameObject.transform.localScale = Vector3.one;
            weapon.gameObject.transform.localPosition = new Vector3(180f, 100f, 0f);

            // The first sprite of the intro; the later swaps in MoveWeapon assume this one is
            // showing.
            mochi.mainTexture = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(mochiGbaSpriteName);
            mochiSquatStandbyFlag = false;

            //石のセットアップ
            SetupStones();

            //さとちょうのセットアップ
            weaponFace.enabled = false;
            reinforceButton.enabled = false;
            // Waits for the bundle load so both textures are set before firstAnimation runs.
            // SetupWeapon disables the card again, and AdventWeapon re-enables it only after
            // squashing its width to zero.
            yield return StartCoroutine(SetupWeapon());

            //最初の演出
            firstAnimation();
		}

		void SetupStones()
        {
            // Each stone is placed 50 units above its rest spot and made fully transparent;
            // MoveStones later restores both the position and the alpha.
            centerStone.gameObject.transform.localPosition = new Vector3(centerStoneDefaultPosition.x, centerStoneDefaultPosition.y + 50f, centerStoneDefaultPosition.z);
            rightStone.gameObject.transform.localPosition = new Vector3(rightStoneDefaultPosition.x, rightStoneDefaultPosition.y + 50f, rightStoneDefaultPosition.z);
            leftStone.gameObject.transform.localPosition = new Vector3(leftStoneDefaultPosition.x, leftStoneDefaultPosition.y + 50f, leftStoneDefaultPosition.z);

            centerStone.alpha = 0f;
            rightStone.alpha = 0f;
            leftStone.alpha = 0f;
        }

		IEnumerator SetupWeapon()
        {
            //ここではまだwidgetを表示しない

            Texture2D faceTexture = null;
            Texture2D weaponTexture = null;

            weaponFace.enabled = false;
            weapon.enabled = false;

            // The bundle is picked by the selected weapon's id. The coroutine does not read
            // textures until LoadBundle has finished.
            AssetLoad.WeaponParts parts = new AssetLoad.WeaponParts(SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.weapon_id);
			yield return StartCoroutine(parts.LoadBundle());

            // Both textures come from the same bundle, by fixed keys: one for the face widget and
            // one for the card.
            faceTexture = parts.LoadTexture("stand_s1");
            weaponTexture = parts.LoadTexture("card");

            //1フレーム程度ディレイ
            yield return new WaitForSeconds(0.1f);

            //ウィジェットにテクスチャを設定
            weaponFace.mainTexture = faceTexture;
            weapon.mainTexture = weaponTexture;
            // Sizes the card widget to its new texture before any tween scales it.
            weapon.MakePixelPerfect();
            
            //FaceのアンカーをRoot(中央)に設定
            weaponFace.topAnchor.absolute = -85;
            weaponFace.bottomAnchor.absolute = -88;
        }

		void MochiSquat()
		{
            // Squat depth in anchor units: the top anchor rises by 20 over 0.15 s, then returns by
            // 20 over 0.15 s.
            int mochiSize = 20;

            // The return tween reads topAnchor.absolute when the first tween ends, so a top of 10
            // goes to 30 and back to 10. The (int) cast truncates each step.
            LTDescr mochiTween = LeanTween.value(mochi.gameObject, (float v) => { mochi.topAnchor.absolute = (int)v; }, mochi.topAnchor.absolute, mochi.topAnchor.absolute + mochiSize, 0.15f);
            mochiTween.onComplete = () =>
            {
                LeanTween.value(mochi.gameObject, (float v) => { mochi.topAnchor.absolute = (int)v; }, mochi.topAnchor.absolute, mochi.topAnchor.absolute - mochiSize, 0.15f);
            };
        }

        public override void FirstAnimation()
        {
                    // Only the first link is called here; every later step starts from the
                    // previous tween's onComplete.
                    AdventWeapon();
        }

        void AdventWeapon()
        {
            //程よくウィジェットを見えなくしておく
            weapon.gameObject.transform.localScale = new Vector3(0f, 1f, 1f);
            weapon.enabled = true;

            float weaponInTime = 0.2f;
            int boundSize = 200;

            // The mochi bounce (up 70 over 1.35 s, back over 0.3 s) runs alongside the card tweens
            // and is not part of the chain.
            int mochiSize = 70;

            LeanTween.scaleX(weapon.gameObject, 1f, weaponInTime);
            // Despite its name this tween lowers the card by 200, shaped by boundCurve; from the
            // start y of 100 it heads to -100, and the follow-up moves it up by 200/4 = 50 to -50.
            LTDescr weaponUpTween = LeanTween.moveLocalY(weapon.gameObject, weapon.gameObject.transform.localPosition.y - boundSize, weaponInTime);
            weaponUpTween.animationCurve = boundCurve;

            //もちのバウンドっぽい演出
            LTDescr MochiTween = LeanTween.value(mochi.gameObject, (float v) => { mochi.topAnchor.absolute = (int)v; }, mochi.topAnchor.absolute, mochi.topAnchor.absolute + mochiSize, 1.35f);
            MochiTween.onComplete = () =>
            {
                LeanTween.value(mochi.gameObject, (float v) => { mochi.topAnchor.absolute = (int)v; }, mochi.topAnchor.absolute, mochi.topAnchor.absolute - mochiSize, 0.3f);
            };

            //バウンド
            weaponUpTween.onComplete = () =>
            {
                // The current position is read when the first tween completes, so the 50-unit rise
                // starts from wherever that tween ended.
                LTDescr weaponDownTween = LeanTween.moveLocalY(weapon.gameObject, weapon.gameObject.transform.localPosition.y + (boundSize / 4), weaponInTime);
                weaponDownTween.animationCurve = boundCurve;
                weaponDownTween.onComplete = () =>
                {
                    SlowMove();
                };
            };
        }

        void SlowMove()
        {
            // Drifts the card 20 units left over 0.6 s (x 180 to 160 from the InitSetup pose)
            // before MoveWeapon starts.
            LTDescr MoveTween = LeanTween.moveLocalX(weapon.gameObject, weapon.gameObject.transform.localPosition.x - 20f, 0.6f);

            MoveTween.onComplete = () =>
            {
                MoveWeapon();
            };
        }

        void MoveWeapon()
        {
            //最後にさとちょうをもちの口に移動させる

            float time = 0.3f;
            Vector3 weaponRotate = new Vector3(0f, 0f, 180f);
            Vector3 weaponScale = new Vector3(0.3f, 0.3f, 1f);

            // The target is the mochi's local position raised by 60.
            Vector3 moveMochiUp = new Vector3(mochi.gameObject.transform.localPosition.x, mochi.gameObject.transform.localPosition.y + 60f, mochi.gameObject.transform.localPosition.z);

            // Move, rotation to 180 degrees and scale to 0.3 all share the 0.3 s duration; only
            // the move tween carries the callback that continues the chain.
            LTDescr weaponTween = LeanTween.moveLocal(weapon.gameObject, moveMochiUp, time);
            LeanTween.rotate(weapon.gameObject, weaponRotate, time);
            LeanTween.scale(weapon.gameObject, weaponScale, time);

            weaponTween.onComplete = () =>
            {
                // Hides the card, switches the mochi sprite, starts the periodic squats with a
                // fresh timer, and then opens the face.
                weapon.enabled = false;
                mochi.mainTexture = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(mochiNormalSpriteName);
                mochiSquatStandbyFlag = true;
                timer = 0f;

                ShowUIFrame();
            };
        }

        IEnumerator MoveStones(float wait)
        {
            //強化枠が戻ったら移動と表示開始
            yield return new WaitForSeconds(wait);

            // After the wait, each stone drops 50 units back to its rest Y while its alpha goes
            // from 0 to 1, all over 0.4 s.
            LeanTween.moveLocalY(centerStone.gameObject, centerStoneDefaultPosition.y, 0.4f);
            LeanTween.moveLocalY(rightStone.gameObject, rightStoneDefaultPosition.y, 0.4f);
            LeanTween.moveLocalY(leftStone.gameObject, leftStoneDefaultPosition.y, 0.4f);

            LeanTween.value(centerStone.gameObject, v => { centerStone.alpha = v; }, 0f, 1f, 0.4f);
            LeanTween.value(rightStone.gameObject, v => { rightStone.alpha = v; }, 0f, 1f, 0.4f);
            LeanTween.value(leftStone.gameObject, v => { leftStone.alpha = v; }, 0f, 1f, 0.4f);
        }

        void ShowUIFrame()
        {
            //さとちょうを表示
            weaponFace.enabled = true;

            // The face opens by moving its bottom anchor from -88 to -185 over 0.2 s, matching the
            // offsets set in SetupWeapon.
            LTDescr tween = LeanTween.value(weaponFace.gameObject, (float v) => { weaponFace.bottomAnchor.absolute = (int)v; }, -88 , -185, 0.2f);
            tween.onComplete = () =>
            {
                reinforceButton.enabled = true;
                // The status and evolve UI come back and the ready flag is raised before the
                // stones start their 0.2 s delayed drop.
                ToNextState();
                StartCoroutine(MoveStones(0.2f));

                SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.MochiScaleSetup();
            };
        }
        void ToNextState()
        {
            status.SetActive(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.MatureRootActive(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.EvolveRubyActive(true);
            SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveUIFadeIn();
            // Raised at the end of the intro chain, after the status and evolve UI have been shown
            // again.
            FlagManager.RemodelReadyFlag = true;
        }
    }
}
