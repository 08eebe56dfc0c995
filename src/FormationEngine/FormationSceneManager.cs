/*
 * Lets UI components anywhere in the formation scene drive one scene-wide state machine: buttons
 * pass a SceneSendKey, which is turned into its enum name and sent to the owner as an event, and
 * they read back the current state names of the owner, a top FSM and a weapon FSM to decide what
 * to do. It also shows or hides the sort root and the header object.
 */
using UnityEngine;

using NodeCanvas.BehaviourTrees;
using NodeCanvas.StateMachines;
using Nordatro;

namespace FormationEngine {
		public class FormationSceneManager : SingletonMonoBehaviour<FormationSceneManager>
		{
				/// <summary>
				/// Each member's name is the exact event string the owner receives, so renaming a
				/// member changes which transition fires.
				/// </summary>
				public enum SceneSendKey
				{
						Standby,
						DataLoad,
						Make,
						Top,
						Top1,
						ContentsA,
						WeaponList,
						WeaponSort,
						WeaponContentsA,
						SupporterContentsA,
						JobList,
						JobSort,
						SupporterList,
						SupporterSort,
            WindowTween
				}

        [SerializeField]
        private GameObject headerObject;

				[SerializeField]
				private GameObject sortRoot;

        public bool startFlag;

				[SerializeField]
				private FSMOwner owner;

				[SerializeField]
				private FSM top;

				[SerializeField]
				private FSM weaponFSM;

				/// <summary>
				/// Sends the event.
				/// </summary>
				public void SendEvent (SceneSendKey key)
				{
						owner.SendEvent (key.ToString ());
				}

				/// <summary>
				/// Sorts the root enable.
				/// </summary>
				/// <param name="value">If set to <c>true</c> value.</param>
				public void SortRootEnable (bool value)
				{
						sortRoot.SetActive (value);
				}

        public void HeaderObjectEnable(bool value) 
        {
          headerObject.SetActive(value);
        }

				public string WeaponStatus {
						get { return weaponFSM.currentStateName; }
				}

				public string CurrentStatus {
						get { return owner.currentStateName; }
				}

				public string LastStatus {
						get { return owner.lastStateName; }
				}

				public string GetTopStatus ()
				{
						return top.currentStateName;
				}

				public string GetFSMStatus ()
				{
						return owner.currentStateName;
				}
		}
}
