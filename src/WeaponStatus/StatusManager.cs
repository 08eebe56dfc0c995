using UnityEngine;
using LegacyNodeCanvas.StateMachines;
using Nordatro;

namespace WeaponStatus
{
	/// <summary>
	/// Static entry point to the weapon detail screen; all accessors go through the singleton
	/// Instance.
	/// </summary>
	public class StatusManager : SingletonMonoBehaviour<StatusManager> 
	{
		[SerializeField] bool isDebug;
		[SerializeField] bool isActive;

		[SerializeField, Space(10)] FSMOwner owner;
		[SerializeField] Camera uiCamera;
		[SerializeField] WeaponStatus.UI.UICanvas uiCanvas;

		StatusData statusData = new StatusData();
		StatusAsset statusAsset = new StatusAsset();

		/// <summary>
		/// Always false; the serialized isDebug field is never read here.
		/// </summary>
		public static bool IsDebug
		{
			get
			{ 
				return false;
			}
		}
		public static bool IsActive
		{
			get
			{ 
				return Instance.isActive;
			}
		}
		public static FSMOwner FSM
		{
			get
			{ 
				return Instance.owner;
			}
		}

		public static Camera Camera
		{
			get
			{ 
				return Instance.uiCamera;
			}
		}

		public static WeaponStatus.UI.UICanvas UI
		{
			get { return Instance.uiCanvas; }
		}
		public static StatusData Data
		{
			get{ return Instance.statusData; }
		}
		public static StatusAsset Asset
		{
			get{ return Instance.statusAsset; }
		}

		/// <summary>
		/// Sets the data before raising isActive, so anything watching IsActive already sees the
		/// chosen weapon.
		/// </summary>
		public static void Show(Model.UserWeapon userWeapon)
		{
			Data.SetUserWeapon (userWeapon);

			Instance.isActive = true;
		}

		public static void Close()
		{
			Instance.isActive = false;
		}

		/// <summary>
		/// The enum name is the event string the state machine listens for.
		/// </summary>
		public static void SendEvent(Task.EventKey key)
		{
			FSM.SendEvent (key.ToString ());
		}

		public void SetActive(bool value)
		{
			uiCamera.gameObject.SetActive (value);
			UI.Receiver.SetActive (value);
		}

	}
}
