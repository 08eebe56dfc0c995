using UnityEngine;
using NodeCanvas.StateMachines;
using Nordatro;
using Menu;

namespace Menu.NC{
	/// <summary>
	/// <para> SceneManagerが使い捨てず複数のUIパーツをハンドリングすることを考え作成 SceneRunnerとSceneManager、各UIパーツManagerを呼び出すイメージ </para>
	/// <para> 子レイヤのUIパーツができるだけ独立的になるようにする FSMのStateMachineというよりはManager </para>
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public class SceneManager<T> : SingletonMonoBehaviour<T> where T : SingletonMonoBehaviour<T> {

		[SerializeField] protected FSMOwner owner;
		public bool startFlag = false;

		/// <summary>
		/// Both names are read directly from the FSM owner, so owner must be assigned.
		/// </summary>
		public string CurrentStateName {
			get { return owner.currentStateName; }
		}

		public string LastStateName {
			get { return owner.previousStateName; }
		}

		/// <summary>
		/// The key is sent as its string form, so an enum member name has to match the FSM event
		/// name.
		/// </summary>
		public void SendEvent<K>(K key) {
			owner.SendEvent(key.ToString());
		}
	}
}
