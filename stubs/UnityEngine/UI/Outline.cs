// Stand-in for the Unity engine: UnityEngine.UI.Outline, four shadows around the vertices.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Outline : Shadow
    {
        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive()) return;
            int n = verts.Count;
            // As in Shadow here, all four copies draw over the graphic, while in Unity they draw
            // beneath it.
            ApplyShadow(verts, effectColor, 0, n, effectDistance.x, effectDistance.y);
            ApplyShadow(verts, effectColor, 0, n, effectDistance.x, -effectDistance.y);
            ApplyShadow(verts, effectColor, 0, n, -effectDistance.x, effectDistance.y);
            ApplyShadow(verts, effectColor, 0, n, -effectDistance.x, -effectDistance.y);
        }
    }
}
