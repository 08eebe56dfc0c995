/*
 * Holds serialized references to an attention object, an image, and the open and closed box sprite
 * arrays; it declares nothing else.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HomeEngine.UI
{
	public class PresentBox : MonoBehaviour 
	{
		[SerializeField] private GameObject attention;
		[SerializeField] private Image image;
		[SerializeField] private Sprite[] openBox;
		[SerializeField] private Sprite[] closeBox;
	}
}
