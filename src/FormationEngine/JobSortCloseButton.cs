/*
 * On close, re-sorts by Id with the current filter and sends JobList, so closing resets the sort
 * order to Id.
 */
using UnityEngine;
using System;
using Menu;
using Nordatro;

namespace FormationEngine
{
  public class JobSortCloseButton : MonoBehaviour {
    void OnClick() 
    {
      SingletonMonoBehaviour<JobMaker>.Instance.Sort(SingletonMonoBehaviour<JobMaker>.Instance.SelectedFilterType, JobSort.SortType.Id);
      SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.JobList);
    }
  }
}
