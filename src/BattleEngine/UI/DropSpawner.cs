/*
 * Drops ruby and sapphire pickups on a UI canvas and flies them into their absorber targets,
 * stepping each drop's iterator by hand instead of through StartCoroutine. SpawnRuby and
 * SpawnSapphire build a DropTween iterator, register it through AddEvent and play a drop sound.
 * AddEvent wraps the iterator in a handler on TriggerEvent, and Update fires that event once per
 * frame, so every live drop advances one step per frame. Count tracks how many drops are still
 * running, and each drop's onComplete runs when its iterator ends or throws. SetActive and FadeOut
 * control the whole layer through its CanvasGroup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CanvasGroup = UnityEngine.CanvasGroup;
using UnityEngine.UI;
using PathologicalGames;
using DG.Tweening;
using Nordatro;
using Sound = Nordatro.Sound;

namespace BattleEngine.UI
{
    public class DropSpawner : MonoBehaviour
    {
        [SerializeField]
        SpawnPool pool;
        [SerializeField]
        CanvasGroup canvasGroup;
        [SerializeField, Space(5)]
        Transform rubyPrefab;
        [SerializeField]
        Transform sapphirePrefab;
        [SerializeField, Space(5)]
        Transform rubyAbsorber;
        [SerializeField]
        float rubyAbsorbSpeed;
        [SerializeField]
        Transform sapphireAbsorber;
        [SerializeField]
        float sapphireAbsorbSpeed;
        /// <summary>
        /// Goes up by one for each registered drop and down by one when that drop ends or throws.
        /// </summary>
        public int Count { get; set; }

        delegate void TriggerHandler();

        /// <summary>
        /// Starts with an empty lambda, so Update can invoke it with no null check while no drop is
        /// active.
        /// </summary>
        event TriggerHandler TriggerEvent = () => { };

        /// <summary>
        /// The handlers run from here, so drops only advance while this GameObject is active;
        /// deactivating it pauses them mid-flight.
        /// </summary>
        void Update()
        {
            TriggerEvent();
        }

        /// <summary>
        /// Alpha is put back to 1 so a layer faded by FadeOut shows again when it is next
        /// activated.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            canvasGroup.alpha = 1f;
        }
        public void FadeOut(float time, TweenCallback onComplete)
        {
            canvasGroup.DOFade(0f, time).OnComplete(onComplete);
        }

        public void SpawnSapphire(Vector3 position, float scale, System.Action onComplete)
        {
            IEnumerator drop = DropTween(sapphirePrefab, position, scale, Sound.SE.BukiMaryokuRecovery);
            AddEvent(drop, onComplete);

            SoundController.PlaySE(Sound.SE.EmeraldDrop);
        }
        public void SpawnRuby(Vector3 position, float scale, System.Action onComplete)
        {
            IEnumerator drop = DropTween(rubyPrefab, position, scale, Sound.SE.SkillPointGet);
            AddEvent(drop, onComplete);

            SoundController.PlaySE(Sound.SE.RubyDrop);

        }
        /// <summary>
        /// handle is declared before it is assigned so the lambda can refer to itself and
        /// unsubscribe. Each call advances drop by one step. When MoveNext returns false, the drop
        /// is counted out, removed from TriggerEvent and onComplete runs. An exception takes the
        /// same exit after its stack trace is logged, so a throwing iterator is still removed and
        /// its callback still called. Removing a handler while TriggerEvent is being invoked
        /// doesn't disturb the current frame, because delegates are immutable.
        /// </summary>
        void AddEvent(IEnumerator drop, System.Action onComplete)
        {
            Count++;
            TriggerHandler handle = null;
            handle = () =>
            {
                try
                {
                    if (!drop.MoveNext())
                    {
                        Count--;
                        TriggerEvent -= handle;
                        if (onComplete != null)
                        {
                            onComplete();
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogFormat("TriggerHandlerError : {0}", e.StackTrace);
                    Count--;
                    TriggerEvent -= handle;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                }
            };
            TriggerEvent += handle;
        }
        /// <summary>
        /// Runs one drop over many frames: a fall with sideways spread, an optional shine, the
        /// flight to the absorber, then a flash and despawn. Each yield return null waits one
        /// handler call, which is one frame.
        /// </summary>
        IEnumerator DropTween(Transform prefab, Vector3 position, float scale, Sound.SE sound)
        {
            // This spawner's own rect bounds the spread and gives the local space for absorber
            // positions.
            RectTransform _transform = transform as RectTransform;
            RectTransform trans = pool.Spawn(prefab) as RectTransform;
            // position is in world space; the bottom-centre pivot lands the drop on its base.
            trans.position = position;
            trans.localScale = Vector3.one * scale;
            trans.localRotation = Quaternion.identity;
            trans.pivot = new Vector2(0.5f, 0f);

            Animator animator = trans.GetComponent<Animator>();
            animator.Play("Wait", 0, 0f);

            Image image = trans.GetComponent<Image>();
            Color color = new Color(0.5f, 0.5f, 0.5f, 0f);
            image.color = color;

            // The sideways range equals the drop's distance from local Y 0, clamped to this rect.
            // Example: spawned at local (50, -120) in a rect spanning -300 to 300, range is 120
            // and the landing X is picked between -70 and 170.
            Vector3 localPos = trans.localPosition;
            float range = Mathf.Abs(localPos.y);
            float min = Mathf.Max(_transform.rect.xMin, trans.localPosition.x - range);
            float max = Mathf.Min(_transform.rect.xMax, trans.localPosition.x + range);
            float posX = Random.Range(min, max);

            DG.Tweening.Sequence sequence = DOTween.Sequence();
            sequence.Append(image.DOFade(1f, 0.2f));
            // Y falls to 0 with a bounce ease over 1 second while X slides to posX; the image
            // fades in during the first 0.2 seconds.
            sequence.Join(trans.DOLocalMoveY(0f, 1f).SetEase(Curve.DropBoundEase));
            sequence.Join(trans.DOLocalMoveX(posX, 1f));
            sequence.Play();

            // The iterator stays at this point until the sequence stops playing.
            while (sequence.IsPlaying())
            {
                yield return null;
            }

            // Aura
            if (0 < animator.layerCount)
            {
                // Runs only if the Animator has a layer; the drop then waits frame by frame until
                // layer 0 leaves the Shine state.
                animator.Play("Shine", 0, 0f);
                AnimatorStateInfo animInfo;
                do
                {
                    yield return null;
                    animInfo = animator.GetCurrentAnimatorStateInfo(0);
                }
                while (animInfo.IsName("Shine"));
            }

            // Absorb
            float delta = 0f;
            // These defaults remain only if neither branch below picks an absorber; with absorber
            // null the flight loop is skipped.
            float absorbSpeed = 300f;
            Transform absorber = null;
            // A centred pivot makes the spin below turn the drop around its middle rather than its
            // base.
            trans.pivot = new Vector2(0.5f, 0.5f);
            if (rubyPrefab == prefab)
            {
                absorber = rubyAbsorber;
                absorbSpeed = rubyAbsorbSpeed;
            }
            else if (sapphirePrefab = prefab)
            {
                absorber = sapphireAbsorber;
                absorbSpeed = sapphireAbsorbSpeed;
            }
            // The target is read again every frame, so a moving absorber is followed. Each frame
            // the drop moves at most absorbSpeed * deltaTime units and stops once it is within 20
            // units. Example: at speed 600 and 60 fps it moves 10 units a frame, so a drop 225
            // units away needs 21 frames.
            while (absorber != null)
            {
                Vector3 targetPos = _transform.InverseTransformPoint(absorber.position);
                delta = Vector3.Distance(trans.localPosition, targetPos);
                if (delta < 20f)
                {
                    break;
                }

                delta = Mathf.Min(delta, absorbSpeed * Time.deltaTime);
                Vector3 direction = targetPos - trans.localPosition;
                direction = direction.normalized;
                trans.localPosition += direction * delta;
                // Spins one full turn clockwise per second while flying.
                trans.Rotate(0f, 0f, -360f * Time.deltaTime);

                yield return null;
            }

            // Final flash: the drop tints white while fading to transparent and grows to 1.5 times
            // its size in 0.1 seconds, with the pickup sound starting at the same time.
            color = new Color(1f, 1f, 1f, 0f);
            sequence = DOTween.Sequence();
            sequence.Append(image.DOColor(color, 0.1f));
            sequence.Join(trans.DOScale(trans.localScale * 1.5f, 0.1f));
            sequence.Play();
            SoundController.PlaySE(sound);

            while (sequence.IsPlaying())
            {
                trans.Rotate(0f, 0f, -360f * Time.deltaTime);
                yield return null;
            }

            // After the despawn the iterator ends, which lets AddEvent count the drop out and run
            // onComplete.
            pool.Despawn(trans);
        }
    }
}
