/*
 * Header component that only shows or hides the GameObject it is attached to.
 */
using UnityEngine;
using Nordatro;

namespace PurchaseEngine
{
	/// <summary>
	/// UIHeaderスクリプト
	/// </summary>
	public class UIHeader : MonoBehaviour
	{
		public void SetActive (bool value)
		{
			this.gameObject.SetActive (value);
		}
	}
}
