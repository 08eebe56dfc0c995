/*
 * Keeps one integer version per name in version.dat under the persistent data path, using SaveData
 * with Regular optimization and no encryption. A dictionary cache sits in front of the file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Nordatro {
  public class VersionData : SaveData<VersionData> {
    public static string filePath = Path.Combine(Application.persistentDataPath, "version.dat");
    private Dictionary<string, int> _cache = new Dictionary<string, int>();

    protected override string FilePath => filePath;
    protected override ES2Settings.OptimizeMode Mode => ES2Settings.OptimizeMode.Regular;

    public static int Scenario {
      get { return Get("scenario-data"); }
      set { Set("scenario-data", value); }
    }

    public static int Get(string name) {
      var instance = Instance;
      var version = 0;
      // A name that was never saved reads as 0 and that 0 is cached, so later calls skip the file
      // until Set or All runs.
      if (!instance._cache.TryGetValue(name, out version)) {
        version = instance.Load<int>(name);
        instance._cache[name] = version;
      }
      return version;
    }

    public static void Set(string name, int version) {
      Instance._cache[name] = Instance.Save(name, version);
    }

    public static Dictionary<string, int> All() {
      var data = Instance.LoadAll();
      // Cleared first so entries missing from the file drop out; the returned dictionary is the
      // live cache that Get reads.
      Instance._cache.Clear();
      if (data == null) return Instance._cache;
      var tags = data.GetTags();
      foreach (var tag in tags) {
        Instance._cache.Add(tag, data.Load<int>(tag));
      }
      return Instance._cache;
    }
  }
}
