/*
 * Gives access to the shop's three scrolling grids and controls their shared scroll camera:
 * EnbaleCamera toggles the camera's object and ResetCamera returns it to its local origin.
 */
using Nordatro.UI;
using UnityEngine;

namespace ShopEngine.UI
{
	[SelectionBase]
	public class ScrollCanvas : MonoBehaviour 
	{
		[SerializeField]
		private Transform scrollCamera;
		[SerializeField]
		private ItemGrid itemGrid;
		[SerializeField]
		private GirlGrid girlGrid;
		[SerializeField]
		private PortalGrid portalGrid;

		public ItemGrid ItemGrid { get { return itemGrid; } }
		public GirlGrid GirlGrid { get { return girlGrid; } }
		public PortalGrid PortalGrid { get { return portalGrid; } }

		public void EnbaleCamera(bool value)
		{
			scrollCamera.gameObject.SetActive(value);
		}

		public void ResetCamera()
		{
			scrollCamera.localPosition = Vector3.zero;
		}
	}
}
