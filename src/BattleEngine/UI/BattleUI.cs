/*
 * Top-level battle UI holder that exposes the canvas root and the result switch set in the
 * Inspector.
 */
namespace BattleEngine.UI
{
	using UnityEngine;
	using BattleEngine.State;
	
	public class BattleUI : MonoBehaviour
	{
		[SerializeField] CanvasRoot canvasRoot;
		[SerializeField] SwitchResult switchResult;
		[SerializeField] Camera uiCamera;
		
		public CanvasRoot Root { get { return canvasRoot; }}
		public SwitchResult Switch { get { return switchResult; }}
	}
}
