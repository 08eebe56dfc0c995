// Stand-in for the NGUI plug-in: UIBasicSprite, the shared base of sprites and textures (fill amount, pixel size).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	// Sets the size to the pixel size of the image shown, if there is one.
	protected void SizeTo(float w, float h)
	{
		if (w <= 0f || h <= 0f) return;
		mWidth = Mathf.Max(Mathf.RoundToInt(w), 2);
		mHeight = Mathf.Max(Mathf.RoundToInt(h), 2);
		aspectRatio = w / h;
	}
}
