/*
 * Drives the formation screen's weapon list on top of the Maker base class. It overrides the base
 * hooks FirstSortAction, BeforeMakeAction, GridReposition and the empty MiddleAction and
 * EndAction, and adds switches for the sort windows, header, cameras and scrollbar.
 * FirstSortAction restores the sort saved by SortButton, BeforeMakeAction may add an empty entry,
 * and GridReposition lays out the grid and raises repositionEnd when done. Sort reorders the
 * existing entries, while Refresh clears the base lists and destroys every entry.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Menu;
using Nordatro;
using Nordatro.Sound;

namespace FormationEngine
{
	//魔剣一覧のシーン
	public class WeaponMaker : Maker<WeaponMaker> 
	{
		#region dependencies
		[SerializeField] private GameObject weaponParent;
		[SerializeField] private GameObject weaponFrame;
		[SerializeField] private GameObject headerObject;
		[SerializeField] private GameObject backButtonObject;
		[SerializeField] private GameObject sortButtonObj;
		[SerializeField] private Camera mainCamera;
		[SerializeField] private TweenPosition sortWindowTween2;
		[SerializeField] private TweenPosition jobSortWindowTween;
		[SerializeField] private GameObject sortReceiver;
		[SerializeField] private ClientWeapon selectedWeapon;
		[SerializeField] private GameObject emptyWeapon;
		private Dictionary<int,GameObject> loadingIcons = new Dictionary<int, GameObject>();
		[SerializeField] private FormationWeaponScrollbar scrollbar;
		#endregion

		//武器切替判定用
		public bool weaponCuttingFlag = true;

		private IEnumerator rootCoroutine;

		/// <summary>
		/// Shares sortReceiver with SortEnable; the tween plays forward to open and in reverse to
		/// close.
		/// </summary>
		public void JobSortEnable(bool value)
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

		public override void FirstSortAction()
		{
			// Expects "kind,flag" as written by SortButton; for example, "X,True" gives kind X and
			// flag true. A null or empty string leaves weaponList as built. A string without a
			// comma, or with a second part that is not a boolean, throws.
			string s = GameData.FormationOrder;
			if(!string.IsNullOrEmpty(s))
			{
				WeaponSort sort = new WeaponSort(weaponList);
				WeaponSort.SortKind kind = EnumCommon.Parse<WeaponSort.SortKind>(s.Split(new char[]{','})[0]);
				bool b = Boolean.Parse(s.Split(new char[]{','})[1]);
				weaponList = sort.SortDict(kind,b);
			}
		}

		public void ResetScrollbar()
		{
			scrollbar.ResetPosition();
		}

		public void SortEnable(bool value)
		{
			sortReceiver.SetActive(value);
			if(value)
			{
				sortWindowTween2.PlayForward();
			}
			else
			{
				sortWindowTween2.PlayReverse();
			}
		}

		public void ScrollbarEnable(bool value)
		{
			scrollbar.gameObject.SetActive(value);
		}

		private void MakeEmpty()
		{
			GameObject obj = Instantiate(emptyWeapon) as GameObject;
			obj.transform.parent = objectsParent.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.name = "-1";
		}

		public override void BeforeMakeAction()
		{
			// b is true when exactly one user weapon is not counted by GetOutsideWeaponCount. For
			// example, 5 weapons with 4 outside gives b = true, so no empty entry is made. The
			// entry is made only when sourceId, set by WeaponSelect, is positive and b is false.
			bool b = DeckManager.userWeapons.Count - DeckManager.GetOutsideWeaponCount() == 1;
			//魔剣強化時
			if(DeckManager.sourceId > 0 && !b)
			{
				MakeEmpty();
			}
		}

		public override void MiddleAction(){}
		public override void EndAction(){}

		/// <summary>
		/// repositionEnd, from the base class, is set only by the grid's onReposition callback, so
		/// it flips once the grid has actually repositioned. The cell height is set before
		/// repositionNow, so the new spacing is used.
		/// </summary>
		public override void GridReposition()
		{
			UIGrid grid = objectsParent.GetComponent<UIGrid>();
			UIGrid.OnReposition OnReposition = () =>
			{
				repositionEnd = true;
			};
			grid.onReposition = OnReposition;
			grid.cellHeight = 135;
			grid.repositionNow = true;
		}

		//ソート用
		private void Start()
		{
			// Base-class sort defaults set at Start: primary "HpRate" with flag false, secondary
			// "IsRepair" with flag true.
			sortLabel = "HpRate";
			sortLabel2 = "IsRepair";
			sortIsAsk = false;
			sortIsAsk2 = true;
		}

		public void MainCameraEnable(bool value)
		{
			mainCamera.enabled = value;
		}

		public void HeaderEnable(bool value)
		{
			headerObject.SetActive(value);
			backButtonObject.SetActive(value);
		}

		public void SortButtonEnable(bool value)
		{
			sortButtonObj.SetActive(value);
		}

		public void StopMake()
		{
			if(rootCoroutine != null)
			{
				StopCoroutine(rootCoroutine);
			}
			// Stops rootCoroutine if set, then every other coroutine running on this behaviour.
			StopAllCoroutines();
		}

		public void CameraActive(bool value)
		{
			// The press and zero scroll halt the draggable camera's motion before the object and
			// its Camera component are both switched.
			UIDraggableCamera cam= scrollCameraObject.GetComponent<UIDraggableCamera>();
			cam.Press(true);
			cam.Scroll(0f);
			scrollCameraObject.SetActive(value);
			scrollCameraObject.GetComponent<Camera>().enabled = value;
		}

		public void Refresh()
		{
			CameraActive(false);
			parentList.Clear();
			contentsList.Clear();
			// Unity defers Destroy to the end of the frame, so these children still exist for the
			// rest of this frame.
			foreach (Transform child in objectsParent.transform) 
			{
				GameObject.Destroy(child.gameObject);
			}
		}

		public void Sort(WeaponSort.SortKind kind,bool isAsk)
		{
			UIGrid grid = objectsParent.GetComponent<UIGrid>();
			// Reorders the existing entries through parentList and DeckManager.userWeapons instead
			// of rebuilding them, then calls the base SetupCamera.
			WeaponSort s = new WeaponSort(grid,parentList,DeckManager.userWeapons);
			s.Sort(kind,isAsk);
			SetupCamera();
		}
	}
}
