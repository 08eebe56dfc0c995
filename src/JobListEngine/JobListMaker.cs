/*
 * Builds the scrolling job list. On the first StartMakeJobList call it takes the user's jobs from
 * DeckManager and orders them. It creates one empty slot per job at once, then a coroutine chain
 * fills the slots with job frames in up to two timed batches. Each grid reposition sets
 * repositionEnd when the UIGrid reports completion, and JobListScrollbar waits for that flag.
 * Other members show or hide the header, sort, select-box and scrollbar objects, keep the chosen
 * filter type, and re-sort the existing slots through Menu.JobSort.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Nordatro;
using FormationEngine;

namespace JobListEngine
{
	/// <summary>
	/// ジョブ一覧の生成を制御するクラス
	/// </summary>
	public class JobListMaker : Menu.Maker<JobListMaker>
	{
		/// <summary>
		/// フレームを生成するプレハブ
		/// </summary>
		[SerializeField]
		protected GameObject jobFrame;
		
		/// <summary>
		/// ややこしさ回避のためにFrameList、JobListで作成するオブジェクトの管理を行う
		/// </summary>
		private Dictionary<int, GameObject> frameList = new Dictionary<int, GameObject>();

		/// <summary>
		/// ジョブ情報を一括で渡すDictionary
		/// </summary>
		private Dictionary<int, ClientJob> jobList = new Dictionary<int, ClientJob>();

		[SerializeField]
		private GameObject headerObject;

		[SerializeField]
		private GameObject backButtonObject;

		[SerializeField]
		private GameObject selectBoxRoot;

		[SerializeField]
		private Menu.JobSort.FilterType selectedFilterType;

		[SerializeField]
		private UICenterOnChild centerOnChild;

		[SerializeField]
		private UISprite selectLabel;

		[SerializeField]
		private GameObject starPrefab;

		[SerializeField]
		private GameObject deckMarkPrefab;

		[SerializeField]
		private GameObject sortRoot;

		[SerializeField]
		private GameObject scrollBarRoot;

		[SerializeField]
		private JobListScrollbar scrollBar;

		public void ScrollbarEnable(bool value)
		{
			this.scrollBarRoot.SetActive(value);
		}

		public void ScrollbarReset()
		{
			this.scrollBar.ResetPosition();
		}

		public Menu.JobSort.FilterType SelectedFilterType
		{
			get
			{
				return this.selectedFilterType;
			}
		}

		private void Start()
		{
			this.scrollCameraAdjustY += 50f;
		}

		public void SortRootEnable(bool value)
		{
			this.sortRoot.SetActive(value);
		}

		public void HeaderEnable(bool value)
		{
			this.headerObject.SetActive(value);
			this.backButtonObject.SetActive(value);
		}

		public void SelectBoxEnable(bool value)
		{
			this.selectBoxRoot.SetActive(value);
		}

		public override void BeforeMakeAction()
		{
		}

		public override void MiddleAction()
		{
		}

		public override void EndAction()
		{
			SingletonMonoBehaviour<JobListSceneManager>.Instance.SendEvent(JobListSceneManager.SceneSendKey.Top);
		}

		public void SetFilterType(Menu.JobSort.FilterType type)
		{
			this.selectedFilterType = type;
		}

		public void SelectCenter()
		{
			// Both values come from the object UICenterOnChild currently centers, and that object
			// must carry both a JobListFilter and a UISprite.
			this.selectedFilterType = this.centerOnChild.centeredObject.GetComponent<JobListFilter>().FilterType;
			this.selectLabel.spriteName = this.centerOnChild.centeredObject.GetComponent<UISprite>().spriteName;
		}
		
		/// <summary>
		/// <para>GridReposition</para>
		/// <para>並び替えを行う</para>
		/// </summary>
		public override void GridReposition()
		{
			var grid = objectsParent.GetComponent<UIGrid>();
			// Assigning replaces any earlier callback, and repositionEnd becomes true once the
			// grid finishes; nothing here sets it back to false.
			var cb = new UIGrid.OnReposition(() =>
			{
				this.repositionEnd = true;
			});
			grid.onReposition = cb;
			grid.Reposition();
		}
		
		/// <summary>
		/// <para>StartMakeJobList</para>
		/// <para>ジョブ一覧生成のトリガー</para>
		/// </summary>
		public void StartMakeJobList()
		{
			// Slots are built only on the first call, so later calls just refit the camera and
			// replay the window tween.
			if (parentList.Count == 0)
			{
				jobList = DeckManager.userJobs;
				// ToDictionary makes a new dictionary, so DeckManager.userJobs keeps its order.
				// The second sort orders by level descending, and its stable sort keeps job_id
				// ascending within a level: (job 5, lv 3), (job 2, lv 3), (job 9, lv 7) become 9,
				// 2, 5.
				jobList = jobList.Values.OrderBy(n => n.userJob.job_id).OrderByDescending(n => n.userJob.level).ToDictionary(
					m => m.userJob.id,
					m => m
				);
				// The splitter's first two results become the first and second batch.
				var splitted = Menu.ClientDataUtil.JobListSplitter(jobList, this.defaultDisplayCount);
				this.MakeParents(jobList);
				this.rootCoroutine = this.MakeStart(splitted[0], splitted[1]);
				StartCoroutine(this.rootCoroutine);
			}
			
			SetupCamera();

			this.ObjectsWindowTween(true, () => { });
		}
		
		/// <summary>
		/// Each slot is stored in parentList under userJob.id, which MakeFrame uses to find its
		/// parent, so every slot must exist before any frame is made.
		/// </summary>
		private void MakeParents(Dictionary<int, ClientJob> jobs)
		{
			foreach (var n in jobs.Values.Select((v, i) => new { v, i }))
			{
				var obj = Instantiate(parentPrefab);
				obj.transform.parent = objectsParent.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.GetComponent<UIDragCamera>().draggableCamera = scrollCameraObject.GetComponent<UIDraggableCamera>();
				obj.GetComponent<JobSelect>().job = n.v;
				parentList[n.v.userJob.id] = obj;
			}
			GridReposition();
			StartCoroutine(ScrollCameraFit());
		}

		private IEnumerator MakeStart(Dictionary<int, ClientJob> firstList, Dictionary<int, ClientJob> secondList)
		{
			SingletonMonoBehaviour<JobListMaker>.Instance.ObjectsWindowTween(true, () => { });
			// MakeJob ends right after starting MakeFrame, so this waits only the 0.05 s delay,
			// and the second batch may begin while first-batch frames are still appearing.
			yield return StartCoroutine(MakeJob(firstList, 0.05f));
			// A second batch is made only when both lists together exceed defaultDisplayCount.
			if (firstList.Count + secondList.Count > this.defaultDisplayCount)
			{
				StartCoroutine(MakeJob(secondList, 0.15f));
			}
		}
		
		private IEnumerator MakeJob(Dictionary<int, ClientJob> jobs, float wait)
		{
			yield return new WaitForSeconds(wait);
			StartCoroutine(this.MakeFrame(jobs, wait));
		}
		
		private IEnumerator MakeFrame(Dictionary<int, ClientJob> jobs, float wait)
		{
			// Frames appear one at a time, each wait/10 apart: 0.005 s in the first batch and
			// 0.015 s in the second.
			foreach (var n in jobs.Values.Select((v, i) => new { v, i }))
			{
				var obj = Instantiate(jobFrame);
				obj.transform.parent = parentList[n.v.userJob.id].transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3(0f, 0f, 1f);
				obj.GetComponent<JobFrame>().Setup(n.v, deckMarkPrefab, frameList, false);
				frameList[n.v.userJob.id] = obj;
				
				// ジョブ一覧の表示のための遅延処理
				yield return new WaitForSeconds(wait / 10);
			}
			GridReposition();
		}
		
		private IEnumerator MakeContents(Dictionary<int, ClientJob> jobs, float wait)
		{
			yield return new WaitForSeconds(wait);
		}
		
		/// <summary>
		/// 初回のソート処理
		/// </summary>
		public override void FirstSortAction()
		{
		}

		public void Sort(Menu.JobSort.FilterType type, Menu.JobSort.SortType sortType)
		{
			// Filtering works on the existing slots and on DeckManager.userJobs, not on the
			// ordered jobList.
			var jobSort = new Menu.JobSort(objectsParent.GetComponent<UIGrid>(), parentList, DeckManager.userJobs);
			jobSort.Filtering(type, sortType);
			SetupCamera();
		}
	}
}
