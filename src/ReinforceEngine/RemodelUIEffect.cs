/*
 * Plays the remodel effect on the mochi. InitSetup hides the lightning and smoke, resets the mochi
 * sprite and anchors, loads the Buff effect and places it below the lightning, then calls its
 * callback. FirstAnimation enables the receiver and starts a chain of coroutines and tween
 * callbacks. In that chain the screen behind the mochi fades to black, the lightning and buff
 * effect play, the screen fades back while smoke rises, and the mochi squats and bounces. At the
 * bounce it starts the inherited callback coroutine and disables the receiver.
 */
namespace ReinforceEngine
{
    using UnityEngine;
    using System.Collections;
    using Menu;
    using DG.Tweening;
    using Nordatro;
    using Global;

    public class RemodelUIEffect : UIEffect
    {
        /// <summary>
        /// Sprite keys used in order: default at reset, thunder during the lightning, black normal
        /// after the screen fades back, and black gba at the final bounce.
        /// </summary>
        const string mochiDefaultName = "mochi_enhance_nomal";
        const string mochiEffectedName = "mochi_modify_thunder";
        const string mochiBlackName = "mochi_modify_normal";
        const string mochiBlackGba = "mochi_modify_gba";

        [SerializeField] UI2DSpriteAnimation lightning;
        [SerializeField] UITexture mochi, mochiScreen, smoke;
        [SerializeField] AnimationCurve gbaCurve;
        [SerializeField] GameObject remodelEffectReceiver;

        IEnumerator rootCoroutine;

        void InitObjects()
        {
            lightning.gameObject.SetActive(false);
            smoke.gameObject.SetActive(false);
        }

        public void InitMochi()
        {
            mochi.mainTexture = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(mochiDefaultName);

            // The anchors are cleared so the -75 y position is applied directly, and then the
            // widget is anchored to its parent again.
            mochi.SetAnchor((Transform)null);
            mochi.transform.localPosition = new Vector3(mochi.transform.localPosition.x, -75f, 0f);
            mochi.SetAnchor(mochi.transform.parent);

            // Top and bottom tween to 17 and -167 over 0.2 s, a final height of 184, while left
            // and right are set at once.
            LeanTween.value(gameObject, (float v) => { mochi.bottomAnchor.absolute = (int)v; }, mochi.bottomAnchor.absolute, -167, 0.2f);
            LeanTween.value(gameObject, (float v) => { mochi.topAnchor.absolute = (int)v; }, mochi.topAnchor.absolute, 17, 0.2f);

            mochi.leftAnchor.absolute = -252;
            mochi.rightAnchor.absolute = 0;

            // The screen starts transparent because MochiScreenBlackOut fades it from 0 to 1.
            mochiScreen.alpha = 0;
        }
        void SmokeStandby()
        {
            smoke.alpha = 0f;
            smoke.gameObject.SetActive(true);
        }

        public override void FirstAnimation()
        {
            remodelEffectReceiver.SetActive(true);

            // Starts with no delay; the rest of the sequence is driven by tween callbacks and
            // nested coroutines.
            rootCoroutine = MochiScreenBlackOut(0f);
            StartCoroutine(rootCoroutine);
        }

        public override IEnumerator InitSetup(System.Action callback)
        {
            InitObjects();
            InitMochi();

            // The "effect_m" Buff effect must be loaded into effectList before EffectObjectSetup
            // reads it by type.
            yield return StartCoroutine(EffectSetup(UIEffect.EffectType.Buff, "effect_m"));
            yield return StartCoroutine(EffectObjectSetup());

            callback();
        }

        //エフェクトの配置と大きさをセットする
        IEnumerator EffectObjectSetup()
        {
            // Set on the inherited field just before MakeEffectObject is called with the Buff
            // effect.
            magnification = 3;

            GameObject buff = effectList[EffectType.Buff];


            Vector3 lightningPosition = lightning.transform.localPosition;
            // The buff effect sits 50 units below the lightning, so a lightning at (0, 100) puts
            // it at (0, 50).
            Vector3 buffPosition = new Vector3(lightningPosition.x, lightningPosition.y - 50f, lightningPosition.z);

            Debug.Log(buff);
            MakeEffectObject(buff, buffPosition, UIEffect.EffectType.Buff);

            yield return null;
        }

        IEnumerator MochiScreenBlackOut(float wait)
        {
            yield return new WaitForSeconds(wait);

            //もちうしろのまっくろ
            var tween = LeanTween.value(gameObject, (float v) => { mochiScreen.alpha = v; }, 0f, 1f, 0.3f);
            tween.onComplete = () =>
            {
                // The lightning starts 0.1 s after the screen is fully black.
                StartCoroutine(MochiEffected(0.1f));
            };
        }

        IEnumerator MochiEffected(float wait)
        {
            yield return new WaitForSeconds(wait);

            //いなづま
            lightning.gameObject.SetActive(true);
            mochi.gameObject.SetActive(true);

            mochi.mainTexture = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(mochiEffectedName);

            // The lambda given to PlayAnimation stages the smoke at alpha 0, hides the lightning
            // and fades the screen out. When the fade ends, the black sprite shows, the smoke
            // fades in, and BlackMochiGba starts 0.3 s later.
            StartCoroutine(PlayAnimation(UIEffect.EffectType.Buff, 0f, () =>
            {
                SmokeStandby();
                lightning.gameObject.SetActive(false);

                var tween = LeanTween.value(gameObject, (float v) => { mochiScreen.alpha = v; }, 1f, 0f, 0.3f);
                tween.onComplete = () =>
                {
                    mochi.mainTexture = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(mochiBlackName);

                    LeanTween.value(gameObject, (float v) => { smoke.alpha = v; }, 0f, 1f, 0.2f);
                    StartCoroutine(BlackMochiGba(0.3f));
                };
            }));
        }

        IEnumerator BlackMochiGba(float wait)
        {
            yield return new WaitForSeconds(wait);

            // The top anchor moves +55, then -110, then +220 along gbaCurve, so a top of t goes to
            // t+55, then t-55, then toward t+165; the (int) cast truncates each step.
            const float squatRange = 110f;

            mochi.MakePixelPerfect();
            LTDescr squat1 = LeanTween.value(gameObject, (float v) => { mochi.topAnchor.absolute = (int)v; }, mochi.topAnchor.absolute, mochi.topAnchor.absolute + (squatRange / 2f), 0.25f);
            squat1.onComplete = () =>
            {
                // The smoke fades out over 0.6 s while the downward squat runs.
                LeanTween.value(gameObject, (float v) => { smoke.alpha = v; }, 1f, 0f, 0.6f);

                LTDescr squat2 = LeanTween.value(gameObject, (float v) => { mochi.topAnchor.absolute = (int)v; }, mochi.topAnchor.absolute, mochi.topAnchor.absolute - squatRange, 0.25f);
                squat2.onComplete = () =>
                {
                    mochi.mainTexture = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(mochiBlackGba);

                    // The end callback and the receiver shutdown run in the same step that starts
                    // this bounce, so they do not wait for the bounce to finish.
                    LTDescr gbaBounce = LeanTween.value(gameObject, (float v) => { mochi.topAnchor.absolute = (int)v; }, mochi.topAnchor.absolute, mochi.topAnchor.absolute + squatRange * 2f, 0.25f);

                    gbaBounce.animationCurve = gbaCurve;

                    //エフェクト終了のコールバック
                    StartCoroutine(callback);
                    remodelEffectReceiver.SetActive(false);

                };
            };
        }

        /// <summary>
        /// Repeats the reset done by InitSetup without loading or placing the effect.
        /// </summary>
        public void UiInit()
        {
            InitObjects();
            InitMochi();
        }
    }
}
