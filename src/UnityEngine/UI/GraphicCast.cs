/*
 * A Graphic that fills its vertex list through the base class and then empties it, so it draws
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Graphic機能を拡張するクラス レイキャストをしない
    /// </summary>
    public class GraphicCast : Graphic
    {
        protected override void OnFillVBO(List<UIVertex> vbo)
		{
			base.OnFillVBO(vbo);
			vbo.Clear();
		}
    }
}
