using UnityEngine;

/// <summary>
/// Read side of a shared texture that loads in the background; complete turns true once loading
/// has ended, whether or not a texture came.
/// </summary>
public interface RMakenTexture
{
	bool complete { get; }
	Texture2D texture { get; }
	Sprite sprite { get; }
}
