// Stand-in for the NGUI plug-in: UIScrollBar, a progress bar whose thumb covers barSize of the track.
using UnityEngine;

public class UIScrollBar : UIProgressBar
{
	[SerializeField] protected float mSize = 1f;

	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
