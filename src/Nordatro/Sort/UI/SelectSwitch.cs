/*
 * Three-state button that shows one sprite per Switch value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.Sort.UI
{
	public class SelectSwitch : MonoBehaviour
	{
		[SerializeField] private Image buttonImage = default;

		[Space(10)]
		[SerializeField] private Sprite noneButton = default;
		[SerializeField] private Sprite onButton = default;
		[SerializeField] private Sprite offButton = default;
		
		public void SetType(Switch value)
		{
			switch (value)
			{
			case Switch.On: buttonImage.sprite = onButton; break;
			case Switch.Off: buttonImage.sprite = offButton; break;
			// Any value other than On or Off, including None, shows the none sprite.
			default: buttonImage.sprite = noneButton; break;
			}
			buttonImage.SetNativeSize();
		}
	}
}
