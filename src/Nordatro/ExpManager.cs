/*
 * Computes level results for an experience gain without changing any state. next is scanned in
 * order as experience thresholds, current is the experience before the gain, and Addition is the
 * gain. Each property rescans next, counts the thresholds crossed and caps at MaxLevel.
 */
using System.Linq;

namespace Nordatro
{
  public class ExpManager
  {
    int level;

    int maxLevel;
    public int MaxLevel { get { return maxLevel; } }

    int current;
    int[] next;

    public int Addition { get; set; }

    public ExpManager(int level, int maxLevel, int current, int[] next)
    {
      this.current = current;
      this.next = next;
      this.level = level;
      // A non-positive maxLevel means no cap.
      this.maxLevel = 0 < maxLevel ? maxLevel : int.MaxValue;
    }

    public int Level
    {
      get
      {
        var after = current + Addition;
        var add = 0;
        // A threshold is crossed when current <= exp < after, so reaching it exactly is not
        // enough: with next {100, 250, 400}, current 80 and Addition 200 (after 280), Level is
        // level + 2.
        foreach (var exp in next)
        {
          if (after <= exp)
          {
            break;
          }
          if (current <= exp)
          {
            add++;
          }
        }
        return UnityEngine.Mathf.Min(level + add, MaxLevel);
      }
    }

    public int NextExp
    {
      get
      {
        var after = current + Addition;
        var add = 0;
        var result = 0;
        foreach (var exp in next)
        {
          if (after <= exp)
          {
            // Experience still needed to pass the first uncrossed threshold, e.g. 400 + 1 - 280 =
            // 121.
            result = exp + 1 - after;
            break;
          }
          if (current <= exp)
          {
            add++;
          }
        }
        return level + add < MaxLevel ? result : -1;
      }
    }

    public float AddRate
    {
      get
      {
        var after = current + Addition;
        var add = 0;
        var previous = 0;
        var result = 0f;
        foreach (var exp in next)
        {
          if (after <= exp)
          {
            // Levels gained plus the fraction of the current band: (280 - 250) / (401 - 250) + 2 ≈
            // 2.2.
            result = (float)(after - previous) / (float)(exp + 1 - previous) + add;
            break;
          }
          previous = exp;
          if (current <= exp)
          {
            add++;
          }
        }
        return level + add < MaxLevel ? result : add;
      }
    }

    public int ExpPercent
    {
      get
      {
        var after = current + Addition;
        var add = 0;
        var previous = 0;
        var result = 0;
        foreach (var exp in next)
        {
          if (after <= exp)
          {
            // Same fraction floored to a percent: 30 / 151 gives 19.
            result = UnityEngine.Mathf.FloorToInt((float)(after - previous) / (float)(exp + 1 - previous) * 100);
            break;
          }
          previous = exp;
          if (current <= exp)
          {
            add++;
          }
        }
        return level + add < MaxLevel ? result : 100;
      }
    }
  }
}
