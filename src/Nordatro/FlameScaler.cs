/*
 * Every frame, also in the editor, sizes this RectTransform to the child's size plus a margin on
 * the selected axes.
 */
using UnityEngine;

namespace Nordatro
{
	[ExecuteInEditMode()]
	public class FlameScaler : MonoBehaviour 
	{
		[SerializeField]
		private RectTransform thisRect;

		[SerializeField]
		private RectTransform childRect;

		//マージン設定
		[SerializeField]
		private Vector2 margin;

		//横幅と縦幅どちらを適用するか
		[SerializeField]
		private bool isWidth;
		[SerializeField]
		private bool isHeight = true;

		//計算に必要な仮枠
		private Vector2 delta;
		private float width;
		private float height;

		void Start()
		{
		}
		
		void Update()
		{
			// Does nothing until both rects are assigned.
			if (thisRect == null || childRect == null)
			{
				return;
			}

			delta = thisRect.sizeDelta;
			width = delta.x;
			height = delta.y;

			//横幅に関係のある場合
			if (isWidth)
			{
				width = childRect.sizeDelta.x + margin.x;
			}
			//縦幅に関係のある場合
			if (isHeight)
			{
				height = childRect.sizeDelta.y + margin.y;
			}

			// Writes only when a size differs: a 200-high child with margin 20 sets height 220
			// once, and later frames leave it alone.
			if (delta.x != width || delta.y != height)
			{
				delta.x = width;
				delta.y = height;
				thisRect.sizeDelta = delta;
			}
		}
	}
}
