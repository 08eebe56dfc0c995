/*
 * Singleton wrapper around the scene's NodeCanvas FSM owner, so supply components can send events
 * and read the current state by name; each enum name is sent as the FSM event string.
 */
using UnityEngine;
using Nordatro;

namespace SupplyEngine
{
	public class SupplySceneManager : Nordatro.SingletonMonoBehaviour<SupplySceneManager>
	{
		public bool startFlag = false;
		[SerializeField]
		private NodeCanvas.StateMachines.FSMOwner owner;

		public enum SceneSendKey
		{
			Standby, DataLoad, PartyList, SubList, Sort, LoadFinish
		}

		public bool IsPartyList
		{
			// IsPartyList and IsLoadFinish compare the state name text, so renaming an FSM state
			// makes them false.
			get { return GetCurrentState() == "PartyList"; }
		}

		public bool IsLoadFinish
		{
			get { return GetCurrentState() == "LoadFinish"; }
		}

		/// <summary>
		/// ステート送信
		/// </summary>
		public void SendEvent(SceneSendKey key)
		{
			this.owner.SendEvent(key.ToString());
		}

		/// <summary>
		/// 現在のステート取得
		/// </summary>
		public string GetCurrentState()
		{
			return this.owner.currentStateName;
		}
	}
}
