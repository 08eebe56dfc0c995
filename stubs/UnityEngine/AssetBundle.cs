// Stand-in for the Unity engine: UnityEngine.AssetBundle, holding a bundle file's bytes. A bundle that is a zip holds its entries as assets: a texture loads as a blank one, an entry NAME.prefab as a blank prefab carrying the components it names.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loadedBundles = new List<AssetBundle>();
        readonly byte[] data;
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly List<string> names = new List<string>();
        // Asset paths are lower case, as Unity lists them; the assets themselves keep their names.
        readonly Dictionary<string, string> assetNames = new Dictionary<string, string>();

        internal AssetBundle(string name, byte[] bytes)
        {
            this.name = name;
            data = bytes ?? new byte[0];
            if (data.Length > 4 && data[0] == (byte)'P' && data[1] == (byte)'K')
            {
                try
                {
                    using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                        foreach (ZipArchiveEntry e in zip.Entries)
                        {
                            if (e.FullName.EndsWith("/")) continue;
                            using (Stream s = e.Open())
                            using (MemoryStream m = new MemoryStream())
                            {
                                s.CopyTo(m);
                                string n = e.FullName.ToLowerInvariant();
                                entries[n] = m.ToArray();
                                names.Add(n);
                                assetNames[n] = Path.GetFileNameWithoutExtension(e.FullName);
                            }
                        }
                }
                catch (InvalidDataException) { }
            }
            lock (loadedBundles) loadedBundles.Add(this);
        }

        internal byte[] Bytes { get { return data; } }

        public Object mainAsset { get { return names.Count > 0 ? LoadAsset(names[0]) : null; } }
        public bool isStreamedSceneAssetBundle { get { return false; } }

        public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }
        public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0u, 0ul); }
        public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path, crc, 0ul); }
        /// <summary>
        /// The crc argument is ignored here, unlike Unity, which refuses a bundle whose CRC does
        /// not match a nonzero value. Loading the same file twice also succeeds here, where Unity
        /// fails while the first copy is still loaded.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            try
            {
                byte[] b = File.ReadAllBytes(path);
                if (offset > 0 && offset < (ulong)b.Length) { byte[] c = new byte[b.Length - (int)offset]; Array.Copy(b, (int)offset, c, 0, c.Length); b = c; }
                return new AssetBundle(Path.GetFileNameWithoutExtension(path), b);
            }
            catch (Exception)
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return Request(LoadFromFile(path)); }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) { return Request(LoadFromFile(path, crc)); }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return LoadFromMemory(binary); }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return Request(LoadFromMemory(binary)); }
        public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromMemory(binary, 0u); }
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return binary == null ? null : new AssetBundle(string.Empty, binary); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return Request(LoadFromMemory(binary)); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { return Request(LoadFromMemory(binary, crc)); }
        public static AssetBundle LoadFromStream(Stream stream)
        {
            MemoryStream m = new MemoryStream();
            stream.CopyTo(m);
            return LoadFromMemory(m.ToArray());
        }
        public static AssetBundle[] GetAllLoadedAssetBundles() { lock (loadedBundles) return loadedBundles.ToArray(); }
        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in GetAllLoadedAssetBundles()) b.Unload(unloadAllObjects);
        }

        /// <summary>
        /// Unlike Unity's asynchronous loads, each request here is finished before it is returned.
        /// So isDone is already true, and a completion handler runs as soon as it is added.
        /// </summary>
        static AssetBundleCreateRequest Request(AssetBundle b)
        {
            AssetBundleCreateRequest r = new AssetBundleCreateRequest();
            r.m_Bundle = b;
            r.Finish();
            return r;
        }

        static string Key(string n) { return (n ?? string.Empty).ToLowerInvariant(); }

        byte[] Find(string n) { string entry; return Find(n, out entry); }

        byte[] Find(string n, out string entry)
        {
            byte[] b;
            entry = Key(n);
            if (entries.TryGetValue(entry, out b)) return b;
            foreach (string e in names)
                if (Path.GetFileNameWithoutExtension(e) == entry || Path.GetFileName(e) == entry) { entry = e; return entries[e]; }
            return null;
        }

        public bool Contains(string name) { return Find(name) != null; }
        public string[] GetAllAssetNames() { return names.ToArray(); }
        public string[] AllAssetNames() { return GetAllAssetNames(); }
        /// <summary>
        /// Always empty here, since isStreamedSceneAssetBundle is always false. Unity lists the
        /// scenes of a scene bundle.
        /// </summary>
        public string[] GetAllScenePaths() { return new string[0]; }

        public Object Load(string name) { return LoadAsset(name, typeof(Object)); }
        public Object Load(string name, Type type) { return LoadAsset(name, type); }
        public T Load<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            string entry;
            byte[] b = Find(name, out entry);
            if (b == null) return null;
            if (entry.EndsWith(".prefab")) return Prefab(Path.GetFileNameWithoutExtension(name), b, type ?? typeof(Object));
            return Make(Path.GetFileNameWithoutExtension(name), b, type ?? typeof(Object));
        }

        // A prefab (an entry NAME.prefab): a blank GameObject out of every scene, carrying the components whose
        // type names its bytes list, one a line (or one of them, when a component is asked for).
        static Object Prefab(string assetName, byte[] bytes, Type type)
        {
            if (type != typeof(Object) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
            GameObject go = new GameObject(assetName);
            go.isAsset = true;
            foreach (string line in System.Text.Encoding.UTF8.GetString(bytes).Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
                foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = a.GetType(line.Trim());
                    if (t != null && typeof(Component).IsAssignableFrom(t)) { go.AddComponent(t); break; }
                }
            return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
        }

        static Object Make(string assetName, byte[] bytes, Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset)) return new TextAsset(assetName, bytes);
            // A texture: its size read from its image data (8x8 for blank data).
            if (type == typeof(Texture2D) || type == typeof(Texture)) { var t = new Texture2D(1, 1); t.LoadImage(bytes); t.name = assetName; return t; }
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (!typeof(Object).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
            try
            {
                Object o = (Object)Activator.CreateInstance(type);
                o.name = assetName;
                // As Unity's loader leaves them: a serialized array or list field is empty, never null.
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                            f.SetValue(o, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
                return o;
            }
            catch (Exception) { return null; }
        }

        public AssetBundleRequest LoadAsync(string name, Type type) { return LoadAssetAsync(name, type); }
        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            Object o = LoadAsset(name, type);
            r.m_Assets = o != null ? new Object[] { o } : new Object[0];
            r.Finish();
            return r;
        }

        public Object[] LoadAll() { return LoadAllAssets(typeof(Object)); }
        public Object[] LoadAll(Type type) { return LoadAllAssets(type); }
        public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
        public T[] LoadAllAssets<T>() where T : Object
        {
            List<T> l = new List<T>();
            foreach (Object o in LoadAllAssets(typeof(T))) l.Add((T)o);
            return l.ToArray();
        }
        public Object[] LoadAllAssets(Type type)
        {
            List<Object> l = new List<Object>();
            foreach (string n in names)
            {
                Object o = n.EndsWith(".prefab") ? Prefab(assetNames[n], entries[n], type) : Make(assetNames[n], entries[n], type);
                if (o != null) l.Add(o);
            }
            Array a = Array.CreateInstance(type, l.Count);
            for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
            return (Object[])a;
        }
        /// <summary>
        /// Only the asset itself is returned. Unity also returns its sub-assets, such as the
        /// sprites of a texture.
        /// </summary>
        public Object[] LoadAssetWithSubAssets(string name) { Object o = LoadAsset(name); return o != null ? new Object[] { o } : new Object[0]; }
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { T o = LoadAsset<T>(name); return o != null ? new T[] { o } : new T[0]; }
        public Object[] LoadAssetWithSubAssets(string name, Type type) { Object o = LoadAsset(name, type); return o != null ? new Object[] { o } : new Object[0]; }
        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
        public AssetBundleRequest LoadAssetWithSubAssetsAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }
        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type) { return LoadAssetAsync(name, type); }
        public AssetBundleRequest LoadAllAssetsAsync() { return LoadAllAssetsAsync(typeof(Object)); }
        public AssetBundleRequest LoadAllAssetsAsync<T>() { return LoadAllAssetsAsync(typeof(T)); }
        public AssetBundleRequest LoadAllAssetsAsync(Type type)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            r.m_Assets = LoadAllAssets(type);
            r.Finish();
            return r;
        }

        /// <summary>
        /// The argument is ignored. Unlike Unity's Unload(true), assets already loaded from this
        /// bundle are not destroyed.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            lock (loadedBundles) loadedBundles.Remove(this);
            destroyed = true;
        }
    }
}
