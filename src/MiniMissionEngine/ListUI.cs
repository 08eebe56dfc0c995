/*
 * Builds and manages the scrollable list of mini-mission entries. MakeMiniMissions creates one
 * prefab per entry of missionList, in sort_order, under partsParent. It records each entry in
 * parentList by mission id and asks the UIGrid to lay them out, which also reports loading as
 * finished and enables camera dragging. SetActive shows the root and, when it becomes active with
 * entries present, places the draggable camera at the topmost entry. ScrollCameraFit decides
 * whether dragging is needed by comparing heights. TweenParents shifts entries around an expanded
 * one, while Destroy and UnloadTexture release the created objects and the sprites other code
 * collected.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MiniMissionEngine
{

public class ListUI : MonoBehaviour
{
	[SerializeField]
	GameObject miniMissionPartsPrefab;

	[SerializeField]
	GameObject partsParent;
	/// <summary> 生成位置を調整するためのウィジェット </summary>
	[SerializeField]
	UIWidget widget;
	/// <summary> カメラ </summary>
	[SerializeField]
	[FormerlySerializedAs ("camera")]
	UIDraggableCamera draggableCamera;
	/// <summary> スクロールバーのオブジェクト </summary>
	[SerializeField]
	GameObject scrollbarRoot;
	/// <summary> スクロールバー </summary>
	[SerializeField]
	MiniMissionScrollbar scrollBar;
	/// <summary> ルートオブジェクト </summary>
	[SerializeField]
	GameObject rootObject;
	public GameObject detailSelectedObject;

	/// <summary>
	/// Sprites loaded elsewhere (RewardUI adds its reward icons here) so that UnloadTexture can
	/// release them in one pass.
	/// </summary>
	List<Sprite> sprites = new List<Sprite> ();
	/// <summary> IDと一致するミッションが入った辞書 </summary>
	public Dictionary<int, Model.UserMiniMission> missionList = new Dictionary<int, Model.UserMiniMission> ();
	/// <summary>
	/// Created entry objects keyed by mission id; TweenParents compares positions in the order of
	/// its Values, and SetupCamera picks the highest of them.
	/// </summary>
	Dictionary<int, GameObject> parentList = new Dictionary<int, GameObject> ();
	/// <summary> カメラ調整用 </summary>
	float scrollCameraAdjustY = 70f;
	float scrollCameraAdjustX = 0;
	public bool isTween;
	/// <summary>
	/// Set by the grid's onReposition callback and cleared by Destroy, so it is true only once the
	/// current entries have been laid out.
	/// </summary>
	public bool repositionEnd;

	// カメラの調整が行われたか
	private bool isCameraFit;

	public List<Sprite> Sprites {
		get {
			return this.sprites;
		}
		set {
			this.sprites = value;
		}
	}

	/// <summary>
	/// カメラのスワイプ操作の有効/無効
	/// </summary>
	/// <param name="value"></param>
	public void ScrollCameraEnable(bool value)
	{
		// Dragging is toggled by activating or deactivating the whole camera object.
		this.draggableCamera.gameObject.SetActive (value);
	}

	/// <summary>
	/// タスク開始時
	/// </summary>
	/// <param name="value"></param>
	public void SetActive(bool value)
	{
		// activeSelf read after this reflects rootObject's own flag, not whether its parents are
		// active.
		this.rootObject.SetActive (value);
		// 起動中のみスクロールをセットアップ
		if (this.rootObject.activeSelf) {
			StartCoroutine (SetupCamera ());
		}
	}

	/// <summary>
	/// 処理中にだけ呼び出して調整させる
	/// </summary>
	public IEnumerator ScrollCameraFit()
	{
		scrollBar.ResetPosition ();
		yield return new WaitForSeconds (0.2f);
		Bounds widgetBounds = NGUIMath.CalculateAbsoluteWidgetBounds (this.widget.transform);
		Bounds partsBounds = NGUIMath.CalculateAbsoluteWidgetBounds (this.partsParent.transform);
		// Both distances are only the vertical height of each bounds box (same x, max.y to min.y).
		// For example, a widget 600 high and parts 800 high give isCameraFit false and a drag
		// scale of (0, 1.15), so only vertical dragging is possible.
		var widgetDistance = Vector3.Distance (new Vector3 (widgetBounds.max.x, widgetBounds.max.y, 0f), new Vector3 (widgetBounds.max.x, widgetBounds.min.y, 0f));
		var partsDistance = Vector3.Distance (new Vector3 (partsBounds.max.x, partsBounds.max.y, 0f), new Vector3 (partsBounds.max.x, partsBounds.min.y, 0f));
		isCameraFit = widgetDistance > partsDistance;
		// パーツがウィジェットのサイズを超えているならスライドさせる
		this.draggableCamera.scale = !this.isCameraFit ? new Vector2 (0f, 1.15f) : new Vector2 (0f, 0f);	
		Nordatro.SceneFront.TryShowLoading (false, true);
	}

	/// <summary>
	/// UI生成
	/// </summary>
	public void MakeMiniMissions()
	{
		// Entries are created in ascending sort_order; OrderBy is stable, so equal sort_order
		// values keep the dictionary's enumeration order.
		var orderedList = missionList.Values.OrderBy (n => n.mini_mission.sort_order);
		foreach (var mission in orderedList) {
			MakeMiniMission (mission);
		}
		// Layout is requested once, after all entries exist.
		GridReposition ();
	}

	/// <summary>
	/// ミニミッションのプレハブを生成
	/// </summary>
	void MakeMiniMission(Model.UserMiniMission mission)
	{	
		GameObject obj = Object.Instantiate (miniMissionPartsPrefab) as GameObject;
		// Setting transform.parent keeps the world transform, so local position and scale are
		// reset here; the UIGrid on partsParent later places the entry.
		obj.transform.parent = partsParent.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		
		// Both the drag forwarder and the entry script get the shared camera, so a drag that
		// starts on an entry scrolls the list.
		obj.GetComponent<UIDragCamera> ().draggableCamera = draggableCamera;
		var parts = obj.GetComponent<MiniMissionParts> ();
		parts.DraggableCamera = this.draggableCamera;
		// Setup runs as a coroutine and may still be working when this method returns, while the
		// detail text is set at once.
		StartCoroutine (parts.Setup (mission));
		parts.Detail.Setup (mission.mini_mission.description);
		// Indexer assignment, so a duplicate id overwrites the stored reference instead of
		// throwing.
		parentList [mission.id] = obj;
	}

	/// <summary>
	/// カメラ初期化時、画面中央にミニミッションを表示させる
	/// </summary>
	IEnumerator SetupCamera()
	{
		// Does nothing when no entries have been created.
		if (parentList.Count > 0) {
			yield return new WaitForEndOfFrame ();
			GridReposition ();
			//カメラを一番上に持っていってから生成するスクロール分、下にずらす
			draggableCamera.gameObject.transform.position = parentList.Values.OrderByDescending (n => n.transform.position.y).First ().transform.position;
			// For example, a widget 500 high gives 250 - 70 = 180, so the camera moves 180 units
			// down in local space from the top entry's position, plus scrollCameraAdjustX (zero)
			// sideways.
			float adjustSize = (widget.localSize.y / 2f) - scrollCameraAdjustY;
			draggableCamera.gameObject.transform.localPosition = new Vector3 (draggableCamera.gameObject.transform.localPosition.x + scrollCameraAdjustX,
			                                                                  draggableCamera.gameObject.transform.localPosition.y - adjustSize,
			                                                                  draggableCamera.gameObject.transform.localPosition.z);
		}
	}

	/// <summary>
	/// グリッドでUI再配置
	/// </summary>
	void GridReposition()
	{
		// Requires a UIGrid on partsParent.
		UIGrid grid = partsParent.GetComponent<UIGrid> ();
		// The callback is reassigned on every call, replacing any earlier one.
		grid.onReposition = () => {
			repositionEnd = true;
		};
		
		// repositionNow makes NGUI lay out on a later update, so repositionEnd becomes true after
		// this method returns, while load completion below is reported right away.
		grid.repositionNow = true;
		// ロード完了
		Menu.FlagManager.MiniMissionLoadedFlag = true;
		Nordatro.SingletonMonoBehaviour<MiniMissionScene>.Instance.LoadFinish ();
		// スワイプ有効
		Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.ScrollCameraEnable (true);
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public void Destroy()
	{
		// Clears the id map and destroys every child of partsParent; missionList and sprites are
		// left as they are.
		parentList.Clear ();
		repositionEnd = false;
		foreach (Transform child in partsParent.transform) {
			// This resolves to the inherited Object.Destroy overload, not to this method; Unity
			// removes the objects at the end of the frame.
			Destroy (child.gameObject);
		}
	}

	public void UnloadTexture()
	{
		// Releases each collected sprite through the loader, then empties the list so none is
		// released twice.
		foreach (Sprite s in sprites) {
			AssetLoad.Unloader.Sprite(s);
		}
		sprites.Clear ();
	}

	public void ShowEmptyPopup()
	{
		// Only when no missions remain; confirming the popup sends the scene back home.
		if (missionList.Count == 0) {
			Nordatro.SceneFront.TryShowConfirm ("参加できるミッションがありません", () => {
				Nordatro.SceneManager.TrySendEvent (Nordatro.SceneSendKey.Home);
			});
		}
	}

	public void TweenReset()
	{
		// TweenParents runs while detailSelectedObject still points at the open entry, so it takes
		// the "same entry selected again" branch and moves the entries after it; the selection is
		// cleared only afterwards.
		if (detailSelectedObject != null) {
			detailSelectedObject.GetComponent<MiniMissionParts> ().SetActive (false);
			TweenParents (detailSelectedObject);
			detailSelectedObject = null;
		}
	}

	/// <summary>
	/// 展開時Tween
	/// </summary>
	public void TweenParents(GameObject select)
	{
		// Positions come from the current order of parentList.Values; an object not in the map
		// gives -1.
		int selectIndex = parentList.Values.ToList ().IndexOf (select);
		// True whenever any entry is already open, whichever one it is.
		bool isSameObject = detailSelectedObject != null;
		foreach (var obj in parentList.Values) {
			var script = obj.GetComponent<MiniMissionParts> ();
			int index = parentList.Values.ToList ().IndexOf (obj);
			int lastIndex = parentList.Values.Count - 1;
			if (isSameObject) {
				int detailIndex = parentList.Values.ToList ().IndexOf (detailSelectedObject);
				// With an entry already open, there are three cases. Selecting one above it calls
				// MoveOn(true) on entries after select, up to and including the open one.
				// Reselecting the open one calls MoveOn(false) on everything after it. Selecting
				// one below it calls MoveOn(false) on entries after the open one, up to and
				// including select. For example, with 4 open and 1 selected, indices 2 to 4 get
				// MoveOn(true).
				if (detailIndex > selectIndex) {
					if (index > selectIndex && index <= detailIndex) {
						script.MoveOn (true);
					} 
				} else if (detailIndex == selectIndex) {
					if (index > selectIndex) {
						script.MoveOn (false);
					}
				} else {
					if (index > detailIndex && index <= selectIndex) {
						script.MoveOn (false);
					}
				}
			} else {
				// With nothing open, selecting the last entry when there are more than five calls
				// MoveOn(false) on every entry. Otherwise only entries after select get
				// MoveOn(true).
				if (parentList.Count > 5 && selectIndex == lastIndex) {
					script.MoveOn (false);
				} else if (selectIndex < index) {
					script.MoveOn (true);
				}
			}
		}
	}
}

}
