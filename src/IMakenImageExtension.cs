/*
 * Extension methods that return a Texture2D, or null when the receiver itself is null.
 */
using UnityEngine;

public static class IMakenImageExtension
{
  public static Texture2D TryGetTexture( this IMakenImage tex )
  {
    return tex == null ? null : tex.texture;
  }
  
  public static Texture2D TryGetTexture( this RMakenImage tex )
  {
    return tex == null ? null : tex.texture;
  }
}
