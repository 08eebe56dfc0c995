using UnityEngine;

public static class IMakenTextureExtension
{
  /// <summary>
  /// A null texture holder yields null instead of throwing.
  /// </summary>
  public static Texture2D TryGetTexture( this RMakenTexture tex )
  {
    return tex == null ? null : tex.texture;
  }

  public static Sprite TryGetSprite( this RMakenTexture tex )
  {
    return tex == null ? null : tex.sprite;
  }
}
