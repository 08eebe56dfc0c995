using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// Puts the object and everything under it, inactive children included, on the layer.
	/// </summary>
	public static void SetLayerRecursively(this GameObject gameObject, int layer)
	{
		foreach (Transform t in gameObject.GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.layer = layer;
		}
	}
}
