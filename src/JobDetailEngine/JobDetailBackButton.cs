/*
 * Clicking clears the job detail manager's startFlag, which JobDetailStandbyCheckAction watches
 * before sending Standby.
 */
using Nordatro;
using Model;
using UnityEngine;
using Menu;

namespace JobDetailEngine
{
  public class JobDetailBackButton : MonoBehaviour
  {
    void OnClick()
    {
      JobDetailSceneManager.Instance.startFlag = false;
    }
  }
}
