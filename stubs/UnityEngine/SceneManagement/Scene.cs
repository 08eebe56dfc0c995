// Stand-in for the Unity engine: UnityEngine.SceneManagement.Scene, a scene known by its name.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A scene here is only a name: path is made up as Assets/Scenes/&lt;name&gt;.unity, isDirty is
    /// always false, and buildIndex registers an unknown name instead of giving -1 as Unity does.
    /// </summary>
    public struct Scene
    {
        readonly string sceneName;

        internal Scene(string name) { sceneName = name; }

        public string name { get { return sceneName; } set { } }
        public string path { get { return sceneName == null ? string.Empty : "Assets/Scenes/" + sceneName + ".unity"; } }
        public int buildIndex { get { return SceneManager.BuildIndexOf(sceneName); } }
        public bool isLoaded { get { return sceneName != null && SceneManager.IsLoaded(sceneName); } }
        public bool isDirty { get { return false; } }
        public bool isSubScene { get { return false; } set { } }
        public int handle { get { return sceneName == null ? 0 : sceneName.GetHashCode(); } }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public bool IsValid() { return sceneName != null; }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> l = new List<GameObject>();
            GetRootGameObjects(l);
            return l.ToArray();
        }
        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.transform.parent == null && g.sceneName == sceneName) rootGameObjects.Add(g);
        }

        public static bool operator ==(Scene lhs, Scene rhs) { return lhs.sceneName == rhs.sceneName; }
        public static bool operator !=(Scene lhs, Scene rhs) { return lhs.sceneName != rhs.sceneName; }
        public override bool Equals(object other) { return other is Scene && ((Scene)other).sceneName == sceneName; }
        public override int GetHashCode() { return handle; }
    }
}
