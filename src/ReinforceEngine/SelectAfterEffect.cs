/*
 * Plays the sequence that hands the chosen weapon card to the mochi. InitSetup resets the widgets,
 * loads the card and face textures and the Buff and Heart effects, and then calls the given
 * callback. FirstAnimation chains tweens through onComplete: the card drops in and bounces,
 * drifts, and flies shrinking into the mochi. Then the balloon opens, the face and the modify
 * button slide in, and ToNextState shows the status and sets FlagManager.ReinforceReadyFlag. Once
 * the card is absorbed, Update makes the mochi squat on its timer.
 */
namespace ReinforceEngine
{
    using System.Collections;
    using AssetLoad;
    using Menu;
    using UnityEngine;
    using Nordatro;

    public class SelectAfterEffect : UIEffect
    {
        #region Constant Variables

        private const string mochiGbaSpriteName = "mochi_enhance_gba";
        private const string mochiNormalSpriteName = "mochi_enhance_nomal";

        #endregion

        #region Public Variables

        [SerializeField]
        private UITexture weaponFace;
        [SerializeField]
        private UITexture weapon;
        [SerializeField]
        private UITexture mochi;
        [SerializeField]
        private UITexture balloon;
        [SerializeField]
        private UITexture modifyButton;
        [SerializeField]
        private AnimationCurve boundCurve;
        [SerializeField]
        private GameObject uiFrame;
        [SerializeField]
        private UIWidget mochiParent;
        [SerializeField]
        private GameObject status;

        #endregion

        #region Private Variables

        /// <summary>
        /// False from InitSetup until the card has been absorbed in MoveWeapon; while it is false,
        /// Update only advances the timer.
        /// </summary>
        private bool mochiSquatStandbyFlag = false;
        private float timer;

        #endregion

        /// <summary>
        /// The timer restarts when the hand-over has finished, so squats begin 4 seconds after it,
        /// then repeat every 4 seconds.
        /// </summary>
        void Update()
        {
            this.timer += Time.deltaTime;

            if (this.mochiSquatStandbyFlag && this.timer >= 4.0f)
            {
                this.MochiSquat();
                this.timer = 0;
            }
        }

        #region Public Methods

        /// <summary>
        /// Becomes true when ToNextState shows the status object, and false again when InitSetup
        /// hides it.
        /// </summary>
        public bool IsStatusEnable {
            get {
                return status.activeSelf;
            }
        }

        /// <summary>
        /// Jumps the face's bottom anchor straight to -73, the end value that ShowUIFrame tweens it
        /// to.
        /// </summary>
        public void FaceSetNativeSize()
        {
            this.weaponFace.bottomAnchor.absolute = -73;
        }

        /// <summary>
        /// The steps run in order: card textures first, then the Buff and Heart effects.
        /// firstAnimation is called only after all three coroutines have finished.
        /// </summary>
        public override IEnumerator InitSetup(System.Action firstAnimation)
        {
            this.status.gameObject.SetActive(false);
            this.weapon.enabled = true;
            this.weapon.gameObject.transform.localRotation = Quaternion.identity;
            this.weapon.gameObject.transform.localScale = Vector3.one;
            this.weapon.gameObject.transform.localPosition = new Vector3(250, 0, 0);
            this.mochi.mainTexture = Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(SelectAfterEffect.mochiGbaSpriteName);
            this.mochiSquatStandbyFlag = false;
            this.balloon.gameObject.SetActive(false);
            this.weaponFace.enabled = false;
            this.modifyButton.enabled = false;

            yield return this.StartCoroutine(this.SetupWeapon());
            yield return this.StartCoroutine(this.EffectSetup(UIEffect.EffectType.Buff, "effect_m"));
            yield return this.StartCoroutine(this.EffectSetup(UIEffect.EffectType.Heart, "effect_m"));
            firstAnimation();
        }

        public void UIFrameEnable(bool value)
        {
            this.uiFrame.gameObject.SetActive(value);
        }

        /// <summary>
        /// Creates the Buff and Heart effect objects at the mochi's position and starts both
        /// animations without waiting for them. It reads the effectList entries for the same two
        /// types that InitSetup sets up, so it belongs after InitSetup.
        /// </summary>
        public IEnumerator BuffEffectStart()
        {
            yield return this.StartCoroutine(this.EffectObjectSetup());
            this.StartCoroutine(this.PlayAnimation(UIEffect.EffectType.Buff, 0, () => {}));
            this.StartCoroutine(this.PlayAnimation(UIEffect.EffectType.Heart, 0, () => {}));
        }

        #endregion

        #region Private Methods

        private IEnumerator SetupWeapon()
        {
            Texture2D faceTexture = null;
            Texture2D weaponTexture = null;
            this.weaponFace.enabled = false;
            this.weapon.enabled = false;
            // Both textures are taken from the parts before the using block ends and disposes
            // them.
            using (AssetLoad.WeaponParts parts = new AssetLoad.WeaponParts(Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.weapon_id))
            {
                yield return this.StartCoroutine(parts.LoadBundle());
                faceTexture = parts.LoadTexture("stand_s1");
                weaponTexture = parts.LoadTexture("card");
            }
            yield return new WaitForSeconds(0.1f);
            weaponFace.mainTexture = faceTexture;
            weapon.mainTexture = weaponTexture;
            weapon.MakePixelPerfect();
            weaponFace.topAnchor.absolute = 27;
            // A bottom offset of 29 is the start value of the face reveal, which ShowUIFrame
            // tweens to -73.
            weaponFace.bottomAnchor.absolute = 29;
        }

        private IEnumerator EffectObjectSetup()
        {
            var buff = this.effectList[UIEffect.EffectType.Buff];
            var heart = this.effectList[UIEffect.EffectType.Heart];
            this.MakeEffectObject(buff, this.mochi.gameObject.transform.localPosition, UIEffect.EffectType.Buff);
            this.MakeEffectObject(heart, this.mochi.gameObject.transform.localPosition, UIEffect.EffectType.Heart);
            yield return null;
        }

        /// <summary>
        /// Raises the mochi's top anchor by 20 over 0.15 seconds, then lowers it by 20 from
        /// wherever it is at that point. A start of 100 goes to 120 and back to 100.
        /// </summary>
        private void MochiSquat()
        {
            var mochiSize = 20;
            var tween = LeanTween.value(this.mochi.gameObject, (v) => {
                this.mochi.topAnchor.absolute = (int)v;
            }, this.mochi.topAnchor.absolute, this.mochi.topAnchor.absolute + mochiSize, 0.15f);
            tween.onComplete = () => {
                LeanTween.value(this.mochi.gameObject, (v) => {
                    this.mochi.topAnchor.absolute = (int)v;
                }, this.mochi.topAnchor.absolute, this.mochi.topAnchor.absolute - mochiSize, 0.15f);
            };
        }

        #endregion

        #region First Animation

        public override void FirstAnimation()
        {
            this.AdventWeapon();
        }

        /// <summary>
        /// Opens the card from zero width while it drops 200 units on boundCurve. On completion it
        /// rises by 50 (200 / 4 in integer division) and hands off to SlowMove. From the y of 0 set
        /// by InitSetup, the card reaches -200 and then -150. In parallel, the mochi's top anchor
        /// rises 70 over 1.35 seconds and then falls back over 0.3 seconds.
        /// </summary>
        private void AdventWeapon()
        {
            this.weapon.gameObject.transform.localScale = new Vector3(0, 1, 1);
            this.weapon.enabled = true;
            float weaponInTime = 0.2f;
            int boundSize = 200;
            float mochiSize = 70.0f;
            
            LeanTween.scaleX(this.weapon.gameObject, 1, weaponInTime);
            var firstTween = LeanTween.moveLocalY(this.weapon.gameObject, this.weapon.gameObject.transform.localPosition.y - boundSize, weaponInTime);
            firstTween.animationCurve = this.boundCurve;
            var mochiTween = LeanTween.value(this.mochi.gameObject, (v) => {
                this.mochi.topAnchor.absolute = (int)v;
            }, this.mochi.topAnchor.absolute, this.mochi.topAnchor.absolute + mochiSize, 1.35f);
            mochiTween.onComplete = () => {
                LeanTween.value(this.mochi.gameObject, (v) => {
                    this.mochi.topAnchor.absolute = (int)v;
                }, this.mochi.topAnchor.absolute, this.mochi.topAnchor.absolute - mochiSize, 0.3f);
            };
            firstTween.onComplete = () => {
                var secondTween = LeanTween.moveLocalY(this.weapon.gameObject, this.weapon.gameObject.transform.localPosition.y + (boundSize / 4), weaponInTime);
                secondTween.animationCurve = this.boundCurve;
                secondTween.onComplete = this.SlowMove;
            };
        }

        /// <summary>
        /// Drifts the card 20 units left over 0.6 seconds, from x 250 to 230 after InitSetup, then
        /// calls MoveWeapon.
        /// </summary>
        private void SlowMove()
        {
            var tween = LeanTween.moveLocalX(this.weapon.gameObject, this.weapon.gameObject.transform.localPosition.x - 20, 0.6f);
            tween.onComplete = this.MoveWeapon;
        }

        /// <summary>
        /// In 0.3 seconds the card moves to 30 units below the mochi, turns to 180 degrees about z
        /// and shrinks to 0.3 scale. Only the move tween's completion carries the sequence on.
        /// </summary>
        private void MoveWeapon()
        {
            float duration = 0.3f;
            Vector3 targetRotate = new Vector3(0, 0, 180);
            Vector3 targetScale = new Vector3(0.3f, 0.3f, 1);
            Vector3 targetPosition = new Vector3(this.mochi.gameObject.transform.localPosition.x, this.mochi.gameObject.transform.localPosition.y - 30, this.mochi.gameObject.transform.localPosition.z);
            var moveWeaponTween = LeanTween.moveLocal(this.weapon.gameObject, targetPosition, duration);
            LeanTween.rotate(this.weapon.gameObject, targetRotate, duration);
            LeanTween.scale(this.weapon.gameObject, targetScale, duration);
            moveWeaponTween.onComplete = () => {
                // The card is hidden and its texture unloaded and cleared. The mochi switches to
                // its normal face, squatting is allowed, and the timer restarts from 0.
                this.weapon.enabled = false;
                if (this.weapon.mainTexture != null) {
                    Unloader.Texture(this.weapon.mainTexture);
                    this.weapon.mainTexture = null;
                }
                this.mochi.mainTexture = Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(SelectAfterEffect.mochiNormalSpriteName);
                this.mochiSquatStandbyFlag = true;
                this.timer = 0;
                this.StartCoroutine(this.ShowBalloon(0.25f));
            };
        }

        /// <summary>
        /// The scale is set to zero height before activation, so the balloon does not show at full
        /// size before it grows to 1 over 0.2 seconds.
        /// </summary>
        private IEnumerator ShowBalloon(float wait)
        {
            yield return new WaitForSeconds(wait);
            this.balloon.gameObject.transform.localScale = new Vector3(1, 0, 1);
            this.balloon.gameObject.SetActive(true);
            var ballonTween = LeanTween.scaleY(this.balloon.gameObject, 1, 0.2f);
            ballonTween.onComplete = this.ShowUIFrame;
        }

        /// <summary>
        /// Reveals the face by tweening its bottom anchor from 29 to -73 over 0.2 seconds while
        /// RemodelMaker's face object is hidden. Once the face is out, the modify button, placed at
        /// (-195, -41), is enabled and slides to y -100, and that tween's completion calls
        /// ToNextState.
        /// </summary>
        private void ShowUIFrame()
        {
            this.modifyButton.gameObject.transform.localPosition = new Vector3(-195, -41, 0);
            this.weaponFace.enabled = true;
            var tween = LeanTween.value(this.weaponFace.gameObject, (v) => {
                this.weaponFace.bottomAnchor.absolute = (int)v;
            }, 29, -73, 0.2f);
            Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.FaceObjectEnable(false);
            tween.onComplete = () => {
                this.modifyButton.enabled = true;
                var mergeTween = LeanTween.moveLocalY(this.modifyButton.gameObject, -100, 0.2f);
                mergeTween.onComplete = this.ToNextState;
                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelMaker.MochiScaleSetup();
            };
        }

        /// <summary>
        /// The last step of the sequence: the status object is shown and
        /// FlagManager.ReinforceReadyFlag is set.
        /// </summary>
        private void ToNextState()
        {
            this.status.gameObject.SetActive(true);
            FlagManager.ReinforceReadyFlag = true;
        }

        #endregion
    }
}
