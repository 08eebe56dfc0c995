/*
 * Drives one row of the mini-mission list. Setup fills the row's icons and texts from a
 * UserMiniMission and shows either the progress block or the receive button. OnClick animates the
 * row's preferred height between a collapsed 95 and an expanded 178 to show or hide the
 * description. OnSubmit stores the row's claimable id in the shared mission state, where
 * ActionReceive reads it. The scroll list calls UpdateRender every frame, and it hides the row
 * through the CanvasGroup alpha whenever the row's world rectangle is outside the camera's view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Model;

namespace MiniMission
{
	public class ListParts : MonoBehaviour
	{
		[SerializeField] private CanvasGroup canvasGroup = null;
		[SerializeField] private LayoutElement layout = null;
		[SerializeField] private Image listFlame = null;
		[SerializeField] private Image detailFlame = null;
		[SerializeField] private Image categoryIcon = null;
		[SerializeField] private Image typeIcon = null;
		[SerializeField] private Image toggleIcon = null;
		[SerializeField] private Image rewardIcon = null;
		[SerializeField] private Image progressLabel = null;
		[SerializeField] private Image progressPercent = null;
		[SerializeField] private Image buttonImage = null;
		[SerializeField] private Text titleText = null;
		[SerializeField] private Text detailText = null;
		[SerializeField] private Text progressText = null;
		[SerializeField] private GameObject uiProgress = null;
		[SerializeField] private GameObject uiSubmit = null;
		[SerializeField] private GameObject uiDetail = null;

		/// <summary>
		/// Filled on first access by the rectTransform getter and reused after that.
		/// </summary>
		RectTransform _rect;
		public RectTransform rectTransform
		{
			get
			{
				return _rect == null
					? _rect = GetComponent<RectTransform>()
					: _rect;
			}
		}

		/// <summary>
		/// Non-null while a height animation runs; OnClick ignores taps until the completion
		/// callback sets it back to null, and Setup kills a running tween when the row is reused.
		/// </summary>
		Tween tween;
		/// <summary>
		/// Id handed to the shared state by OnSubmit: the mission's id when it is cleared,
		/// otherwise 0.
		/// </summary>
		int receiveId;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		/// <summary>
		/// リストのスクロール時に描画状態を更新
		/// </summary>
		public void UpdateRender(Vector2 cameraMin, Vector2 cameraMax)
		{
			// ワールド座標に変換
			Vector3 uiMin = rectTransform.TransformPoint(
				new Vector3(rectTransform.rect.xMin, rectTransform.rect.yMin, 0f));

			// ワールド座標に変換
			Vector3 uiMax = rectTransform.TransformPoint(
				new Vector3(rectTransform.rect.xMax, rectTransform.rect.yMax, 0f));

			// Overlap test between the row's world corners and the camera's world corners, with
			// inclusive edges; for example, a camera spanning y -5 to 5 and a row spanning y 5 to
			// 7 still count as visible.
			bool isRenderVisible = cameraMin.x <= uiMax.x && uiMin.x <= cameraMax.x
				&& cameraMin.y <= uiMax.y && uiMin.y <= cameraMax.y;

			float alpha = isRenderVisible ? 1f : 0f;

			// Alpha is written only when it changes, so rows that stay on screen or off screen
			// skip a redundant write each frame.
			if (canvasGroup.alpha != alpha) canvasGroup.alpha = alpha;
		}

		/// <summary>
		/// データをセットする
		/// </summary>
		public void Setup(UserMiniMission data)
		{
			// Rows are pooled and reused, so a height tween left over from the previous mission is
			// stopped before the height is reset to the collapsed 95.
			if (tween != null) tween.Kill();

			layout.preferredHeight = 95f;
			uiDetail.SetActive(false);

			var asset = MiniMissionManager.Asset;

			listFlame.sprite = asset.FindSprite("bg_minimission_list");
			detailFlame.sprite = asset.FindSprite("bg_minimission_detail");
			buttonImage.sprite = asset.FindSprite("btn_complete");

			titleText.text = data.mini_mission.name;
			rewardIcon.sprite = asset.GetReward(data.mini_mission.reward);

			categoryIcon.sprite = asset.GetCategoryIcon(data.mini_mission.category);
			// An icon without a matching sprite is hidden rather than shown empty; SetNativeSize
			// sizes a visible icon to its sprite.
			if (categoryIcon.sprite != null)
			{
				categoryIcon.gameObject.SetActive(true);
				categoryIcon.SetNativeSize();
			}
			else
			{
				categoryIcon.gameObject.SetActive(false);
			}

			typeIcon.sprite = asset.GetTypeIcon(data.mini_mission.period);
			if (typeIcon.sprite != null)
			{
				typeIcon.gameObject.SetActive(true);
				typeIcon.SetNativeSize();
			}
			else
			{
				typeIcon.gameObject.SetActive(false);
			}

			// An empty description hides the toggle icon and leaves detailText empty, and OnClick
			// relies on that empty text to refuse expanding.
			if (string.IsNullOrEmpty(data.mini_mission.description))
			{
				detailText.text = string.Empty;
				toggleIcon.gameObject.SetActive(false);
			}
			else
			{
				detailText.text = data.mini_mission.description;
				toggleIcon.gameObject.SetActive(true);
				toggleIcon.sprite = asset.FindSprite("icon_detail_open");
				toggleIcon.SetNativeSize();
			}

			// A cleared mission shows the receive button and arms receiveId; an uncleared one
			// shows its progress percentage and resets receiveId to 0.
			if (data.cleared)
			{
				receiveId = data.id;

				uiProgress.SetActive(false);
				uiSubmit.SetActive(true);
			}
			else
			{
				receiveId = 0;

				uiProgress.SetActive(true);
				uiSubmit.SetActive(false);

				// 進捗情報
				progressLabel.sprite = asset.FindSprite("label_miimission_progress");
				progressLabel.SetNativeSize();
				progressPercent.sprite = asset.FindSprite("unit_minimission_progress");
				progressPercent.SetNativeSize();

				progressText.text = data.progress_percentage.ToString();
			}
		}

		/// <summary>
		/// 受け取り処理を実行
		/// </summary>
		public void OnSubmit()
		{
			// Only records the id; ActionReceive later reads it, resets it and sends the reward
			// request.
			MiniMissionManager.State.UserMiniMissionId = receiveId;
		}

		/// <summary>
		/// リストの詳細ウィンドウの表示をON/OFF
		/// </summary>
		public void OnClick()
		{
			// tween中は実行しない
			// detailTextが空のときは実行しない
			if (tween != null || string.IsNullOrEmpty(detailText.text)) return;

			SoundController.PlaySE(Nordatro.Sound.SE.TapNext, null, null);

			var asset = MiniMissionManager.Asset;

			// Collapsing shrinks the row first and deactivates the detail block only when the 0.2
			// s tween finishes, while expanding activates the block before growing to 178, so the
			// content stays present during both animations.
			if (uiDetail.activeSelf)
			{
				toggleIcon.sprite = asset.FindSprite("icon_detail_open");
				toggleIcon.SetNativeSize();

				// 詳細画面を非アクティブ化
				Vector2 sizeDelta = new Vector2(layout.preferredWidth, 95f);
				tween = layout.DOPreferredSize(sizeDelta, 0.2f);
				// Clearing tween in the completion callback is what lets the next tap through.
				tween.OnComplete(() =>
					{
						uiDetail.SetActive(false);
						tween = null;
					});
			}
			else
			{
				toggleIcon.sprite = asset.FindSprite("icon_detail_close");
				toggleIcon.SetNativeSize();

				uiDetail.SetActive(true);

				// 詳細コンポーネント全体
				Vector2 sizeDelta = new Vector2(layout.preferredWidth, 178f);
				tween = layout.DOPreferredSize(sizeDelta, 0.2f);
				tween.OnComplete(() => tween = null);
			}
		}
	}
}
