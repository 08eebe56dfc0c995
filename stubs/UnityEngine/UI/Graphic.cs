// Stand-in for the Unity engine: UnityEngine.UI.Graphic, a holder of a UI element's colour and material; the mesh is built as a list of vertices, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static Material defaultGraphicMaterial;
        protected static Material s_DefaultUI { get { return defaultMaterialStatic; } }
        static Material defaultMaterialStatic { get { return defaultGraphicMaterial ?? (defaultGraphicMaterial = new Material(Shader.Find("UI/Default"))); } }

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        RectTransform cachedRect;
        Canvas cachedCanvas;
        CanvasRenderer cachedRenderer;
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public virtual Color color { get { return m_Color; } set { if (m_Color != value) { m_Color = value; SetVerticesDirty(); } } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { if (m_Material != value) { m_Material = value; SetMaterialDirty(); } } }
        public virtual Material defaultMaterial { get { return defaultMaterialStatic; } }
        public virtual Material materialForRendering { get { return material; } }
        /// <summary>
        /// This is always null here, while Unity's Graphic gives a plain white texture by default.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }
        public RectTransform rectTransform { get { if (cachedRect == null) cachedRect = GetComponent<RectTransform>(); return cachedRect; } }
        public Canvas canvas { get { if (cachedCanvas == null && gameObject != null) cachedCanvas = GetComponentInParent<Canvas>(); return cachedCanvas; } }
        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (cachedRenderer == null && gameObject != null) cachedRenderer = GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
                return cachedRenderer;
            }
        }
        /// <summary>
        /// This is always -1, unlike Unity, which gives the depth the CanvasRenderer was drawn at.
        /// </summary>
        public int depth { get { return -1; } }

        // The vertices built the last time the element was rebuilt.
        public IList<UIVertex> builtVertices { get { return vertices; } }
        public bool verticesDirty { get; private set; } = true;
        public bool materialDirty { get; private set; } = true;

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() { }
        /// <summary>
        /// This only sets a flag that a host call to Rebuild reads, while Unity also queues the
        /// element for its canvas update; SetLayoutDirty likewise queues nothing here.
        /// </summary>
        public virtual void SetVerticesDirty() { verticesDirty = true; }
        public virtual void SetMaterialDirty() { materialDirty = true; }
        public virtual void SetNativeSize() { }

        public virtual void Rebuild()
        {
            if (verticesDirty)
            {
                vertices.Clear();
                OnFillVBO(vertices);
                foreach (var effect in GetComponents<BaseMeshEffect>()) if (effect.isActiveAndEnabled) effect.ModifyVertices(vertices);
                verticesDirty = false;
            }
            materialDirty = false;
        }

        // Fills the quad of the rect in the element's colour.
        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
            Rect r = GetPixelAdjustedRect();
            Color32 c = color;
            var v = UIVertex.simpleVert;
            v.color = c;
            v.position = new Vector3(r.xMin, r.yMin); v.uv0 = new Vector2(0f, 0f); vbo.Add(v);
            v.position = new Vector3(r.xMin, r.yMax); v.uv0 = new Vector2(0f, 1f); vbo.Add(v);
            v.position = new Vector3(r.xMax, r.yMax); v.uv0 = new Vector2(1f, 1f); vbo.Add(v);
            v.position = new Vector3(r.xMax, r.yMin); v.uv0 = new Vector2(1f, 0f); vbo.Add(v);
        }

        public Rect GetPixelAdjustedRect() { return rectTransform != null ? rectTransform.rect : new Rect(); }

        /// <summary>
        /// The point and camera are ignored, and unlike Unity no ICanvasRaycastFilter on the
        /// element or its parents is consulted.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return isActiveAndEnabled && raycastTarget; }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true); }
        /// <summary>
        /// The colour is applied at once and duration and ignoreTimeScale are ignored, where Unity
        /// fades over the duration.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (canvasRenderer == null) return;
            Color c = canvasRenderer.GetColor();
            canvasRenderer.SetColor(new Color(useRGB ? targetColor.r : c.r, useRGB ? targetColor.g : c.g, useRGB ? targetColor.b : c.b, useAlpha ? targetColor.a : c.a));
        }
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { if (canvasRenderer != null) canvasRenderer.SetAlpha(alpha); }

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }
        protected override void OnRectTransformDimensionsChange() { SetVerticesDirty(); }
        protected override void OnTransformParentChanged() { cachedCanvas = null; SetAllDirty(); }
        protected override void OnCanvasHierarchyChanged() { cachedCanvas = null; }
    }
}
