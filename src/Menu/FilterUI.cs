/*
 * Slides the root panel along local x with LeanTween over 0.2 seconds and switches the sort camera
 * and receiver on or off around the slide.
 */
using UnityEngine;

namespace Menu
{
    public class FilterUI : MonoBehaviour
    {
        [SerializeField]
        GameObject rootObject;
        [SerializeField]
        Camera sortCamera;
        [SerializeField]
        GameObject sortReceiver;
        [SerializeField]
        float moveTo;
        [SerializeField]
        float moveFrom;

        float time = 0.2f;

        public void RootActive(bool value)
        {
            rootObject.SetActive(value);
        }

        public void TweenOn()
        {
            // The camera and receiver are enabled before the slide starts, so they are active
            // while the panel moves in.
            sortCamera.gameObject.SetActive(true);
            sortReceiver.SetActive(true);
            LeanTween.moveLocalX(rootObject, moveTo, time);
        }

        public void TweenOff()
        {
            LTDescr tween = LeanTween.moveLocalX(rootObject, moveFrom, time);
            // They are switched off only when the slide out completes, so they stay active during
            // the animation.
            tween.onComplete = () => {
                sortCamera.gameObject.SetActive(false);
                sortReceiver.SetActive(false);
            };
        }
    }
}
