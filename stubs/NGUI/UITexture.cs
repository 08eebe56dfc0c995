// Stand-in for the NGUI plug-in: UITexture, a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
	public Shader mShader;

	public override Texture mainTexture { get { return mTexture ?? (mMat != null ? mMat.mainTexture : null); } set { mTexture = value; } }
	public override Material material { get { return mMat; } set { mMat = value; } }
	public override Shader shader { get { return mShader; } set { mShader = value; } }

	public Rect uvRect { get { return mRect; } set { mRect = value; } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture t = mainTexture;
		if (t != null) SizeTo(t.width * mRect.width, t.height * mRect.height);
	}
}
