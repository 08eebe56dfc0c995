/*
 * Singleton root of the mission scene. It holds the load, ready, enable and home flags and exposes
 * the scene's data, assets, state machine and UI pieces through static properties. LoadStart and
 * LoadFinish drive the ready flag that MissionAction polls, and disabling clears both load flags.
 */
using UnityEngine;
using Nordatro;

namespace MissionEngine
{
public class MissionScene : SingletonMonoBehaviour<MissionScene>, ISceneRootEnable
{
	
	[SerializeField]
	bool isLoad = false;
	
	[SerializeField]
	bool isReady = false;
	
	[SerializeField]
	bool isEnable = false;
	
	[SerializeField]
	bool isHome = false;
	
	[SerializeField]
	MissionState missionState = null;
	
	[SerializeField]
	MissionGUI missionGui = null;
	
	[SerializeField]
	UI.MissionEffect missionEffect = null;
	
	[SerializeField]
	UI.MissionResult missionResult = null;
	
	/// <summary>
	/// Data and asset holders are created along with the component, unlike the fields assigned in
	/// the inspector.
	/// </summary>
	MissionData missionData = new MissionData();
	
	MissionAsset missionAsset = new MissionAsset();
	
	public void LoadStart ()
	{
		this.isLoad = true;
		this.isReady = false;
	}
	
	public void LoadFinish ()
	{
		this.isReady = true;
	}
	
	public void SetEnable (bool value)
	{
		// Enabling through this overload never sends Reset, because home is false.
		this.SetEnable (value, false);
	}
	
	public void SetEnable (bool value, bool home)
	{
		this.isEnable = value;
		this.isHome = home;
		
		if (value) {
			if (home) {
				// Only enabling with home set resets the state machine.
				MissionScene.State.SendEvent (MissionSendKey.Reset);
			}
		} else {
			// Disabling clears both flags, so a later load must call LoadStart again and wait for
			// LoadFinish.
			this.isLoad = false;
			this.isReady = false;
		}
	}
	
	public bool IsLoad {
		get {
			return this.isLoad;
		}
	}
	
	public bool IsReady {
		get {
			return this.isReady;
		}
	}
	
	public bool IsEnable {
		get {
			return this.isEnable;
		}
	}
	
	public bool IsHome {
		get {
			return this.isHome;
		}
	}
	
	public static MissionData Data {
		get {
			// These static accessors all go through Instance and read the fields of the current
			// singleton.
			return MissionScene.Instance.missionData;
		}
	}
	
	public static MissionAsset Asset {
		get {
			return MissionScene.Instance.missionAsset;
		}
	}
	
	public static MissionState State {
		get {
			return MissionScene.Instance.missionState;
		}
	}
	
	public static MissionGUI UI {
		get {
			return MissionScene.Instance.missionGui;
		}
	}
	
	public static UI.MissionEffect UIEffect {
		get {
			return MissionScene.Instance.missionEffect;
		}
	}
	
	public static UI.MissionResult UIResult {
		get {
			return MissionScene.Instance.missionResult;
		}
	}
}

}
