using UnityEngine;
using System.Collections;

namespace TitleEngine.UI {
	public class CompanyLogo : MonoBehaviour {
		[SerializeField] Animator animator;
		[SerializeField] UnityEngine.UI.RawImage logoImage;

		public void SetActive(bool value) {
			this.gameObject.SetActive(value);
		}

		public void SetTexture(Texture2D texture) {
			logoImage.texture = texture;
		}

        public IEnumerator Play() {
            this.animator.Play("Show");
            var info = this.animator.GetCurrentAnimatorStateInfo(0);
            // Waits until the Show state is active and has played past one full cycle.
            while (!info.IsName("Show") || info.normalizedTime <= 1f) {
                yield return null;
                info = this.animator.GetCurrentAnimatorStateInfo(0);
            }
        }
	}
}
