/*
 * Sets a UIRoot to ConstrainedOnMobiles scaling, fitted to both width and height at the given
 * manual size, once in Awake, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRootScaler : MonoBehaviour {
	
	// UIRootのInspectorを参照
	[SerializeField]
	UIRoot uiRoot_;
	
	/// <summary>
	/// Copied into the UIRoot as its target size.
	/// </summary>
	public int manualWidth = 640;
	public int manualHeight = 960;
	
	void Awake()
	{
		if( uiRoot_ == null){
			uiRoot_ = GetComponent<UIRoot>();
		}
		SetScale();
	}
	
	void SetScale()
	{
		if( uiRoot_ == null){ return; }
		if( uiRoot_.scalingStyle != UIRoot.Scaling.ConstrainedOnMobiles) {
			uiRoot_.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
		}
		uiRoot_.fitWidth		= true;
		uiRoot_.manualWidth		= manualWidth;
		uiRoot_.fitHeight		= true;
		uiRoot_.manualHeight	= manualHeight;
	}
}
