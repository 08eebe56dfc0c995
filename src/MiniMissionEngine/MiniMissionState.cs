/********************************************
 * ミニミッションステート.
 *******************************************/
namespace MiniMissionEngine
{
    using UnityEngine;

	/// <summary>
	/// メインのステートクラス.
	/// </summary>
	public class MiniMissionState : MonoBehaviour
	{
		// *****************************************************
		// 内部変数.
		// *****************************************************
		[SerializeField]
		private LegacyNodeCanvas.StateMachines.FSMOwner owner = null;	// FSM.

		// *****************************************************
		// プロパティ.
		// *****************************************************
		/// <summary>
		/// スタンバイ状態かどうか.
		/// </summary>
		public bool IsStandby
		{
			// Each property compares the FSM's current state name with an enum name. The FSM
			// states must be named exactly Standby, Load, List and Reward, and Make has no
			// property here.
			get { return owner.currentStateName == MiniMissionSceneManager.SceneSendKey.Standby.ToString();}
		}

		/// <summary>
		/// ロード状態かどうか.
		/// </summary>
		public bool IsLoad
		{
			get { return owner.currentStateName == MiniMissionSceneManager.SceneSendKey.Load.ToString();}
		}

		/// <summary>
		/// リスト状態かどうか.
		/// </summary>
		public bool IsList
		{
			get { return owner.currentStateName == MiniMissionSceneManager.SceneSendKey.List.ToString();}
		}
		
		/// <summary>
		/// リワード状態かどうか.
		/// </summary>
		public bool IsReward
		{
			get { return owner.currentStateName == MiniMissionSceneManager.SceneSendKey.Reward.ToString();}
		}
		
		// *****************************************************
		// パブリック.
		// *****************************************************
		/// <summary>
		/// イベント送信.
		/// </summary>
		public void SendEvent(MiniMissionSceneManager.SceneSendKey key)
		{
			// The key is sent as its enum name, so SceneSendKey.List becomes "List", the same
			// strings the state properties above compare against.
			owner.SendEvent(key.ToString());
		}
	}
}
