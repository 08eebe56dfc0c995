/*
 * Holds the scene's mission list, user decks, confirmed mission and latest result, plus a
 * timestamp for measuring elapsed seconds. CheckConfirm stores the first mission flagged IsConfirm
 * in Confirm; Clear drops all four references but keeps loadTime.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

namespace MissionEngine
{
  public class MissionData
  {
    public Mission Confirm { get; set; }

    public List<Mission> Missions { get; set; }

    public List<UserDeck> UserDecks { get; set; }

    public ResultMission ResultMission { get; set; }

    public float loadTime;

    /// <summary>
    /// Returns null when no mission has the id; Missions must be set first, since Find is called on
    /// it directly.
    /// </summary>
    public Mission FindMission(int missionId)
    {
      return Missions.Find((mission) => { return mission.ID == missionId; });
    }

    /// <summary>
    /// Picks the first match in list order, so with two flagged missions only the earlier one
    /// becomes Confirm.
    /// </summary>
    public bool CheckConfirm()
    {
      if (Missions == null)
      {
        Confirm = null;
        return false;
      }
      foreach (Mission mission in Missions)
      {
        if (mission.IsConfirm)
        {
          Confirm = mission;
          return true;
        }
      }
      Confirm = null;
      return false;
    }

    public void SaveLoadTime()
    {
      loadTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Whole seconds since SaveLoadTime, rounded down, so 2.9 seconds gives 2.
    /// </summary>
    public int DeltaLoadTime()
    {
      return Mathf.FloorToInt(Time.realtimeSinceStartup - loadTime);
    }

    public void Clear()
    {
      Confirm = null;
      Missions = null;
      UserDecks = null;
      ResultMission = null;
    }
  }
}
