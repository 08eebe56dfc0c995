/*
 * Shows one record pair: a count label and a class sprite sized to its pixels, then lays the table
 * out again.
 */
using UnityEngine;

namespace StatusEngine 
{
	public class ClassPair : MonoBehaviour 
	{
		[SerializeField] UI2DSprite titleSprite;
		[SerializeField] UILabel count;
		[SerializeField] UITable countTable;

		public void Setup(int _count, Sprite sprite)
		{
			count.text = _count.ToString ();
			titleSprite.sprite2D = sprite;
			titleSprite.MakePixelPerfect ();
			countTable.repositionNow = true;
		}
	}
}
