// Stand-in for the NGUI plug-in: UIRoot, scales the UI tree so that its height in virtual pixels fits the screen.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool fitWidth = false;
	public bool fitHeight = true;

	// The height of the screen in the UI's pixels.
	public int activeHeight
	{
		get
		{
			float sw = Mathf.Max(Screen.width, 1), sh = Mathf.Max(Screen.height, 1);
			if (scalingStyle == Scaling.Flexible) return Mathf.Clamp((int)sh, minimumHeight, maximumHeight);
			if (fitWidth && (!fitHeight || sw / sh < (float)manualWidth / manualHeight)) return Mathf.RoundToInt(manualWidth * sh / sw);
			return manualHeight;
		}
	}

	void Update()
	{
		float s = 2f / activeHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
