/*
 * Toggles its own GameObject and gives other code access to the white mask it holds.
 */
namespace QuestEngine.UI
{
	using Global.UI;
	using Nordatro;
	using Model;
	using Task;
	using UnityEngine;

	public class Receiver : MonoBehaviour
	{
		[SerializeField]
		private WhiteMask whiteMask;

		public WhiteMask WhiteMask
		{
			get
			{
				return whiteMask;
			}
		}


		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}
	}
}
