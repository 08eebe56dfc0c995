using UnityEngine;

/// <summary>
/// Lets the plain Unity renderers under this object (particles, meshes of the effects) take part in
/// NGUI's draw order: a widget of its own, whose depth puts the renderers in front of or behind the
/// other widgets of the panel.
/// </summary>
public class UIUnityRenderer : UIWidget
{
	/// <summary>
	/// The renderers are drawn at the panel's base queue plus this widget's depth.
	/// </summary>
	const int BaseRenderQueue = 3000;

	void LateUpdate()
	{
		foreach (var r in GetComponentsInChildren<Renderer>(true))
		{
			r.sortingOrder = depth;
			foreach (var m in r.sharedMaterials)
			{
				if (m != null) m.renderQueue = BaseRenderQueue + depth;
			}
		}
	}
}
