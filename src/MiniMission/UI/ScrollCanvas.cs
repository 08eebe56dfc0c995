/*
 * Fills the scrolling mission list and culls rows outside the view. Setup deactivates all pooled
 * rows, then walks the ids in the data's sorted order and activates a free row for each mission.
 * When the pool runs out it clones the first row, and it places all rows in order under content
 * before resetting the draggable camera. Update compares each active row with the scroll camera's
 * visible world area every frame, and rows outside it are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;

namespace MiniMission.UI
{
	public class ScrollCanvas : MonoBehaviour
	{
		[SerializeField] private Transform uiCamera = null;
		[SerializeField] private GameObject emptyItem = null;
		[SerializeField] private RectTransform content = null;
		[SerializeField] private List<ListParts> pool = null;

		UIDraggableCamera draggable;
		Camera scrollCamera;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		/// <summary>
		/// ミッション情報を設定
		/// </summary>
		public void Setup()
		{
			// プールオブジェクトを非アクティブ化
			foreach (var parts in pool)
			{
				parts.SetActive(false);
			}

			// プールオブジェクトを再利用しながら生成
			ListParts listParts = null;
			UserMiniMission data = null;
			var ids = MiniMissionManager.Data.CreateSortData();
			var missions = MiniMissionManager.Data.Missions;

			int cnt = 0;
			// The empty placeholder depends on the number of sorted ids, not on how many of them
			// are found in Missions.
			emptyItem.SetActive(ids.Length == 0);

			foreach (int id in ids)
			{
				// データがない場合はスキップ
				if (!missions.TryGetValue(id, out data)) continue;

				// 未使用のプールオブジェクトを検索
				listParts = null;
				for (int i = 0, max = pool.Count; i < max; ++i)
				{
					if (!pool[i].gameObject.activeSelf)
					{
						listParts = pool[i];
						break;
					}
				}

				// プールオブジェクトが未登録ならば生成
				if (listParts == null)
				{
					// New rows are cloned from pool[0] and added to the pool, so the pool must
					// hold at least one row and is never shrunk here.
					listParts = Instantiate(pool[0]);
					var trans = listParts.rectTransform;
					trans.SetParent(content);
					trans.localPosition = Vector3.zero;
					trans.localScale = Vector3.one;
					pool.Add(listParts);
				}

				// cnt counts only rows that were placed, so skipped ids leave no gaps in sibling
				// order.
				listParts.rectTransform.SetSiblingIndex(cnt++);
				listParts.SetActive(true);
				listParts.Setup(data);
			}

			if (draggable == null)
			{
				draggable = uiCamera.GetComponent<UIDraggableCamera>();
			}

			draggable.Press(true);
			uiCamera.localPosition = Vector3.zero;
		}

		void Update()
		{
			// ドラック中の描画フレームをカリング
			if (scrollCamera == null)
			{
				scrollCamera = uiCamera.GetComponent<Camera>();
			}

			int max = pool.Count;
			if (scrollCamera.isActiveAndEnabled && 0 < max)
			{
				// カメラのrectの描画範囲が存在する場合のみ実行
				if (0f < scrollCamera.rect.width && 0f < scrollCamera.rect.height)
				{
					// カメラの綺麗な描画範囲を作る(カメラの範囲指定を1にしておく)
					// 画面外の場合は非表示に
					var cameraMin = scrollCamera.ViewportToWorldPoint(
						new Vector3(0f, 0f, 0f));
					var cameraMax = scrollCamera.ViewportToWorldPoint(
						new Vector3(1f, 1f, 0f));

					for (int i = 0; i < max; ++i)
					{
						if (pool[i].gameObject.activeSelf)
						{
							// ワールド座標上のカメラ描画範囲と現在のオブジェクトの描画範囲を比較
							pool[i].UpdateRender(cameraMin, cameraMax);
						}
					}
				}
			}
		}
	}
}
