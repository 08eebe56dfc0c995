/*
 * Shows one row of stamp buttons. Setup fills each button from the matching array slot and hides
 * it when the slot is null or past the end of the array. Update polls every button each frame, so
 * images appear as soon as they load.
 */
namespace WarRoom.UI
{
	using UnityEngine;

	public class StampItem : MonoBehaviour
	{
		#region 編集用フィールド

		[SerializeField]
		private StampButton[] stamps;

		#endregion

		public void Setup(Model.Stamp[] array)
		{
			for (var i = 0; i < this.stamps.Length; i++)
			{
				// The buttons are activated before Setup, because UpdateImage only fills a button
				// whose object is active.
				if (i < array.Length && array[i] != null)
				{
					this.stamps[i].SetActive(true);
					this.stamps[i].Setup(array[i]);
				}
				else
				{
					this.stamps[i].SetActive(false);
				}
			}
		}

		private void Update()
		{
			for (var i = 0; i < this.stamps.Length; i++)
			{
				this.stamps[i].UpdateImage();
			}
		}
	}
}
