/*
 * One reward item cell: Setup fills the icon and count and leaves the cell invisible and dimmed,
 * and ShowTween returns a tween that fades it in and flashes the icon, which RewardItem places in
 * its sequence.
 */
namespace MissionEngine.UI
{
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	public class RewardItemUnit : MonoBehaviour
	{
		[SerializeField]
		private GameObject counter;
		[SerializeField]
		private CanvasGroup canvasGroup;
		[SerializeField]
		private Image itemIcon;
		[SerializeField]
		private Text countText;

		/// <summary>
		/// 結果アイテムデータからセットアップ
		/// </summary>
		/// <param name="item">Item.</param>
		public void Setup(ResultItem item)
		{
			// 表示設定
			if (1 < item.Count)
			{
				this.counter.SetActive(true);
				this.countText.text = item.Count.ToString();
			}
			else
			{
				this.counter.SetActive(false);
			}

			// アイコン読込
			this.itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(item.ItemId);
			this.itemIcon.SetNativeSize();

			// Half-grey is the resting tint that ShowTween returns to after its flash.
			this.itemIcon.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			this.canvasGroup.alpha = 0.0f;
		}

		/// <summary>
		/// 演出開始
		/// </summary>
		public Tween ShowTween()
		{
			Color colorE = new Color(1f, 1f, 1f, 1f);
			Color colorS = new Color(0.5f, 0.5f, 0.5f, 1f);
			Sequence colorAction = DOTween.Sequence();
			colorAction.Append(this.itemIcon.DOColor(colorE, 0.15f));
			colorAction.Append(this.itemIcon.DOColor(colorS, 0.15f));

			Tween fadeAction = this.canvasGroup.DOFade(1.0f, 0.3f);

			Sequence combine = DOTween.Sequence();
			combine.Append(fadeAction);
			// Timeline: fade runs 0 to 0.3 s; at 0.2 s the icon goes to white over 0.15 s, then
			// back to grey over 0.15 s, ending at 0.5 s.
			combine.Insert(0.2f, colorAction);
			return combine;
		}
	}
}
