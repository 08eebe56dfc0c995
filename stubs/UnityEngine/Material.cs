// Stand-in for the Unity engine: UnityEngine.Material, its shader and properties held in a dictionary.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            foreach (var p in source.props) props[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return (Vector2)GetVector("_MainTex_Offset"); } set { SetVector("_MainTex_Offset", value); } }
        public Vector2 mainTextureScale { get { var v = props.ContainsKey("_MainTex_Scale") ? (Vector2)GetVector("_MainTex_Scale") : Vector2.one; return v; } set { SetVector("_MainTex_Scale", value); } }

        T Get<T>(string n, T d) { object v; return props.TryGetValue(n, out v) && v is T t ? t : d; }

        /// <summary>
        /// True only for properties already set on this material, unlike Unity, which asks whether
        /// the shader declares the property.
        /// </summary>
        public bool HasProperty(string n) { return props.ContainsKey(n); }
        public bool HasProperty(int id) { return HasProperty(Shader.IDToName(id)); }
        public void SetFloat(string n, float v) { props[n] = v; }
        public void SetFloat(int id, float v) { SetFloat(Shader.IDToName(id), v); }
        public float GetFloat(string n) { return Get(n, 0f); }
        public float GetFloat(int id) { return GetFloat(Shader.IDToName(id)); }
        public void SetInt(string n, int v) { props[n] = (float)v; }
        public void SetInt(int id, int v) { SetInt(Shader.IDToName(id), v); }
        public int GetInt(string n) { return (int)Get(n, 0f); }
        public int GetInt(int id) { return GetInt(Shader.IDToName(id)); }
        public void SetColor(string n, Color v) { props[n] = v; }
        public void SetColor(int id, Color v) { SetColor(Shader.IDToName(id), v); }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public Color GetColor(int id) { return GetColor(Shader.IDToName(id)); }
        public void SetVector(string n, Vector4 v) { props[n] = v; }
        public void SetVector(int id, Vector4 v) { SetVector(Shader.IDToName(id), v); }
        public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
        public Vector4 GetVector(int id) { return GetVector(Shader.IDToName(id)); }
        public void SetTexture(string n, Texture v) { props[n] = v; }
        public void SetTexture(int id, Texture v) { SetTexture(Shader.IDToName(id), v); }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public Texture GetTexture(int id) { return GetTexture(Shader.IDToName(id)); }
    }
}
