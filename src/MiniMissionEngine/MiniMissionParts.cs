/********************************************
 * ミニミッション パーツ.
 *******************************************/
namespace MiniMissionEngine
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using Model;
    using Nordatro;
    using Menu;

	/// <summary>
	/// ミニミッション パーツのクラス.
	/// </summary>
	public class MiniMissionParts : MonoBehaviour
	{
		[SerializeField]
		private UI2DSprite category = null;         // カテゴリ.
		[SerializeField]
		private UILabel title = null;               // タイトル.
		[SerializeField]
		private UI2DSprite reward = null;           // 報酬.
		[SerializeField]
		private UI2DSprite button = null;			// 報酬獲得ボタン.   
		[SerializeField]
		private UI2DSprite icon = null;				// アイコン.
		[SerializeField]
		private UILabel percentValue = null;		// 達成率値.
		[SerializeField]
		private UI2DSprite percent = null;			// 達成率テキスト.
		[SerializeField]
		private UI2DSprite period = null;			// 期間テキスト.
		[SerializeField]
		private UI2DSprite opened = null;			// 開閉ボタン.
		[SerializeField]
		private GameObject buttonOn = null;			// ボタンON.
		[SerializeField]
		private GameObject buttonOff = null;		// ボタンOFF.
		[SerializeField]
		private MiniMissionDetail detail = null;	// 詳細.
		public MiniMissionDetail Detail {get {return detail;} set {detail = value;}}
		[Space(5)]
		[SerializeField]
		private UI2DSprite bg = null;				// 背景.
		[SerializeField]
		private UI2DSprite periodLabel = null;		// 進行中テキスト.
		[SerializeField]
		private UI2DSprite percentLabel = null;		// パーセントテキスト.
		[SerializeField]
		private UI2DSprite detailBg = null;			// 詳細の背景.
		[Space(5)]
		[SerializeField]
		private Sprite defaultRewardTexture = null; // 報酬画像.
		// ***** 内部変数 **************************
		private bool detailActive = false;
		/// <summary>
		/// Kept from Setup so that RewardButton can hand this exact mission to RewardUI.
		/// </summary>
		private UserMiniMission miniMission = null;

		/// <summary>
		/// セットアップ.
		/// </summary>
		public IEnumerator Setup(UserMiniMission mission)
		{
			// パーツ.
			bg.sprite2D = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("bg_minimission_list");
			// The frame sprites come from the scene atlas, so Setup requires MiniMissionLoadAction
			// to have loaded it first.
			periodLabel.sprite2D = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("label_miimission_progress");
			percentLabel.sprite2D = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("unit_minimission_progress");
			detailBg.sprite2D = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("bg_minimission_detail");
			button.sprite2D = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("btn_complete");

			// タイトル.
			title.text = mission.mini_mission.name;			
			// カテゴリ
			category.sprite2D = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.GeneralUI.Icon.Load(mission.mini_mission.category);
			// MakePixelPerfect sizes the widget to its sprite's native pixel size, so each icon
			// keeps its own dimensions.
			category.MakePixelPerfect();
			// 期間.
			period.sprite2D = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.GeneralUI.Icon.Load(mission.mini_mission.period);
			period.MakePixelPerfect();
			// ミッションを保持.
			miniMission = mission;
			// 報酬画像.
			var setup = this.SetupRewardTexture(mission.mini_mission.reward);
			// The reward image may need a bundle load, so Setup yields until that finishes. Only
			// then are the button states set.
			while (setup.MoveNext()) {
				yield return null;
			}
			// ボタンのオンオフ・文章.
			if (mission.cleared) {
				// ボタンON.
				buttonOn.SetActive(true);
				// A cleared mission shows only the claim button, and its percentage label is left
				// as it was.
				buttonOff.SetActive(false);
			}
			else {
				// ボタンOFF.
				buttonOn.SetActive(false);
				buttonOff.SetActive(true);
				// The progress is shown as a plain ToString, so 40 becomes "40". The unit is drawn
				// separately by the percentLabel sprite.
				percentValue.text = mission.progress_percentage.ToString();
			}
		}

		/// <summary>
		/// 報酬画像設定.
		/// </summary>
		private IEnumerator SetupRewardTexture(MiniMission_Reward rewardItem)
		{
			// NullCheck.
			if (rewardItem != null) {
				// content_type picks the loader. Weapon and Job load a bundle and yield, and Item
				// uses an icon lookup with no wait. Any other type, or a null reward, falls back
				// to defaultRewardTexture.
				switch (rewardItem.content_type) {
				case "Weapon":
					// 武器画像.
					var weaponLoad = this.LoadWeaponTexture(rewardItem.content_id);
					while (weaponLoad.MoveNext()) {
						yield return null;
					}
					break;
				case "Job":
					// 兵隊画像.
					var jobLoad = this.LoadJobTexture(rewardItem.content_id);
					while (jobLoad.MoveNext()) {
						yield return null;
					}
					break;
				case "Item":
					// アイテム画像.
					reward.sprite2D = AssetLoad.ItemIcon.GetIcon(rewardItem.content_id);
					reward.MakePixelPerfect();
					// MakePixelPerfect first sets the native size. BasedOnWidth then makes height
					// follow width, so setting width to adjustWidth scales the image while keeping
					// its aspect ratio: a 120x80 icon becomes 40 by about 27.
					reward.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
					reward.width = this.adjustWidth;
					break;
				default:
					this.reward.sprite2D = defaultRewardTexture;
					break;
				}
			}
			else {
				this.reward.sprite2D = defaultRewardTexture;
			}
		}

		/// <summary>
		/// 武器画像ロード.
		/// </summary>
		private IEnumerator LoadWeaponTexture(int textureId)
		{
			// Each call creates its own loader for the given content_id. Its bundle must finish
			// loading before LoadTexture can read from it.
			var assetLoader = new AssetLoad.WeaponParts(textureId);
			// バンドル読み込み.
			var load = assetLoader.LoadBundle();
			while (load.MoveNext()) {
				yield return null;
			}
			var loadSprite = assetLoader.LoadTexture("stand_s").ToSprite(true);
			// The new sprite is added to ListUI.Sprites, so the list keeps track of every sprite
			// these loaders create.
			SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.Sprites.Add(loadSprite);
			reward.sprite2D = loadSprite;
			this.reward.MakePixelPerfect();
			this.reward.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			this.reward.width = this.adjustWidth;
		}

		/// <summary>
		/// 兵隊画像ロード.
		/// </summary>
		private IEnumerator LoadJobTexture(int textureId)
		{
			var assetLoader = new AssetLoad.PartnerParts(textureId);
			var load = assetLoader.LoadBundle();
			while (load.MoveNext()) {
				yield return null;
			}
			// Job rewards use the thumbnail texture where weapon rewards use stand_s. The sizing
			// steps match the weapon branch.
			var loadSprite = assetLoader.LoadTexture("thumbnail").ToSprite(true);
			SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.Sprites.Add(loadSprite);
			reward.sprite2D = loadSprite;
			this.reward.MakePixelPerfect();
			this.reward.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			this.reward.width = this.adjustWidth;
		}

		/// <summary>
		/// ドラッグカメラ設定.
		/// </summary>
		public UIDraggableCamera DraggableCamera
		{
			set {
				// Hands the camera to the drag handler on the detail background, so drags that
				// start on the detail panel move that camera.
				this.detail.Bg.GetComponent<UIDragCamera>().draggableCamera = value;
			}
		}

		/// <summary>
		/// クリック.
		/// </summary>
		private void OnClick()
		{
			// ロード制限.
			if (!SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.isTween) {
				// The shared isTween flag is set before anything moves, so taps on every row are
				// ignored until a slide's onComplete in SetActive clears it.
				SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.isTween = true;
				SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.TweenParents(this.gameObject);
				// 説明文セット.
				if (this.detailActive) {
					// detailActive only changes inside the slide callbacks, so it reflects the
					// panel's state after the last finished slide.
					SetActive(false);
				}
				else {
					SetActive(true);
				}
			}
		}

		/// <summary>
		/// 下の説明文をクリック.
		/// </summary>
		public void DetailClick()
		{
			// ロード制限.
			if (!SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.isTween) {
				// isTween blocks further taps until the close tween's onComplete clears it.
				SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.isTween = true;
				SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.TweenParents(this.gameObject);
				// Unlike OnClick, which toggles, a tap on the description can only close the
				// panel.
				SetActive(false);
			}
		}

		/// <summary>
		/// 報酬を獲得.
		/// </summary>
		public void RewardButton()
		{
			// The mission is handed over before Reward is sent, so RewardUI already holds it when
			// MiniMissionRewardAction calls RewardUI.Setup.
			SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.RewardUI.SelectedMission = this.miniMission;
			// 送信.
			SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.SendEvent(MiniMissionSceneManager.SceneSendKey.Reward);
		}

		/// <summary>
		/// 前面表示の設定.
		/// </summary>
		public void ParentActive(bool value)
		{
			if (value) {
				// Raised depths of 100 to 150 lift this row above rows at rest (0 to 5) and above
				// its detail panel at 50, so the panel slides out from under the row.
				this.bg.depth = 100;
				this.category.depth = 110;
				this.title.depth = 120;
				this.reward.depth = 130;
				this.button.depth = 140;
				this.icon.depth = 110;
				this.percentValue.depth = 120;
				this.percent.depth = 130;
				this.opened.depth = 140;
				this.period.depth = 150;
			}
			else {
				this.bg.depth = 0;
				this.category.depth = 1;
				this.title.depth = 2;
				this.reward.depth = 3;
				this.button.depth = 4;
				this.icon.depth = 1;
				this.percentValue.depth = 2;
				this.percent.depth = 3;
				this.opened.depth = 4;
				this.period.depth = 5;
			}
		}

		/// <summary>
		/// 表示設定.
		/// </summary>
		public void SetActive(bool value)
		{
			// Both branches raise the row and show the panel first. Only the close callback lowers
			// them again, so the panel stays visible during the whole 0.1 second slide in either
			// direction.
			if (value) {
				this.ParentActive(true);
				detail.SetActive(true);
				// 説明移動.
				var afterPos = this.detail.gameObject.transform.localPosition.y - this.moveDistance;
				var time = 0.1f;
				// 移動の終了を監視
				LTDescr ltRotate = LeanTween.moveLocalY(this.detail.gameObject, afterPos, time);
				ltRotate.onComplete = () =>
				{
					this.detailActive = true;
					SceneManager<MiniMissionSceneManager>.Instance.ListUI.isTween = false;
					this.opened.sprite2D = SceneManager<MiniMissionSceneManager>.Instance.GeneralUI.Icon.Load("DetailClose");
					// SelectedDisable runs before detailSelectedObject is overwritten, so the row
					// that was open before is the one closed. That row's close callback then finds
					// this row in detailSelectedObject and leaves it set.
					SelectedDisable();
					Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.ListUI.detailSelectedObject = this.gameObject;
				};
			}
			else {
				this.ParentActive(true);
				detail.SetActive(true);
				// 説明移動.
				var afterPos = this.detail.transform.localPosition.y + this.moveDistance;
				var time = 0.1f;
				// 移動の終了を監視
				LTDescr ltRotate = LeanTween.moveLocalY(this.detail.gameObject, afterPos, time);
				ltRotate.onComplete = () =>
				{
					this.ParentActive(false);
					detail.SetActive(false);
					this.detailActive = false;
					SceneManager<MiniMissionSceneManager>.Instance.ListUI.isTween = false;
					this.opened.sprite2D = SceneManager<MiniMissionSceneManager>.Instance.GeneralUI.Icon.Load("DetailOpen");
					// The shared selection is cleared only if it still points at this row. A close
					// started because another row opened therefore does not wipe that row's
					// selection.
					if (SceneManager<MiniMissionSceneManager>.Instance.ListUI.detailSelectedObject == this.gameObject) {
						SceneManager<MiniMissionSceneManager>.Instance.ListUI.detailSelectedObject = null;
					}
				};
			}
		}

		/// <summary>
		/// すでに開かれたものは閉じる.
		/// </summary>
		private void SelectedDisable()
		{
			// If no row is open, nothing is closed. Otherwise the open row runs its own close
			// slide, and that slide's callback also sets isTween to false.
			if (SceneManager<MiniMissionSceneManager>.Instance.ListUI.detailSelectedObject != null) {
				SceneManager<MiniMissionSceneManager>.Instance.ListUI.detailSelectedObject
					.GetComponent<MiniMissionParts>()
					.SetActive(false);
			}
		}

		/// <summary>
		/// 上下移動.
		/// </summary>
		public void MoveOn(bool value)
		{
			// 上下移動タイプ.
			var pos = value ? -moveDistance : moveDistance;
			// true shifts the whole row down by 85 and false shifts it up by 85, relative to where
			// it is at the call. The callback is empty, so nothing waits for the move to end.
			var time = 0.1f;
			// 移動の終了を監視
			LTDescr ltRotate = LeanTween.moveLocalY(
				this.gameObject,
				this.gameObject.transform.localPosition.y + pos,
				time);
			ltRotate.onComplete = () =>
			{
			};
		}

		/// <summary>
		/// Reward images are resized to this width, and their height follows the aspect ratio.
		/// </summary>
		int adjustWidth = 40;		// 報酬画像の調整値
		/// <summary>
		/// The same distance is used for the detail panel slide and for MoveOn, so a row shift
		/// matches the panel's travel.
		/// </summary>
		float moveDistance = 85.0f;	// 上下移動相対距離.
	}
}
