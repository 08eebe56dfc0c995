/*
 * Builds and runs a scrolling list of weapon frames for a menu, and subclasses supply sorting and
 * layout through the abstract hooks. A build copies the deck's weapons, splits them into chunks of
 * defaultDisplayCount and creates one parent slot per weapon. MakeStart then fills the slots with
 * frames across coroutines, while SetFaces waits for each frame and polls the face cache until its
 * texture arrives. parentList, contentsList and loadingIcons are all keyed by the user weapon id,
 * so a weapon's slot, frame and loading icon are found by that id. Refresh or DestroyWeapons empty
 * the lists so the next build starts over.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Nordatro;
using WeaponStatus;

namespace Menu {

	public abstract class Maker<T> : Nordatro.SingletonMonoBehaviour<T> where T : Nordatro.SingletonMonoBehaviour<T> {

		/// <summary>
		/// Name of the child under each parent slot that a finished frame is moved into; if a slot
		/// has no such child, the frame stays directly under the slot.
		/// </summary>
		[SerializeField] protected string contentsObjectName = "Contents";

		[SerializeField] public GameObject objectsParent;
		[SerializeField] protected GameObject scrollCameraObject;
		[SerializeField] protected GameObject tweenWindowObject;
		[SerializeField] protected GameObject parentPrefab;
		[SerializeField] protected GameObject framePrefab;
		[SerializeField] protected GameObject loadingObject;

		[SerializeField] private GameObject rootObject;
		[SerializeField] private GameObject touchReceiver;
		[SerializeField] protected TweenPosition sortWindowTween;
		[SerializeField] protected GameObject sortButtonObject;
		[SerializeField] public GameObject sortReceiverObject;

		[SerializeField] private GameObject scrollbarRoot;
		[SerializeField] private UIWidget widget;

		/// <summary>
		/// SetFaces waits until a weapon's id appears here before it sets that weapon's face.
		/// </summary>
		public Dictionary<int, GameObject> contentsList = new Dictionary<int, GameObject>();
		/// <summary>
		/// When this is not empty, a build reuses the existing slots and only reruns MiddleAction
		/// and EndAction.
		/// </summary>
		public Dictionary<int, GameObject> parentList = new Dictionary<int, GameObject>();
		protected Dictionary<int, GameObject> loadingIcons = new Dictionary<int, GameObject>();

		public Dictionary<int, ClientWeapon> weaponList = new Dictionary<int, ClientWeapon>();
		public Dictionary<int, ClientWeapon> filteredWeaponList = new Dictionary<int, ClientWeapon>();

		/// <summary>
		/// Within each list passed to the frame builder, entries below this index are built without
		/// waiting; later entries wait between frames.
		/// </summary>
		public int defaultDisplayCount = 6;

		public bool repositionEnd;
		public bool isCameraFit;

		protected WeaponSort.SortType sortType;

		protected string sortLabel = "UserWeaponId";
		protected string sortLabel2 = "HpRate";
		protected bool sortIsAsk = true;
		protected bool sortIsAsk2 = false;

		protected bool showDetailFlag = false;

		protected float scrollCameraAdjustX = 0;
		protected float scrollCameraAdjustY = 70f;

		public Vector3 firstScrollCameraLocalPosition;
		public Vector3 firstScrollCameraPosition;

		public int userWeaponId;
		public int weaponId;

		protected List<Dictionary<int, ClientWeapon>> weaponLists;

		protected IEnumerator rootCoroutine;

		/// <summary>
		/// EventDelegate.Set replaces any earlier onFinished handler, so only the latest callback
		/// runs when the tween ends; true plays the window forward, false plays it in reverse.
		/// </summary>
		public void ObjectsWindowTween(bool value, System.Action callback) {
			var eventDelegate = new EventDelegate.Callback(() => {
				callback();
			});
			var tweenPos = tweenWindowObject.GetComponent<TweenPosition>();
			EventDelegate.Set(tweenPos.onFinished, eventDelegate);

			if (value) {
				tweenPos.PlayForward();
			} else {
				tweenPos.PlayReverse();
			}
		}

		// ソート画面のソートボタンの actieのチューニング
		public virtual void SortReceiverEnable(bool value) {
			sortReceiverObject.SetActive(value);
		}

		public virtual void SortButtonEnable(bool value) {
			sortButtonObject.SetActive(value);
		}

		public virtual void SortWindowEnable(bool value) {
			if (value) {
				sortWindowTween.PlayForward();
			} else {
				sortWindowTween.PlayReverse();
			}
		}

		/**
		 * 該当するwidgetが設定されているコンポーネントで呼び出しすること。
		 */
		public IEnumerator ScrollCameraFit() {
			yield return new WaitForSeconds(0.2f);
			var widgetSize = NGUIMath.CalculateAbsoluteWidgetBounds(widget.transform);
			var parentSize = NGUIMath.CalculateAbsoluteWidgetBounds(objectsParent.transform);
			var widgetDist = Vector3.Distance(new Vector3(widgetSize.max.x, widgetSize.max.y, 0f), new Vector3(widgetSize.max.x, widgetSize.min.y, 0f));
			var parentDist = Vector3.Distance(new Vector3(parentSize.max.x, parentSize.max.y, 0f), new Vector3(parentSize.max.x, parentSize.min.y, 0f));
			isCameraFit = widgetDist > parentDist;
			scrollbarRoot.SetActive(!isCameraFit);
			scrollCameraObject.GetComponent<UIDraggableCamera>().scale = !isCameraFit ? new Vector2(0f, 1.3f) : Vector2.zero;
		}

		public void RootObjectEnable(bool value) {
			rootObject.SetActive(value);
		}

		public void ReceiverEnable(bool value) {
			touchReceiver.SetActive(value);
		}

		/// <summary>
		/// Puts the camera on the highest slot, then lowers it by half the widget height minus
		/// scrollCameraAdjustY. E.g. a widget 500 tall gives 250 - 70 = 180. parentList must hold
		/// at least one slot, because First() throws on an empty sequence.
		/// </summary>
		public void SetupCamera() {
			scrollCameraObject.transform.position = parentList.Values.OrderByDescending(n => n.transform.position.y).First().transform.position;
			var centerAdjust = (widget.localSize.y / 2) - scrollCameraAdjustY;
			scrollCameraObject.transform.localPosition = new Vector3(scrollCameraObject.transform.localPosition.x + scrollCameraAdjustX, scrollCameraObject.transform.localPosition.y - centerAdjust, scrollCameraObject.transform.localPosition.z);
			firstScrollCameraLocalPosition = scrollCameraObject.transform.localPosition;
			firstScrollCameraPosition = scrollCameraObject.transform.position;
		}

		public void ScrollCameraActive(bool value) {
			// Stopping first halts any scroll still in motion before the camera is turned on or
			// off.
			ScrollStop();
			scrollCameraObject.SetActive(value);
			scrollCameraObject.GetComponent<Camera>().enabled = value;
		}

		/// <summary>
		/// A simulated press followed by a zero scroll halts the draggable camera's current
		/// movement.
		/// </summary>
		public void ScrollStop() {
			var nguiCamera = scrollCameraObject.GetComponent<UIDraggableCamera>();
			nguiCamera.Press(true);
			nguiCamera.Scroll(0f);
		}

		public void MakeWeapons() {
			if (parentList.Count == 0) {
				// 保持しているWeapon数が表示域外の場合フレームレートの低下が起こるので分割して表示を行い遅延を抑制する
				// libraryを利用してweaponListを取得し、各自のSortActioを行う
				weaponList = new Dictionary<int, ClientWeapon>(DeckManager.userWeapons);
				FirstSortAction();
				weaponLists = ClientDataUtil.WeaponListSplitter(weaponList, defaultDisplayCount);
				filteredWeaponList = weaponList;
				BeforeMakeAction();
				MakeParents(weaponList);
				// Kept in rootCoroutine so StopRootCoroutine can halt it.
				rootCoroutine = MakeStart(weaponLists[0], weaponLists[1]);
				StartCoroutine(rootCoroutine);
			} else {
				MiddleAction();
				EndAction();
			}

			SetupCamera();
			ObjectsWindowTween(true, () => {
			});
		}

		/// <summary>
		/// Like MakeWeapons, but limited to one rarity and without FirstSortAction. callback is
		/// only handed to the confirm dialog shown when the deck has no weapon of that rarity.
		/// </summary>
		public void MakeWeaponsRarity(int rarity, System.Action callback) {
			if (DeckManager.GetWeaponCount(rarity) > 0) {
				if (parentList.Count == 0) {
					weaponList = DeckManager.userWeapons;
					// E.g. with rarity 3, only weapons whose weapon.rarity is 3 are kept, in
					// ascending weapon_id order, keyed by userWeapon.id.
					weaponList = weaponList.Values.OrderBy(n => n.userWeapon.weapon_id).Where((v, i) => v.userWeapon.weapon.rarity == rarity).ToDictionary(m => m.userWeapon.id, m => m);
					filteredWeaponList = weaponList;
					weaponLists = ClientDataUtil.WeaponListSplitter(weaponList, defaultDisplayCount);
					BeforeMakeAction();
					MakeParents(weaponList);
					rootCoroutine = MakeStart(weaponLists[0], weaponLists[1]);
					StartCoroutine(rootCoroutine);
				} else {
					MiddleAction();
					EndAction();
				}

				SetupCamera();
				ObjectsWindowTween(true, () => {
				});
			} else {
				SceneFront.TryShowConfirm("対象のレア度の魔剣が不足しています", callback);
			}
		}

		/// <summary>
		/// Stops the root coroutine.
		/// SortとSceneChange前に使用
		/// </summary>
		public void StopRootCoroutine() {
			if (rootCoroutine != null) {
				StopCoroutine(rootCoroutine);
			}
			// Also stops SetFaces, ScrollCameraFit and the chunk builders, because MakeStart
			// starts them as separate coroutines outside rootCoroutine.
			StopAllCoroutines();
		}

		/// <summary>
		/// Each slot's UIDragCamera is linked to the scroll camera so dragging on a slot scrolls
		/// the list. Its OpenWeaponDetail gets the weapon id for long taps. Dictionary.Add throws
		/// if the same user weapon id comes twice.
		/// </summary>
		protected virtual void MakeParents(Dictionary<int, ClientWeapon> weapons) {
			foreach (var wp in weapons.Values.Select((v, i) => new { v, i })) {
				var parent = Instantiate(parentPrefab);
				parent.transform.parent = objectsParent.transform;
				parent.transform.localScale = Vector3.one;
				parent.transform.localPosition = Vector3.zero;
				parent.GetComponent<UIDragCamera>().draggableCamera = scrollCameraObject.GetComponent<UIDraggableCamera>();
				parent.GetComponent<FormationEngine.OpenWeaponDetail>().uniqueId = wp.v.userWeapon.id;
				parentList.Add(wp.v.userWeapon.id, parent);
			}

			GridReposition();
			StartCoroutine(ScrollCameraFit());
		}

		/// <summary>
		/// Stops the build and forgets the slots and frames without destroying their objects,
		/// unlike DestroyWeapons.
		/// </summary>
		public virtual void Refresh() {
			StopRootCoroutine();
			parentList.Clear();
			contentsList.Clear();
			repositionEnd = false;
		}

		/// <summary>
		/// Destroys every child of objectsParent; Unity carries out Destroy at the end of the
		/// frame, and the lists are emptied at once.
		/// </summary>
		public void DestroyWeapons() {
			foreach (Transform parent in objectsParent.transform) {
				Destroy(parent.gameObject);
			}
			parentList.Clear();
			contentsList.Clear();
			repositionEnd = false;
		}

		/// <summary>
		/// Takes the face textures off the built frames and drops the loading icons still waiting
		/// for one. The textures themselves belong to Nordatro.Cache.GirlsFace, which frees them.
		/// </summary>
		public void DestroyTextures() {
			foreach (var contents in contentsList.Values) {
				if (contents != null) {
					contents.transform.FindChild("Face").GetComponent<UITexture>().mainTexture = null;
				}
			}
			foreach (var loading in loadingIcons.Values) {
				Destroy(loading);
			}
			loadingIcons.Clear();
		}

		/// <summary>
		/// Waits one frame, then starts SetFaces and the first chunk's builder. MiddleAction and
		/// EndAction run straight after their coroutines start, not once the coroutines finish. The
		/// second chunk is built only when both chunks together exceed defaultDisplayCount: e.g. 6
		/// + 3 = 9 &gt; 6 builds it, 4 + 0 does not.
		/// </summary>
		protected IEnumerator MakeStart(Dictionary<int, ClientWeapon> firstList, Dictionary<int, ClientWeapon> secondList) {
			yield return null;
			StartCoroutine(SetFaces());
			StartCoroutine(MakeWeapons(firstList, 0.01f));
			MiddleAction();
			if (firstList.Count + secondList.Count > defaultDisplayCount) {
				StartCoroutine(MakeWeapons(secondList, 0.01f));
			}
			EndAction();
		}

		private IEnumerator MakeWeapons(Dictionary<int, ClientWeapon> weapons, float wait) {
			foreach (var wp in weapons.Select((v, i) => new { v, i })) {
				var widget = Instantiate(framePrefab);
				// Each frame goes under the parent slot made for the same id by MakeParents, so
				// slots must exist before this runs.
				widget.transform.parent = parentList[wp.v.Value.userWeapon.id].transform;
				widget.transform.localPosition = Vector3.zero;
				widget.transform.localScale = Vector3.one;

				var listweapon = widget.GetComponentInChildren<ListWeapon>();

				if (wp.i < defaultDisplayCount) {
					listweapon.SetupWeapon(wp.v.Value.userWeapon, WeaponDetailType.List, () => {
					});

					listweapon.DisplayUI(false);
					contentsList.Add(wp.v.Value.userWeapon.id, listweapon.DisplayPanel());
				} else {
					// E.g. with wait 0.01 and ten entries, entries 6 to 9 each come about 0.01 s
					// after the previous one.
					yield return new WaitForSeconds(wait);
					listweapon.SetupWeapon(wp.v.Value.userWeapon, WeaponDetailType.List, () => {
					});

					listweapon.DisplayUI(false);
					contentsList.Add(wp.v.Value.userWeapon.id, listweapon.DisplayPanel());
				}

				// The loading icon sits on the display panel, so it moves with the panel into the
				// contents child.
				AddLoadingIcon(wp.v.Value.userWeapon.id, contentsList[wp.v.Value.userWeapon.id].transform);

				var contents = parentList[wp.v.Value.userWeapon.id].transform.Find(contentsObjectName);
				if (contents != null) {
					contentsList[wp.v.Value.userWeapon.id].transform.parent = contents.transform;
				}
			}
		}

		/// <summary>
		/// Asks the face cache for every deck weapon's texture by weapon id and break state;
		/// SetFaces later polls Fetch with the same pair.
		/// </summary>
		public virtual void LoadWeaponTextures() {
			foreach (var pair in DeckManager.userWeapons) {
				Nordatro.Cache.GirlsFace.Load(pair.Value.userWeapon.weapon_id, pair.Value.userWeapon.IsBreak());
			}
		}

		/// <summary>
		/// Records the icon under the weapon id so SetFaces can remove it once that weapon's face
		/// arrives.
		/// </summary>
		protected void AddLoadingIcon(int uniqueId, Transform parent) {
			var loading = Instantiate(loadingObject);
			loading.transform.parent = parent;
			loading.transform.localPosition = Vector3.zero;
			loading.transform.localScale = Vector3.one;
			loading.SetActive(true);
			loadingIcons[uniqueId] = loading;
		}

		protected void DestroyLoadingIcon(int uniqueId) {
			if (loadingIcons.ContainsKey(uniqueId)) {
				Destroy(loadingIcons[uniqueId]);
			}
		}

		/// <summary>
		/// Goes through weaponList in order, so a texture that is slow to arrive holds back all
		/// later faces. A frame whose entry in contentsList reads as null is skipped.
		/// </summary>
		public IEnumerator SetFaces() {
			while (weaponList.Count <= 0) {
				yield return null;
			}

			foreach (var cw in weaponList.Values) {
				while (!contentsList.ContainsKey(cw.userWeapon.id)) {
					yield return null;
				}
				if(contentsList[cw.userWeapon.id] != null){
					var tex = contentsList[cw.userWeapon.id].transform.FindChild("Face").GetComponent<UITexture>();

					while (true) {
						tex.mainTexture = Nordatro.Cache.GirlsFace.Fetch(cw.userWeapon.weapon_id, cw.userWeapon.IsBreak());
						if (tex.mainTexture != null) {
							tex.MakePixelPerfect();
							break;
						}
						yield return null;
					}

					DestroyLoadingIcon(cw.userWeapon.id);
				}
			}
			yield return null;
		}

		/// <summary>
		/// Subclass hooks. FirstSortAction runs only in MakeWeapons, before the split.
		/// BeforeMakeAction runs before slots are made and GridReposition after. MiddleAction and
		/// EndAction run from MakeStart, or directly when slots already exist.
		/// </summary>
		public abstract void FirstSortAction();

		public abstract void MiddleAction();
		public abstract void BeforeMakeAction();
		public abstract void EndAction();
		public abstract void GridReposition();
	}
}
