/*
 * Clicking closes the filter select box and applies the centered option's filter.
 */
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
  public class JobSelectBoxReceiver : MonoBehaviour {

    void OnClick() {
      SingletonMonoBehaviour<JobMaker>.Instance.SelectBoxEnable(false);
      SingletonMonoBehaviour<JobMaker>.Instance.SelectCenter();
    }
  }
}
