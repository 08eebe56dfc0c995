/*
 * Scene singleton that gives static access to the area battle scene, canvases and state machine
 * set in the inspector, plus its own asset cache and data store. Every static accessor goes
 * through Instance, so all callers share these objects for as long as this instance lives.
 */
using Nordatro;
using AreaBattle.UI;
using UnityEngine;
using System;

namespace AreaBattle
{
	public class AreaBattleManager : SingletonMonoBehaviour<AreaBattleManager>
	{
		[SerializeField]
		private AreaBattleScene scene;
		[SerializeField]
		private UICanvas uiCanvas;
		[SerializeField]
		private FrontCanvas frontCanvas;
		[SerializeField]
		private RankingCanvas uiRanking;
		[SerializeField]
		private AreaBattleFSM fsm;
		
		public OpenState openState;
		public Action backAction;
		private AreaBattleAsset asset = new AreaBattleAsset();
		private AreaBattleData data = new AreaBattleData();

		public static AreaBattleScene Scene
		{
			get { return Instance.scene; }
		}

		public static UICanvas UI
		{
			get { return Instance.uiCanvas; }
		}

		public static FrontCanvas Front
		{
			get { return Instance.frontCanvas; }
		}

		public static RankingCanvas Ranking
		{
			get { return Instance.uiRanking; }
		}

		public static AreaBattleAsset Asset
		{
			get { return Instance.asset; }
		}

		public static AreaBattleData Data
		{
			get { return Instance.data; }
		}

		public static AreaBattleFSM FSM
		{
			get { return Instance.fsm; }
		}

		public static OpenState OpenState
		{
			get { return Instance.openState; }
		}

		public static void SetOpenState(OpenState state, Action onBack = null)
		{
			// The back callback is replaced together with the state, so leaving out onBack clears
			// any earlier callback to null.
			TryAction((manager) => 
			{
				manager.openState = state;
				manager.backAction = onBack;
			});
		}
	}
}
