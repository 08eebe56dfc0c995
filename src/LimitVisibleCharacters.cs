using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows only the first visibleCharacterCount characters of the Text on the same object, so a
/// message can be typed out while its layout stays that of the whole text.
/// </summary>
[RequireComponent(typeof(Text))]
public class LimitVisibleCharacters : BaseMeshEffect
{
	/// <summary>
	/// Each character of a Text is one quad of four vertices.
	/// </summary>
	const int VerticesPerCharacter = 4;

	[SerializeField]
	private int m_VisibleCharacterCount = int.MaxValue;

	public int visibleCharacterCount
	{
		get { return m_VisibleCharacterCount; }
		set
		{
			if (m_VisibleCharacterCount == value) return;
			m_VisibleCharacterCount = value;
			if (graphic != null) graphic.SetVerticesDirty();
		}
	}

	public override void ModifyVertices(List<UIVertex> verts)
	{
		if (!IsActive() || verts == null) return;

		int visible = Mathf.Max(0, m_VisibleCharacterCount);
		if (visible >= verts.Count / VerticesPerCharacter) return;

		verts.RemoveRange(visible * VerticesPerCharacter, verts.Count - visible * VerticesPerCharacter);
	}
}
