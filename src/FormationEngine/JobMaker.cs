/*
 * Builds the scrolling job list in stages: MakeJobs sorts the user's jobs, splits them into
 * chunks, and creates an empty parent row per job at once; coroutines then fill the rows with
 * frames and afterwards attach character textures. parentList and frameList map user job ids to
 * those objects and are shared with sorting and the scrollbar; Refresh clears both and destroys
 * the rows so MakeJobs builds again. SetupCamera aims the scroll camera at the top row and records
 * firstScrollCameraPosition for the scrollbar.
 */
using System;
using System.Collections;
using UnityEngine;

using System.Linq;
using System.Collections.Generic;

using Menu;
using Nordatro;

namespace FormationEngine
{
public class JobMaker : SingletonMonoBehaviour<JobMaker>
{

  [SerializeField]
  private GameObject objectsParent, jobParent, jobFrame;

  [SerializeField]
  private UIWidget widget;

  [SerializeField]
  private GameObject starPrefab;

  [SerializeField]
  private GameObject deckMarkPrefab, emptyJob;

  [SerializeField]
  private GameObject selectBoxRoot;

  [SerializeField]
  private JobSort.FilterType selectedFilterType;

  [SerializeField]
  private UISprite selectLabel;

  [SerializeField]
  private UICenterOnChild centerOnChild;

  [SerializeField]
  private TweenPosition jobSortWindowTween;

  [SerializeField]
  private GameObject sortReceiver;

  [SerializeField]
  private Camera sortCamera;

  [SerializeField]
  private GameObject scrollbarRoot;

  [SerializeField]
  private UIDraggableCamera jobCamera;

  /// <summary>
  /// Camera local position after SetupCamera, used by the scrollbar as the top of its range.
  /// </summary>
  public Vector3 firstScrollCameraPosition;

  /// <summary>
  /// User job id to parent row; while it is non-empty, MakeJobs does nothing.
  /// </summary>
  public Dictionary<int, GameObject> parentList = new Dictionary<int, GameObject>();

  public Dictionary<int, ClientJob> jobList = new Dictionary<int, ClientJob>();

  /// <summary>
  /// User job id to frame; Add in MakeFrame throws on a duplicate id, so Refresh must clear it
  /// before a rebuild.
  /// </summary>
  private Dictionary<int, GameObject> frameList = new Dictionary<int, GameObject>();

  /// <summary>
  /// Vertical offset used by SetupCamera; MakeJobs sets it to 275 or 105 depending on whether an
  /// empty row is added.
  /// </summary>
  private float scrollAdjustY = 275f;

  public int defaultDisplayCount = 4;

  IEnumerator rootCoroutine, facesCoroutine;

  public GameObject scrollCameraObject, tweenWindowObject;

  /// <summary>
  /// repositionEnd lets the scrollbar start measuring; isCameraFit is true when the content fits in
  /// the view.
  /// </summary>
  public bool repositionEnd, isCameraFit;

  public JobSort.FilterType SelectedFilterType 
  {
    get
    {
      return selectedFilterType;
    }
  }

  public void ScrollbarRootEnable(bool value) 
  {
    scrollbarRoot.SetActive(value);
  }

  public void SortCameraEnable(bool value) 
  {
    sortCamera.gameObject.SetActive(value);
  }

  public void SortEnable(bool value) 
  {
    sortReceiver.SetActive(value);
    if(value)
    {
      jobSortWindowTween.PlayForward();
    }
    else
    {
      jobSortWindowTween.PlayReverse();
    }
  }

  public void SelectBoxEnable(bool value) 
  {
    selectBoxRoot.SetActive(value);
  }

  /// <summary>
  /// Reads the filter type and label sprite from whichever child UICenterOnChild currently centers,
  /// so that child needs JobListFilter and UISprite components.
  /// </summary>
  public void SelectCenter() 
  {
    selectedFilterType = centerOnChild.centeredObject.GetComponent<JobListFilter>().FilterType;
    selectLabel.spriteName = centerOnChild.centeredObject.GetComponent<UISprite>().spriteName;
  }

  public void MakeJobs()
  {
    if(this.parentList.Count == 0) 
    {
      jobList = DeckManager.userJobs;
      // OrderBy followed by OrderByDescending makes level the primary key, descending, with job_id
      // ascending among equal levels because the second sort is stable; the dictionary is built in
      // that order.
      jobList = jobList.Values
                            .OrderBy(n => n.userJob.job_id)
                            .OrderByDescending(n => n.userJob.level)
                            .ToDictionary(m => m.userJob.id, m => m);

      // The first two chunks are indexed below, so the splitter's result must hold at least two
      // entries.
      List<Dictionary<int, ClientJob>> dicList = Menu.ClientDataUtil.JobListSplitter(jobList, defaultDisplayCount);

      // 他の装備があるかのフラグ
      bool isOthersEquipmentFlag = (DeckManager.userWeapons.Count - DeckManager.GetOutsideWeaponCount()) == 1;

      // With a source id set and a weapon count difference other than exactly one, an empty row is
      // added and the larger offset kept.
      if(DeckManager.sourceId > 0 && !isOthersEquipmentFlag)
      {
        scrollAdjustY = 275f;
        MakeEmpty();
      }
      else
      {
        scrollAdjustY = 105f;
      }

      MakeParents(jobList);
      rootCoroutine = MakeStart(dicList[0], dicList[1]);
      StartCoroutine(rootCoroutine);
    }
  }

  private void MakeEmpty() 
  {
    // The empty row goes under the same grid but not into parentList, so SetupCamera and MakeFaces
    // skip it.
    GameObject empty = Instantiate(emptyJob);
    empty.transform.parent = objectsParent.transform;
    empty.transform.localScale = Vector3.one;
    empty.transform.localPosition = Vector3.zero;
    empty.name = "-1";
  }

  public void StopRootCoroutine () 
	{
    if (rootCoroutine != null) {
      StopCoroutine(rootCoroutine);
    }
    StopAllCoroutines();
	}

  public void DestroyChild() 
  {
    foreach(Transform child in objectsParent.transform) {
        GameObject.Destroy(child.gameObject);
    }
  }

  public void JobCameraStop() 
  {
    jobCamera.Press(true);
    jobCamera.Scroll(0f);
  }

  /// <summary>
  /// EventDelegate.Set replaces the tween's finish callbacks, so only the latest callback runs when
  /// the tween ends.
  /// </summary>
  public void WindowTween(bool value, Action callback) 
  {
    EventDelegate.Callback onFinishCallback = new EventDelegate.Callback(()=>{ callback(); });
    TweenPosition tween = tweenWindowObject.GetComponent<TweenPosition>();
    EventDelegate.Set(tween.onFinished, onFinishCallback);
    if(value) 
    {
      tween.PlayForward();
    }
    else 
    {
      tween.PlayReverse();
    }
  }

  public void StopJobMake()
	{
    if (rootCoroutine != null) {
      StopCoroutine(rootCoroutine);
    }
	}

	public void StopMakeFaces()
	{
    if (facesCoroutine != null) {
      StopCoroutine(facesCoroutine);
    }
	}

  /// <summary>
  /// Rows are made in dictionary order, each wired to drag the scroll camera; the grid gets a fixed
  /// 180 row height and is laid out before any frame exists.
  /// </summary>
  private void MakeParents(Dictionary<int, ClientJob> jobs)
  {
    foreach(var jb in jobs.Values.Select((v, i) => new { v, i })) {
      var job = jb.v;
      var jobObject = Instantiate(jobParent);
			jobObject.transform.parent = objectsParent.transform;
			jobObject.transform.localScale = Vector3.one;
			jobObject.transform.localPosition = Vector3.zero;
			jobObject.GetComponent<FormationParent>().uniqueId = job.userJob.id;
			jobObject.GetComponent<UIDragCamera>().draggableCamera = scrollCameraObject.GetComponent<UIDraggableCamera>();
			parentList[job.userJob.id] = jobObject;
    }
    objectsParent.GetComponent<UIGrid>().cellHeight = 180;
    objectsParent.GetComponent<UIGrid>().Reposition();
		// SetupCamera waits 0.1 seconds, so repositionEnd becomes true before
		// firstScrollCameraPosition is set.
		StartCoroutine(SetupCamera());
    repositionEnd = true;
  }

  /// <summary>
  /// First-chunk frames appear 0.05 s apart; the second chunk starts only after the first ends, and
  /// only when the total exceeds defaultDisplayCount. Example: default 4 with chunks of 4 and 2
  /// gives 6 &gt; 4, so the second chunk is built 0.3 s apart.
  /// </summary>
  IEnumerator MakeStart(Dictionary<int, ClientJob> firstList, Dictionary<int, ClientJob> secondList) 
  {
    yield return StartCoroutine(MakeJob(firstList, 0.05f));
    if( (firstList.Count + secondList.Count) > defaultDisplayCount) 
    {
      StartCoroutine(MakeJob(secondList, 0.3f));
    }
  }

  IEnumerator MakeJob(Dictionary<int, ClientJob> jobs, float wait) 
  {
    yield return new WaitForSeconds(wait);
    // Each MakeJob starts its own face pass over all of jobList and overwrites facesCoroutine, so
    // StopMakeFaces stops only the latest pass.
    yield return StartCoroutine(MakeFrame(jobs, wait));
    facesCoroutine = MakeFaces();		
		StartCoroutine(facesCoroutine);
  }

  IEnumerator MakeFrame(Dictionary<int, ClientJob> jobs, float wait) 
  { 
    var ie = jobs.Values.Select((v, i2) => new { v, i2 }).GetEnumerator();
    for (; ie.MoveNext(); ) {
      yield return new WaitForSeconds(wait);
      var j = ie.Current;
      GameObject ob = Instantiate(jobFrame);
      ob.transform.parent = parentList[j.v.userJob.id].transform;
      ob.transform.localScale = Vector3.one;
      // The z offset is -0.1 times the index within this chunk, e.g. the third frame sits at z
      // -0.2.
      ob.transform.localPosition = new Vector3(0f, 0f, -(j.i2 * 0.1f));
      ob.GetComponent<JobFrame>().Setup(j.v);
      frameList.Add(j.v.userJob.id, ob);
      parentList[j.v.userJob.id].GetComponent<UIBasicAnimation2>().value = 1;
    }
  }

	IEnumerator MakeFaces()
	{
    // One job per frame via yield return 0: body, head, hair and arm textures are cut from one
    // tile texture and given the same shader.
    foreach(var item in jobList.Values.Select((v, i) => new { v, i }))
    {
      var jobObject = parentList[item.v.userJob.id];
			
			AssetLoad.PartnerParts partsArm = AssetLoad.PartnerParts.make_parts(item.v.userJob.partner.id, AssetLoad.PartnerParts.PartnerMotionPattern.arm_normal);
      AssetLoad.PartnerParts parts = AssetLoad.PartnerParts.make_parts(item.v.userJob.partner.id, AssetLoad.PartnerParts.PartnerMotionPattern.normal);

			Texture2D texture = TextureCut.TextureCutter(parts.EyTileTexture, parts.EyTexture.Coord);

			// These child paths must exist under each row prefab; Find returns null otherwise and
			// the next GetComponent throws.
			var t = jobObject.transform.Find("Main/Character/Body");
      UITexture ut = t.GetComponent<UITexture>();

			ut.mShader = ResourceManager.CacheShader("Tw2D/vertexColor");
			ut.shader = ut.mShader;
			ut.material.mainTexture = texture;
			ut.width = parts.EyTexture.Coord.width;
			ut.height = parts.EyTexture.Coord.height;
			ut.gameObject.SetActive(true);

			JobFace.Setup(parts.EyTog.eye, ut);
			JobFace.Setup(parts.EyTog.eye_ba, ut);
			JobFace.Setup(parts.EyTog.mouth, ut);

			Texture2D texture1 = TextureCut.TextureCutter(parts.EyTileTexture, parts.HeadTexture.Coord);
      UITexture ut1 = t.Find("Head").GetComponent<UITexture>();
      ut1.mShader = ResourceManager.CacheShader("Tw2D/vertexColor");
      ut1.shader = ut1.mShader;
      ut1.material.mainTexture = texture1;
      ut1.width = parts.HeadTexture.Coord.width;
      ut1.height = parts.HeadTexture.Coord.height;
      ut1.gameObject.SetActive(true);

			Texture2D textureH = TextureCut.TextureCutter(parts.EyTileTexture, parts.HairTexture.Coord);
			UITexture uth = t.Find("String/Hair_String").GetComponent<UITexture>();
			uth.mShader = ResourceManager.CacheShader("Tw2D/vertexColor");
			uth.shader = uth.mShader;
			uth.material.mainTexture = textureH;
			uth.width = parts.HairTexture.Coord.width;
			uth.height = parts.HairTexture.Coord.height;
			uth.gameObject.SetActive(true);

			Texture2D texture2 = TextureCut.TextureCutter(parts.EyTileTexture, parts.ArmTexture.Coord);
			UITexture ut2 = t.Find("Arm").GetComponent<UITexture>();
			ut2.mShader = ResourceManager.CacheShader("Tw2D/vertexColor");
			ut2.shader = ut2.mShader;
			ut2.material.mainTexture = texture2;
			ut2.width = parts.ArmTexture.Coord.width;
			ut2.height = parts.ArmTexture.Coord.height;
			ut2.gameObject.SetActive(true);

			PositionUtil.SetPosition(parts);
			PositionUtil.SetPositionArm(parts);

			var smBody = t.GetComponent<SmoothMoves.BoneController>();
			JobFace.SetupSort(parts.EyTog.eye, smBody);
			JobFace.SetupSort(parts.EyTog.eye_ba, smBody);
			JobFace.SetupSort(parts.EyTog.mouth, smBody);
      JobFace.SetupSortHead(ut1, smBody);
			JobFace.SetupSortArm(ut2, smBody);

      // Jobs without a designated weapon also get a GranBody texture with its own face parts and
      // sorting.
      if(item.v.userJob.designated_weapon == null) 
      {
        var t2 = jobObject.transform.Find("Main/Character/GranBody");
        UITexture ut4 = t2.GetComponent<UITexture>();
        ut4.mShader = ResourceManager.CacheShader("Tw2D/vertexColor");
        ut4.shader = ut4.mShader;

        Texture2D textureGranBody = TextureCut.TextureCutter(parts.EyTileTexture, parts.GranTexture.Coord);
        ut4.material.mainTexture = textureGranBody;
        ut4.width = parts.GranTexture.Coord.width;
        ut4.height = parts.GranTexture.Coord.height;
        ut4.gameObject.SetActive(true);
        PositionUtil.SetPositionGran(parts);
        JobFace.Setup(parts.EyTog.eye, ut4);
        JobFace.Setup(parts.EyTog.eye_ba, ut4);
        JobFace.Setup(parts.EyTog.mouth, ut4);
        var smGranBody = t2.GetComponent<SmoothMoves.BoneController>();
        JobFace.SetupSort(parts.EyTog.eye, smGranBody);
        JobFace.SetupSort(parts.EyTog.eye_ba, smGranBody);
        JobFace.SetupSort(parts.EyTog.mouth, smGranBody);
      }
      yield return 0;
    }
	}

  private IEnumerator SetupCamera() {
    yield return new WaitForSeconds(0.1f);
    // Moves the camera to the highest row, then lowers it by half the widget height minus
    // scrollAdjustY; e.g. height 800 and offset 105 lower it by 295.
    scrollCameraObject.transform.position =
      parentList.Values
        .OrderByDescending(n => n.transform.position.y).First().transform.position;
    var adjustSize = widget.localSize.y / 2 - scrollAdjustY;
    scrollCameraObject.transform.localPosition = new Vector3(
      scrollCameraObject.transform.localPosition.x,
      scrollCameraObject.transform.localPosition.y - adjustSize, 
      scrollCameraObject.transform.localPosition.z
    );
    firstScrollCameraPosition = scrollCameraObject.transform.localPosition;
  }

  public void CameraActive(bool value) 
  {
    var dragCamera = scrollCameraObject.GetComponent<UIDraggableCamera>();
    dragCamera.Press(true);
    dragCamera.Scroll(0f);
    scrollCameraObject.SetActive(value);
    scrollCameraObject.GetComponent<Camera>().enabled = value;
  }

  public void Refresh() 
  {
    CameraActive(false);
    // Clearing parentList lets the next MakeJobs run; Destroy takes effect at frame end, so
    // children still sit under objectsParent until then.
    parentList.Clear();
    frameList.Clear();
    foreach(Transform child in objectsParent.transform) {
        GameObject.Destroy(child.gameObject);
    }
  }

  public void Sort(JobSort.FilterType type, JobSort.SortType sortType) 
  {
    // Filtering reorders the existing rows, then SetupCamera re-aims the camera at the new top
    // row.
    new JobSort(objectsParent.GetComponent<UIGrid>(), parentList, DeckManager.userJobs).Filtering(type, sortType);
    StartCoroutine(SetupCamera());
  }

  public IEnumerator ScrollCameraFit() 
  {
    yield return new WaitForEndOfFrame();
    Bounds cameraWidth = NGUIMath.CalculateAbsoluteWidgetBounds(widget.transform);
    Bounds parentBounds = NGUIMath.CalculateAbsoluteWidgetBounds(objectsParent.transform);
    // cDist and pDist are the heights of the view and the content; content shorter than the view
    // hides the scrollbar and zeroes the drag scale, e.g. view 800 over content 600 fits.
    float cDist = Vector3.Distance(new Vector3(cameraWidth.max.x, cameraWidth.max.y, 0), new Vector3(cameraWidth.max.x, cameraWidth.min.y, 0));
    float pDist = Vector3.Distance(new Vector3(parentBounds.max.x, parentBounds.max.y, 0), new Vector3(parentBounds.max.x, parentBounds.min.y, 0));

    isCameraFit = cDist > pDist ? true : false;

    scrollbarRoot.SetActive(!isCameraFit);
    scrollCameraObject.GetComponent<UIDraggableCamera>().scale = isCameraFit ? new Vector2(0f, 0f) : new Vector2(0f, 1.15f);
  }
}
}
