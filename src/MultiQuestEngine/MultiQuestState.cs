using LegacyNodeCanvas.StateMachines;
using UnityEngine;

namespace MultiQuestEngine
{
	/// <summary>
	/// マルチクエストのFSM.
	/// </summary>
	public class MultiQuestState : MonoBehaviour
	{
		/// <summary>
		/// 状態を制御するオーナー.
		/// </summary>
		[SerializeField]
		private FSMOwner owner;

		/// <summary>
		/// 待機かどうか.
		/// </summary>
		/// <value><c>true</c> if this instance is standby; otherwise, <c>false</c>.</value>
		public bool IsStandby {
			get {
				// State names in the FSM must equal the SceneSendKey member names for these checks
				// to work.
				return this.owner.currentStateName == MultiQuestSceneManager.SceneSendKey.Standby.ToString ();
			}
		}

		/// <summary>
		/// リストかどうか.
		/// </summary>
		/// <value><c>true</c> if this instance is list; otherwise, <c>false</c>.</value>
		public bool IsList {
			get {
				// Checked against a literal name, because no SceneSendKey member matches this
				// state.
				return this.owner.currentStateName == "List";
			}
		}

		/// <summary>
		/// 準備かどうか.
		/// </summary>
		/// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
		public bool IsReady {
			get {
				return this.owner.currentStateName == MultiQuestSceneManager.SceneSendKey.Ready.ToString ();
			}
		}

		/// <summary>
		/// ナンバーかどうか.
		/// </summary>
		/// <value><c>true</c> if this instance is numbers; otherwise, <c>false</c>.</value>
		public bool IsNumbers {
			get {
				return this.owner.currentStateName == MultiQuestSceneManager.SceneSendKey.Numbers.ToString ();
			}
		}

		/// <summary>
		/// マッチングかどうか.
		/// </summary>
		/// <value><c>true</c> if this instance is matching; otherwise, <c>false</c>.</value>
		public bool IsMatching {
			get {
				return this.owner.currentStateName == MultiQuestSceneManager.SceneSendKey.Matching.ToString ();
			}
		}

		/// <summary>
		/// ステートの変更を促す.
		/// </summary>
		/// <param name="key">Key.</param>
		public void SendEvent (MultiQuestSceneManager.SceneSendKey key) {
			// The enum name becomes the event string matched by MultiQuestSceneCondition.
			owner.SendEvent (key.ToString ());
		}
	}
}
