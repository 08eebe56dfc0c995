/*
 * Tap catcher for the drop screen: OnClick sets IsSkip, which the graph actions read and clear.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class DropToucher : MonoBehaviour
	{
		public bool IsSkip
		{
			get;
			set;
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		void OnClick()
		{
			IsSkip = true;
		}
	}
}
