/*
 * Fades a splash image in from a material and back out with DOTween, and records taps in Touched
 * for the caller to poll.
 */
using DG.Tweening;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace TitleEngine.UI
{
    public class SplashScreen : MonoBehaviour
    {
        [SerializeField]
        RawImage image;

        public bool Touched { get; set; }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Alpha is set to zero before the 0.3 s fade so the image starts invisible, and the
        /// returned tween lets callers wait for it. Hide only fades, so the object stays active.
        /// </summary>
        public Tween Show(Material mat)
        {
            SetActive(true);
            image.material = mat;
            image.texture = mat.GetLuminanceTex();
            image.SetNativeSize();
            image.color = new Color(1, 1, 1, 0);

            return image.DOFade(1, 0.3f);
        }

        public Tween Hide()
        {
            return image.DOFade(0, 0.3f);
        }

        public void OnClick()
        {
            Touched = true;
        }
    }
}
