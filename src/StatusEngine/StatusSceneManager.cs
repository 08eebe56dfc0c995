/*
 * Scene manager for the status screen. It holds the battle record panel, back button and camera,
 * and starts the scene for the player or for another user.
 */
using UnityEngine;
using LegacyNodeCanvas;
using Menu;
using Nordatro;

namespace StatusEngine
{
	public class StatusSceneManager : SceneManager<StatusSceneManager> 
	{
		[SerializeField] BattleRecordUI battleRecord;
		[SerializeField] GameObject backButtonObject;
		[SerializeField] Camera statusCamera;

		public int otherUserId = 0;
		/// <summary>
		/// True while viewing another user. When it is set, Status.SetupEdit hides the title, name,
		/// comment and password editors.
		/// </summary>
		bool otherFlag = false;

		public BattleRecordUI BattleRecord{get{return battleRecord;}}

		public void BackButtonEnable(bool value)
		{
			backButtonObject.SetActive (value);
		}

		public enum SceneSendKey
		{
			Standby,
			Load,
			Top,
			TitleTop,
			TitleLoad,
			DeviceChangeTop,
			DeviceChangeResult,
			DeviceChangeIntro,
			BattleRecord
		}

		public bool OtherFlag{get { return otherFlag; }}

		public void StartStatus()
		{
			otherFlag = false;
			this.SendEvent (SceneSendKey.Standby);
			startFlag = true;
		}

		public void StartOtherStatus(int userId)
		{
			otherFlag = true;
			// StatusMaker.CallApi reads this id and resets it to zero after the reply.
			otherUserId = userId;
			startFlag = true;
			this.SendEvent (SceneSendKey.Standby);
		}

		public void SetCameraDepth(float depth)
		{
			statusCamera.depth = depth;
		}
	}
}
