// Stand-in for the NGUI plug-in: UI2DSpriteAnimation, steps a UI2DSprite (or SpriteRenderer) through its frames.
using UnityEngine;

public class UI2DSpriteAnimation : MonoBehaviour
{
	public int framerate = 20;
	public bool ignoreTimeScale = true;
	public bool loop = true;
	public Sprite[] frames;

	int mIndex;
	float mUpdate;
	bool mActive = true;

	void Start() { mIndex = 0; Show(); }

	void Update()
	{
		if (!mActive || frames == null || frames.Length < 2 || framerate == 0) return;
		mUpdate += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float step = 1f / Mathf.Abs(framerate);
		while (mUpdate >= step)
		{
			mUpdate -= step;
			int next = mIndex + (framerate > 0 ? 1 : -1);
			// This stops by clearing mActive and leaves the component enabled, where NGUI disables
			// it.
			if (!loop && (next < 0 || next >= frames.Length)) { mActive = false; return; }
			mIndex = (next + frames.Length) % frames.Length;
			Show();
		}
	}

	void Show()
	{
		if (frames == null || frames.Length == 0) return;
		UI2DSprite s = GetComponent<UI2DSprite>();
		if (s != null) { s.sprite2D = frames[mIndex]; return; }
		SpriteRenderer r = GetComponent<SpriteRenderer>();
		if (r != null) r.sprite = frames[mIndex];
	}
}
