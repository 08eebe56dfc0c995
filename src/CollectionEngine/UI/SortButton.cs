/*
 * Groups, for the inspector, a button image, its label image and the label sprites.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CollectionEngine.UI
{
	[System.Serializable]
	public class SortButton
	{
		public Image buttonImage;
		public Image buttonLabel;
		public Sprite[] labels;
	}
}
