/*
 * Main login bonus canvas. It exposes the menu, bar and cut-in parts and toggles its camera and
 * its touch layer.
 */
using UnityEngine;

namespace LoginBonus.UI
{
	public class UICanvas : MonoBehaviour
	{
		[SerializeField] GameObject uiCamera;
		[SerializeField] UIMenu uiMenu;
		[SerializeField] WorkPlace workPlace;
		[SerializeField] WorkCutin workCutin;
		[SerializeField] GameObject effectTouch;
		public UIMenu Menu			{get {return uiMenu;}}
		public WorkPlace Bar		{get{return workPlace;}}
		public WorkCutin Cutin		{get{return workCutin;}}

		//------------------------

		public void SetActive(bool value)
		{
			// The camera is toggled together with the canvas.
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}

		//------------------------

		public void TouchEnable(bool value)
		{
			effectTouch.SetActive(value);
		}

		//------------------------

		public void EffectStart()
		{
			// Sets the FSM blackboard flag effect_start.
			LoginBonusManager.State.EffectStart = true;
		}
	}
}
