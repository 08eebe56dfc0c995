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
		[SerializeField] StatusFSM state;

		StatusData statusData = new StatusData();
		System.Action onClose;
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
		/// <summary>
		/// The screen's NodeCanvas state machine: its blackboard values and events.
		/// </summary>
		public static StatusFSM State
		{
			get { return Instance.state; }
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
		public static void Show(Model.UserWeapon userWeapon, System.Action onClose = null)
		{
			Data.SetUserWeapon (userWeapon);

			Instance.onClose = onClose;
			Instance.isActive = true;
		}

		/// <summary>
		/// Shows a weapon that the player need not own, as a preview without status values.
		/// </summary>
		public static void Show(Model.Weapon weapon, System.Action onClose = null)
		{
			Data.SetWeapon (weapon);

			Instance.onClose = onClose;
			Instance.isActive = true;
		}

		/// <summary>
		/// Lowers isActive, then runs the callback given to Show, once.
		/// </summary>
		public static void Close()
		{
			Instance.isActive = false;

			var action = Instance.onClose;
			Instance.onClose = null;
			if (action != null) {
				action ();
			}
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
