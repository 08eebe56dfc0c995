/*
 * Scrolls a background leftward at 20 units per second by moving a parent transform, looping by
 * jumping forward one image width. The second image is moved ahead or behind to cover the gap as
 * the position wraps. GuardColor tints every listed image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class ScrollBackground : MonoBehaviour
	{
		[SerializeField]
		RectTransform mover;

		[SerializeField]
		RectTransform image1;

		[SerializeField]
		RectTransform image2;

		[SerializeField, Space(8)]
		Image[] images;

		[SerializeField]
		Color guardColor;

		[SerializeField]
		Vector2 imageSize;

		float total = 0f;

		Vector2 position;

		public Vector2 ImageSize{ get{ return imageSize; } }

		void Awake()
		{
			position = ( Vector2 )new Vector3(total, 0f);

			mover.anchoredPosition = position;
		}

		void Update()
		{
			total -= 20 * Time.deltaTime;

			if (total < -ImageSize.x)
			{
				// The overshoot is kept: with width 100, total -101 becomes 99.
				total = ImageSize.x + (total + ImageSize.x);

				position.x = -ImageSize.x;
				image2.anchoredPosition = position;
			}
			if (total < 0f)
			{
				// Moves the second image to the right only once per loop, after the wrapped
				// position falls below zero again.
				if (image2.anchoredPosition.x < 0f)
				{
					position.x = ImageSize.x;
					image2.anchoredPosition = position;
				}
			}

			position.x = total;

			mover.anchoredPosition = position;
		}

		public void GuardColor(bool isGuard)
		{
			// Without guard, images go to mid-grey.
			var color = isGuard ? guardColor : new Color( 0.5f, 0.5f, 0.5f, 1f );

			foreach( var image in images )
			{
				image.color = color;
			}
		}
	}
}
