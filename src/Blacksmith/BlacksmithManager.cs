/*
 * Singleton scene object that exposes its serialized FSM, scene flags and canvases, along with its
 * own asset and data holders, through static properties so that tasks can reach them without
 * holding references.
 */
using UnityEngine;
using Nordatro;

namespace Blacksmith
{
	public class BlacksmithManager : SingletonMonoBehaviour<BlacksmithManager>
	{
		[SerializeField] private BlacksmithFSM	   state;
		[SerializeField] private BlacksmithScene   scene;
		[SerializeField] private UI.UICanvas	   uiCanvas;
		[SerializeField] private UI.FrontCanvas	   frontCanvas;
		private BlacksmithAsset	   asset = new BlacksmithAsset ();
		private	BlacksmithData	   data  = new BlacksmithData  ();

		/// <summary>
		/// Static, so a caller can set it before the scene opens; ActionStandby copies it into the
		/// FSM and then resets it to None.
		/// </summary>
		public static WorkType WorkType { get; private set; }

		public static BlacksmithFSM State
		{
			get { return Instance.state; }
		}

		public static BlacksmithScene Scene
		{
			get { return Instance.scene; }
		}

		public static BlacksmithAsset Asset
		{
			get { return Instance.asset; }
		}

		public static BlacksmithData Data
		{
			get { return Instance.data; }
		}

		public static UI.UICanvas UI
		{
			get{ return Instance.uiCanvas; }
		}

		public static UI.FrontCanvas Front
		{
			get{ return Instance.frontCanvas; }
		}

		public static void OpenSceneType(WorkType type)
		{
			WorkType = type;
		}
	}
}
