/*
 * Minigame manager built on a state machine base. IsPlaying and IsFinish compare the current state
 * name, and the other minigame objects act only while IsPlaying is true. Public flags carry
 * signals between the UI and the state tasks.
 */
using System;
using UnityEngine;

namespace Mochicoptor
{
	public class MochicoptorManager : Menu.SceneManager<MochicoptorManager>
	{
		[SerializeField]
		private GameObject rootObject;
		public enum SceneSendKey{
			Standby,
			Playing,
			Finish,
			Load
		}

		[SerializeField]
		private TkeoCopterUI ui;
		public TkeoCopterUI UI {
			get {
				return ui;
			}
			set {
				ui = value;
			}
		}

		public bool playFinished;
		public bool IsPlaying {
			get {
				return owner.currentStateName == "Playing";
			}
		}
		public bool IsFinish {
			get {
				return owner.currentStateName == "Finish";
			}
		}

		private Action _callback;

		public int score;
		public bool loadFinish;

		public void SetActive(bool value){
			this.gameObject.SetActive(value);
		}

		public void RootEnable(bool value){
			rootObject.SetActive(value);
		}

		public void CallbackReceiver(Action callback){
			_callback = callback;
		}

		/// <summary>
		/// CallbackReceiver must be called first; with no callback stored, _callback() throws a
		/// NullReferenceException.
		/// </summary>
		public void ExecuteCallback(){
			AdjustEvent.Send("TutorialFinish");
			_callback();
		}
	}

}
