using UnityEngine;

/// <summary>
/// Read side of an image fetched from a URL; complete turns true once the fetch has ended.
/// </summary>
public interface RMakenImage
{
	bool complete { get; }
	Texture2D texture { get; }
	Sprite sprite { get; }
}
