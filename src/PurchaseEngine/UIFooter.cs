/*
 * Footer component whose only behaviour is showing or hiding its own GameObject.
 */
using UnityEngine;
using Nordatro;

namespace	PurchaseEngine
{
	public class UIFooter : MonoBehaviour
	{
		public void SetActive (bool value)
		{
			this.gameObject.SetActive (value);
		}
	}
}
