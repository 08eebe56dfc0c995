/*
 * Clicking opens JobMaker's filter select box.
 */
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
  public class JobListSelector : MonoBehaviour {
    void OnClick() 
    {
      SingletonMonoBehaviour<JobMaker>.Instance.SelectBoxEnable(true);
    }
  }
}
