/*
 * Shows or hides the campaign and resetMarathon entries of a menu grid and then relays the grid
 * out.
 */
using UnityEngine;
using System.Collections;

namespace Global.UI
{
	public class MenuButtons : MonoBehaviour 
	{
		[SerializeField] private GameObject news;
		[SerializeField] private GameObject present;
		[SerializeField] private GameObject item;
		[SerializeField] private GameObject status;
		[SerializeField] private GameObject garage;
		[SerializeField] private GameObject story;
		[SerializeField] private GameObject soul;
		[SerializeField] private GameObject dictionary;
		[SerializeField] private GameObject campaign;
		[SerializeField] private GameObject resetMarathon;
		[SerializeField] private GameObject option;
		[SerializeField] private GameObject help;
		[SerializeField] private UIGrid grid;

		public IEnumerator MenuActive(bool serialValue, bool marathonValue)
		{
			// Rows are 110 high when either extra entry is shown and 130 otherwise.
			this.grid.cellHeight = (serialValue || marathonValue) ? 110 : 130;
			this.campaign.SetActive(serialValue);
			this.resetMarathon.SetActive(marathonValue);
			// Waits until the end of the frame so the activation changes take effect before the
			// grid repositions; callers must run this as a coroutine.
			yield return new WaitForEndOfFrame();
			this.grid.repositionNow = true;
		}
	}
}
