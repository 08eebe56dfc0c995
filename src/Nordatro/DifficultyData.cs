using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Nordatro {
  /// <summary>
  /// The difficulty last chosen for each quest, saved under the quest id.
  /// </summary>
  public class DifficultyData : SaveData<DifficultyData> {
    public static string filePath = Path.Combine(Application.persistentDataPath, "difficulty.dat");
    private Dictionary<int, int> _cache = new Dictionary<int, int>();

    protected override string FilePath => filePath;
    protected override ES2Settings.OptimizeMode Mode => ES2Settings.OptimizeMode.Regular;

    public static int Get(int questId) {
      var instance = Instance;
      var difficulty = 0;
      // A quest never saved reads as 0 and is cached like any other.
      if (!instance._cache.TryGetValue(questId, out difficulty)) {
        difficulty = instance.Load<int>(questId.ToString());
        instance._cache[questId] = difficulty;
      }
      return difficulty;
    }

    public static void Set(int questId, int difficulty) {
      Instance._cache[questId] = Instance.Save(questId.ToString(), difficulty);
    }
  }
}
