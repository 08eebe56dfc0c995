/*
 * Scene-level singleton that forwards scene events to its state machine owner. Events arrive as
 * SceneSendKey values and are turned into their enum names before FSMOwner.SendEvent;
 * SceneSendCondition compares against those same names. It also exposes the back button, the
 * current and last state names, the last enabled scene root used by SwitchScene, and a
 * loading-screen switch.
 */
using System;
using UnityEngine;
using LegacyNodeCanvas.StateMachines;

namespace Nordatro
{
	/// <summary>
	/// シーン構造 用クラス：シーンマネージャ
	/// </summary>
	public class SceneManager : SingletonMonoBehaviour<SceneManager>
	{
		#region ### メンバー変数 ###
			[SerializeField]
			private AndroidBackbutton androidBackButton;

			[SerializeField]
			private FSMOwner owner;
		#endregion

		#region ### プロパティ ###
			public AndroidBackbutton BackButton{get{return androidBackButton;}}
		#endregion

		// シーン発火
			#region ##### フィールド #####
				// シーンイベントアクション
				static Action<SceneSendKey> sendEventAction = null;
			#endregion

			#region ##### プロパティ #####
                public ISceneRootEnable LastScene { get; set; }
			#endregion

			/// <summary>
			/// Goes through the static delegate set in Awake. It therefore logs an error and
			/// returns false when no manager has woken, or when the last one has been destroyed.
			/// </summary>
			public static bool SendRootEvent(SceneSendKey key)
			{
				if(sendEventAction!=null)
				{
					sendEventAction(key);
					return true;
				}
				else
				{
					Debug.LogError("RootScene InActive SendEvent (" + key.ToString() + ")"); 
				}
				return false;
			}
		// ========================================= //

		// シーンロード
			#region ### パブリック関数 ###
				public static void SetLoading(bool value)
				{
					Nordatro.SceneFront.TryShowLoading(value, true);
				}
			#endregion
		// ========================================= //

		// ステートマシーン
			#region ##### プロパティ #####
				public string CurrentStateName
				{
					get{
						return owner.currentStateName;
					}
				}
				public string LastStateName
				{
					get{
						return owner.lastStateName;
					}
				}
			#endregion

			protected override void Awake()
			{
				base.Awake();
				// Binds the SceneSendKey overload of SendEvent; OnDestroy clears it again.
				sendEventAction = this.SendEvent;
			}
			protected override void OnDestroy()
			{
				base.OnDestroy();
				sendEventAction = null;
			}

			/// <summary>
			/// Unlike SendRootEvent, this checks HasInstance and returns false without logging.
			/// </summary>
			public static bool TrySendEvent(SceneSendKey key)
			{
				if(HasInstance)
				{
					Instance.SendEvent(key);
					return true;
				}
				return false;
			}

			public void SendEvent(SceneSendKey key)
			{
				owner.SendEvent(key.ToString());
			}

			public void SendEvent(string key)
			{
				owner.SendEvent(key);
			}
		// ========================================= //


	}
}
