// Stand-in for the Unity engine: UnityEngine.Renderer, a holder of its materials and sorting; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        // Serialized, as the engine keeps a renderer's materials: a clone has them too.
        [SerializeField] Material[] mats = new Material[0];

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject != null; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public virtual Bounds bounds { get; set; }

        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value != null ? (Material[])value.Clone() : new Material[0]; } }
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }

        // As in the engine, reading material gives this renderer its own copy of the shared one.
        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) mats[i] = Own(mats[i]); return (Material[])mats.Clone(); }
            set { sharedMaterials = value; }
        }
        public Material material
        {
            get { if (mats.Length == 0) return null; mats[0] = Own(mats[0]); return mats[0]; }
            set { sharedMaterial = value; }
        }
        readonly System.Collections.Generic.HashSet<Material> owned = new System.Collections.Generic.HashSet<Material>();
        Material Own(Material m)
        {
            if (m == null || owned.Contains(m)) return m;
            var c = new Material(m) { name = m.name + " (Instance)" };
            owned.Add(c);
            return c;
        }
    }
}
