/*
 * Builds and tears down the job detail carousel. MakeParents creates one empty parent per
 * DeckManager.userJobs entry, keyed by user job id. ShowUI centers the scroll view on the selected
 * job's parent. Each time a parent is centered, onCenter destroys the built detail and
 * instantiates the detail prefab under that parent only. StateEnd destroys skills, parents and the
 * texture and empties both maps, so the next MakeParents builds again. Progress reaches the state
 * graph through FlagManager flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Menu;
using Model;
using UnityEngine;

namespace JobDetailEngine
{
  public class JobDetailMaker : SingletonMonoBehaviour<JobDetailMaker>
  {
    [SerializeField]
    GameObject jobDetailPrefab;

    [SerializeField]
    Transform jobDetailParent;

    [SerializeField]
    UIScrollView scrollview;

    [SerializeField]
    Background background;

    [SerializeField]
    GameObject uiObject;

    [SerializeField]
    JobDetailUI ui;
    public JobDetailUI UI
    {
      get { return ui; }
      set { ui = value; }
    }

    [SerializeField]
    ClientJob job;

    [SerializeField]
    GameObject headerObject;

    [SerializeField]
    GameObject uiParentObject;

    [SerializeField]
    UICenterOnChild centerOnChild;

    [SerializeField]
    GameObject receiver;

    /// <summary>
    /// Filled in userJobs order. onCenter depends on that order matching DeckManager.userJobs to
    /// map a centered parent back to its job.
    /// </summary>
    Dictionary<int, GameObject> parentList = new Dictionary<int, GameObject>();
    public int userJobId;

    /// <summary>
    /// Holds at most one entry, because onCenter clears it before each CreateJob call.
    /// </summary>
    Dictionary<int, GameObject> createdJobList = new Dictionary<int, GameObject>();

    public void HeaderEnable(bool value)
    {
      receiver.SetActive(value);
      headerObject.SetActive(value);
    }

    public void UiEnable(bool value)
    {
      uiObject.SetActive(value);
      if (!value)
      {
        ui.DestroyTexture();
      }
    }

    void CreateJob(ClientJob job)
    {
      int id = job.userJob.id;
      // Ids with no parent, and ids that are already built, are skipped.
      if (parentList.ContainsKey(id) && !createdJobList.ContainsKey(id))
      {
        var obj = Object.Instantiate(jobDetailPrefab) as GameObject;
        obj.transform.parent = parentList[id].transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
				obj.name = "UI";
        var scripts = obj.GetComponent<JobDetailUI>();
        scripts.Setup(job);
        scripts.IconSetup(job);
        // The job texture gets the shared scroll view, so dragging the image swipes the carousel.
        obj.transform.FindChild("JobTexture").GetComponent<UIDragScrollView>().scrollView = this.scrollview;
        createdJobList[id] = obj;
      }
    }

    public void Debug()
    {
      ui.SelectedJob = DeckManager.userJobs.Values.Last();
    }

    public void SetJob(ClientJob job)
    {
      ui.SelectedJob = job;
    }

    void SetJobFromId()
    {
      ui.SelectedJob = DeckManager.userJobs[userJobId];
    }

    void DestroyUI()
    {
      foreach (Transform parents in jobDetailParent)
      {
        Destroy(parents.gameObject);
      }
    }

    public void StateEnd()
    {
      StopAllCoroutines();
      ui.DestroySkill();
      DestroyUI();
      ui.DestroyTexture();
      parentList.Clear();
      createdJobList.Clear();
    }

    public void ListClear()
    {
      StateEnd();
    }

    public void BackgroundEnable(bool value)
    {
      if (value)
      {
        background.Load();
      }
      else
      {
        background.Unload();
      }
    }

    public void MakeParents()
    {
      // Parents are built only while the map is empty. The flag is set in either case, so
      // MakeSetup always moves on.
      if(parentList.Count == 0)
      {
        foreach (ClientJob job in DeckManager.userJobs.Values)
        {
          var parentsObject = Object.Instantiate(uiParentObject) as GameObject;
          parentsObject.transform.parent = jobDetailParent;
          parentsObject.transform.localPosition = Vector3.zero;
          parentsObject.transform.localScale = Vector3.one;
          parentList[job.userJob.id] = parentsObject;
        }
        jobDetailParent.GetComponent<UIGrid>().repositionNow = true;
      }
      FlagManager.JobDetailMakeSetupFlag = true;
    }

    public IEnumerator ShowUI()
    {
      if (createdJobList.Count == 0)
      {
        if (ui.SelectedJob == null)
        {
          // If no job was chosen through SetJob or Debug, the selection falls back to userJobId.
          ui.SelectedJob = DeckManager.userJobs[userJobId];
        }
        // When the centering spring finishes, this raises the ShowUI flag and removes itself, so
        // later spring moves do not raise the flag again.
        var onFinished = new SpringPanel.OnFinished(() =>
          {
            FlagManager.JobDetailShowUIFlag = true;
          centerOnChild.onFinished = null;
          });
        centerOnChild.onFinished = onFinished;
        var currentNum = ui.SelectedJob.userJob.id;
        centerOnChild.onCenter = (v) =>
        {
          foreach (GameObject obj in createdJobList.Values)
          {
            Object.Destroy(obj);
          }
          createdJobList.Clear();

          // For example, centering the third parent gives index 2, so the third job in userJobs is
          // built.
          var num = parentList.Values.ToList().IndexOf(v);
          var job = DeckManager.userJobs.Values.ToList()[num];
          CreateJob(job);
        };
        yield return new WaitForEndOfFrame();
        centerOnChild.CenterOn(parentList[ui.SelectedJob.userJob.id].transform);
      }
      // The selection is cleared even when nothing was built, so a later ShowUI without SetJob
      // uses userJobId.
      ui.SelectedJob = null;
    }
  }
}
