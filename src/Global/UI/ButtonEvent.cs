/*
 * Drives a UI button's animator and sound from press and click messages. The isPress flag picks
 * whether the tap action runs on press-down or on click. The action either plays the taboo sound
 * and trigger, or plays the chosen tap sound, invokes onClick and fires the event trigger.
 * SetTrigger keeps every trigger set in the current frame, so a click that sets both EventTrigger
 * and ClickTrigger plays both.
 */
using Nordatro;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Global.UI
{
    public class ButtonEvent : MonoBehaviour
    {
        static int AnimatorIsTaboo = Animator.StringToHash("IsTaboo");
        static int AnimatorDownTrigger = Animator.StringToHash("DownTrigger");
        static int AnimatorUpTrigger = Animator.StringToHash("UpTrigger");
        static int AnimatorClickTrigger = Animator.StringToHash("ClickTrigger");
        static int AnimatorEventTrigger = Animator.StringToHash("EventTrigger");
        static int AnimatorTabooTrigger = Animator.StringToHash("TabooTrigger");

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private ButtonSound soundEffect;

        [SerializeField]
        private bool isTaboo;

        [SerializeField]
        private bool isPress;

        [SerializeField]
        [Space(10)]
        private UnityEvent onClick;

        /// <summary>
        /// Frame count of the last SetTrigger call, used to tell whether triggers already set in
        /// this frame should be kept.
        /// </summary>
        int triggerFlame;

        /// <summary>
        /// Graphic fetched on first use by SetColor, SetMaterial or SetImage; each of them does
        /// nothing when the object has no MaskableGraphic.
        /// </summary>
        MaskableGraphic btnImage;

        public bool IsTaboo { get { return isTaboo; } }

        public bool IsActive { get { return gameObject.activeSelf; } }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// The flag is stored even when the animator is missing or inactive, so TapAction still
        /// sees it; only the animator's IsTaboo bool is skipped then.
        /// </summary>
        public void SetTaboo(bool value)
        {
            isTaboo = value;
            SetBool(AnimatorIsTaboo, value);
        }

        public void SetColor(Color color)
        {
            if (btnImage == null)
            {
                btnImage = GetComponent<MaskableGraphic>();
            }

            if (btnImage != null)
            {
                btnImage.color = color;
            }
        }

        public void SetMaterial(Material material)
        {
            if (btnImage == null)
            {
                btnImage = GetComponent<MaskableGraphic>();
            }

            if (btnImage != null)
            {
                btnImage.material = material;
            }
        }
        /// <summary>
        /// Puts the sprite on the button's Image, and sizes the Image to it when nativeSize is set.
        /// </summary>
        public void SetImage(Sprite sprite, bool nativeSize)
        {
            if (btnImage == null)
            {
                btnImage = GetComponent<MaskableGraphic>();
            }

            // Only an Image takes a sprite; any other graphic is left unchanged.
            var image = btnImage as Image;
            if (image != null)
            {
                image.sprite = sprite;
                if (nativeSize)
                {
                    image.SetNativeSize();
                }
            }
        }

        /// <summary>
        /// With isPress set, the tap action fires here on press-down, and the later click only
        /// plays ClickTrigger.
        /// </summary>
        void OnPress(bool isDown)
        {
            if (isDown)
            {
                if (isPress)
                {
                    TapAction();
                }

                SetTrigger(AnimatorDownTrigger);
            }
            else
            {
                SetTrigger(AnimatorUpTrigger);
            }
        }

        /// <summary>
        /// With isPress clear, the tap action fires here; its EventTrigger and this ClickTrigger
        /// are set in the same frame, and both stay set.
        /// </summary>
        void OnClick()
        {
            if (isPress == false)
            {
                TapAction();
            }

            SetTrigger(AnimatorClickTrigger);
        }

        public void TapAction()
        {
            if (isTaboo)
            {
                SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
                SetTrigger(AnimatorTabooTrigger);
            }
            else
            {
                switch (soundEffect)
                {
                    case ButtonSound.TapBack:
                        SoundController.PlaySE(Nordatro.Sound.SE.TapBack);
                        break;
                    case ButtonSound.TapNext:
                        SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
                        break;
                    default:
                        break;
                }

                onClick.Invoke();
                SetTrigger(AnimatorEventTrigger);
            }
        }

        /// <summary>
        /// Sets the Trigger parameter whose hash matches and, on the first call of a frame only,
        /// resets every other trigger; later calls in the same frame add their trigger without
        /// clearing earlier ones. Example: TapAction sets EventTrigger in frame 50 and resets
        /// ClickTrigger; OnClick then sets ClickTrigger in frame 50, and EventTrigger is kept.
        /// </summary>
        private void SetTrigger(int hash)
        {
            if (animator == null || !animator.isActiveAndEnabled) return;

            var parameters = animator.parameters;
            foreach (var parameter in parameters)
            {
                if (parameter.type == AnimatorControllerParameterType.Trigger)
                {
                    if (parameter.nameHash == hash)
                    {
                        animator.SetTrigger(parameter.nameHash);
                    }
                    else if(triggerFlame != Time.frameCount)
                    { 
                        animator.ResetTrigger(parameter.nameHash);
                    }
                }
            }
            // Recorded after the loop, so the check above compares against the previous call.
            triggerFlame = Time.frameCount;
        }

        private void SetBool(int hash, bool value)
        {
            if (animator == null || !animator.isActiveAndEnabled) return;

            var parameter = Array.Find(animator.parameters, p => p.nameHash == hash);
            if (parameter != null &&
                parameter.type == AnimatorControllerParameterType.Bool)
            {
                animator.SetBool(parameter.nameHash, value);
            }
            // Unless some trigger hashes to 0, this sets nothing: it only clears triggers left
            // from earlier frames and marks the current frame.
            SetTrigger(0);
        }
    }
}
