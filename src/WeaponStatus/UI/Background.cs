/*
 * Drives the background through the "ColorNum" integer of its animator. A value of -1 hides it and
 * 0 is the default colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WeaponStatus.UI
{
    /// <summary>
    /// 扇背景.
    /// UIAnimator制御用.
    /// </summary>
    public class Background : MonoBehaviour
    {
        [SerializeField]
        Animator    animator    = null;
		
        [SerializeField]
        RawImage    imageBG     = null;


        public Animator Animator { get { return animator; } }

        public void SetActive (bool value)
        {
            this.gameObject.SetActive(value);
            if (value) {
                // Activating always starts hidden at -1 until SetMaterial or ResetColor sets a
                // colour.
                SetHide();
            }
        }

        public void SetHide ()
        {
            this.animator.SetInteger("ColorNum", -1);
        }

        public void ResetColor ()
        {
            this.animator.SetInteger("ColorNum", 0);
        }

		public void SetMaterial (Material material)
		{
			this.imageBG.material = material;
			// The RawImage shows the material's luminance texture at its native size, and the
			// colour goes back to 0.
			this.imageBG.texture = material.GetLuminanceTex();
			this.imageBG.SetNativeSize();

			ResetColor();
		}

        public void SwitchColor ()
        {
            // Cycles 0, 1, 2 and back to 0. From the hidden -1 it moves to 0.
            int	num = this.animator.GetInteger("ColorNum") + 1;
            if (2 < num) { num = 0; }
            this.animator.SetInteger("ColorNum", num);
        }
		
	}
}
