/*
 * Holds the drag camera and the weapon and job lists. ResetCamera returns the camera to its local
 * origin, and EnableCamera toggles the camera's object.
 */
using UnityEngine;

namespace CollectionEngine.UI
{
	public class ScrollCanvas : MonoBehaviour
	{
		[SerializeField] GameObject dragCamera;
		[SerializeField] WeaponList weaponList;
		[SerializeField] JobList jobList;
		
		public WeaponList Weapon { get { return weaponList; } }
		public JobList Job { get { return jobList; } }

		public void EnableCamera(bool value) { dragCamera.SetActive(value); }
		public void ResetCamera() { dragCamera.transform.localPosition = Vector3.zero; }
	}
}
