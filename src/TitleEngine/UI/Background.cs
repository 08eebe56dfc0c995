/*
 * Title background made of three parallax layers, each an animator and a set of images; speeds are
 * copied into the animators on Start, while textures and the fade-in are applied from outside.
 */
using UnityEngine;
using DG.Tweening;

namespace TitleEngine.UI
{
	public class Background : MonoBehaviour
	{
		[SerializeField] Animator statcAnimator;
		[SerializeField] Animator middleAnimator;
		[SerializeField] Animator nearAnimator;

		[SerializeField] UnityEngine.UI.RawImage[] staticImages;
		[SerializeField] UnityEngine.UI.RawImage[] middleImages;
		[SerializeField] UnityEngine.UI.RawImage[] nearImages;

		[SerializeField, Space(10)] float staticSpeed;
		[SerializeField] float middleSpeed;
		[SerializeField] float nearSpeed;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		void Start()
		{
			statcAnimator.speed = staticSpeed;
			middleAnimator.speed = middleSpeed;
			nearAnimator.speed = nearSpeed;
		}

		/// <summary>
		/// Fades every layer in from transparent.
		/// </summary>
		public void ShowFade()
		{
			// Alpha is forced to 0 before each one-second DOTween fade to 1, so a layer that is
			// already visible still restarts from transparent.
			foreach (var images in new[] { staticImages, middleImages, nearImages })
			{
				foreach (var image in images)
				{
					var color = image.color;
					color.a = 0f;
					image.color = color;
					image.DOFade(1f, 1f);
				}
			}
		}

		public void SetTexture(Texture2D staticTop, Texture2D staticBottom, Texture2D middleTop, Texture2D middleBottom, Texture2D nearTop, Texture2D nearBottom)
		{
			// Each layer needs at least four images: indices 0 and 3 take the top texture and 1
			// and 2 the bottom one, in all three layers.
			staticImages[0].texture =
			staticImages[3].texture = staticTop;
			staticImages[1].texture =
			staticImages[2].texture = staticBottom;

			middleImages[0].texture =
			middleImages[3].texture = middleTop;
			middleImages[1].texture =
			middleImages[2].texture = middleBottom;

			nearImages[0].texture =
			nearImages[3].texture = nearTop;
			nearImages[1].texture =
			nearImages[2].texture = nearBottom;
		}
	}
}
