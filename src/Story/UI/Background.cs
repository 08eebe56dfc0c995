/*
 * Draws the story background with two RawImages so that one material can cross-fade over another
 * using DOTween. Show resets to the first image alone, Switch fades in whichever image is hidden
 * on top of the visible one, and Hide fades both out.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Story.UI
{
    public class Background : MonoBehaviour
    {
        [SerializeField]
        private RawImage image1;
        [SerializeField]
        private RawImage image2;

        public Background()
        {
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
        public void Show(float time, Material mat, Action onComplete)
        {
            image1.gameObject.SetActive(true);
             image2.gameObject.SetActive(false);
            image1.texture = mat.GetLuminanceTex();
            image1.material = mat;
            image1.SetNativeSize();

            // A time of zero or less sets full opacity and calls onComplete synchronously instead
            // of tweening.
            if (0 < time)
            {
                Color c = Color.white;
                c.a = 0;
                image1.color = c;
                Tweener tweener = image1.DOFade(1, time);
                if (onComplete != null)
                {
                    tweener.OnComplete(() => onComplete());
                }
            }
            else
            {
                image1.color = Color.white;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        public void Hide(float time, Action onComplete)
        {
            // Only the first image's fade reports completion; both images fade over the same time.
            image1.DOFade(0, time).OnComplete(() => onComplete());
            image2.DOFade(0, time);
        }
        public void Switch(float time, Material mat, Action onComplete)
        {
            RawImage front = null;
            RawImage back = null;
            // The hidden image becomes the front: right after Show, image2 is picked, and because
            // the old image is deactivated when the fade ends, the next Switch picks image1, so
            // the two alternate.
            if(image1.gameObject.activeSelf)
            {
                front = image2;
                back = image1;
            }
            else
            {
                front = image1;
                back = image2;
            }
            front.gameObject.SetActive(true);
            // Moving it to the last sibling makes it draw above the other image.
            front.transform.SetAsLastSibling();
            front.texture = mat.GetLuminanceTex();
            front.material = mat;
            front.SetNativeSize();

            Color c = Color.white;
            c.a = 0;
            front.color = c;
            front.DOFade(1, time).OnComplete(()=>
                {
                    back.gameObject.SetActive(false);
                    onComplete();
                });
        }
    }
}
