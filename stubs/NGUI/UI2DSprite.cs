// Stand-in for the NGUI plug-in: UI2DSprite, a widget showing a Unity Sprite.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
	[SerializeField] Sprite mSprite;
	[SerializeField] Material mMat;
	[SerializeField] Shader mShader;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }

	/// <summary>
	/// Without a sprite this gives null, where NGUI falls back to the material's texture.
	/// </summary>
	public override Texture mainTexture { get { return mSprite != null ? mSprite.texture : null; } set { } }
	public override Material material { get { return mMat; } set { mMat = value; } }
	public override Shader shader { get { return mShader; } set { mShader = value; } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mSprite != null) SizeTo(mSprite.rect.width, mSprite.rect.height);
	}
}
