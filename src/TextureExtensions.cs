using UnityEngine;

public static class TextureExtensions
{
	/// <summary>
	/// Builds a texture from an image kept as the bytes of a TextAsset; with makeNoLongerReadable the
	/// pixels are dropped from memory once uploaded.
	/// </summary>
	public static Texture2D CreateTexture(this TextAsset asset, string name = null, bool makeNoLongerReadable = true)
	{
		var texture = new Texture2D(0, 0, TextureFormat.ARGB32, false);
		texture.LoadImage(asset.bytes, makeNoLongerReadable);
		texture.name = string.IsNullOrEmpty(name) ? asset.name : name;
		return texture;
	}

	/// <summary>
	/// A sprite over the whole texture; null for a null texture. pivotCenter puts the pivot in the
	/// middle, otherwise it is at the bottom left.
	/// </summary>
	public static Sprite ToSprite(this Texture2D texture, bool pivotCenter = false)
	{
		if (texture == null) return null;
		var pivot = pivotCenter ? new Vector2(0.5f, 0.5f) : Vector2.zero;
		var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), pivot);
		sprite.name = texture.name;
		return sprite;
	}

	/// <summary>
	/// The luminance texture of a Y-CgACo material (see PartsLoader.LoadYCgACo).
	/// </summary>
	public static Texture GetLuminanceTex(this Material material)
	{
		return material == null ? null : material.GetTexture("_TexY");
	}

	/// <summary>
	/// The chrominance texture of a Y-CgACo material.
	/// </summary>
	public static Texture GetChrominanceTex(this Material material)
	{
		return material == null ? null : material.GetTexture("_TexCgACo");
	}
}
