/*
 * Re-sorts the job list with the selected filter and this button's serialized sort type, then
 * sends the JobList event to the scene.
 */
using UnityEngine;
using System;
using Menu;
using Nordatro;

namespace FormationEngine
{
  public class JobListSortButton : MonoBehaviour {
    [SerializeField]
    private JobSort.SortType sortType;
    void OnClick() 
    {
      SingletonMonoBehaviour<JobMaker>.Instance.Sort(SingletonMonoBehaviour<JobMaker>.Instance.SelectedFilterType, sortType);
      SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.JobList);
    }
  }
}
