/*
 * Shows the outcome banner: Setup maps the result string to a sprite for both images, and
 * ShowRecord plays Show and ends when Loop becomes current.
 */
namespace MissionEngine.UI
{
	using System.Collections;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ミッション実績
	/// </summary>
	public class MissionRecord : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Image frontImage;
		[SerializeField]
		private Image backImage;
		[Space(10.0f)]
		[SerializeField]
		private Sprite successSprite;
		[SerializeField]
		private Sprite greatSprite;
		[SerializeField]
		private Sprite failedSprite;

		/// <summary>
		/// 外部指定・可視状態
		/// </summary>
		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup(ResultMission result)
		{
			// 結果に応じたテキストを読込
			Sprite sprite = null;
			// Separate ifs on distinct strings, so at most one matches; failure and cancel share
			// the failed sprite, and any other string leaves sprite null and assigns null to both
			// images.
			if (result.Result == "success")
			{
				sprite = this.successSprite;
			}
			if (result.Result == "big_success")
			{
				sprite = this.greatSprite;
			}
			if (result.Result == "failure")
			{
				sprite = this.failedSprite;
			}
			if (result.Result == "cancel")
			{
				sprite = this.failedSprite;
			}

			// アセット反映
			this.frontImage.sprite = sprite;
			this.backImage.sprite = sprite;
			this.frontImage.SetNativeSize();
			this.backImage.SetNativeSize();
		}
		/// <summary>
		/// 演出開始
		/// </summary>
		public IEnumerator ShowRecord()
		{
			// Jumps straight to Show instead of setting a bool like the other panels; the wait
			// ends on Loop being current, not on Show finishing.
			this.animator.Play("Show");

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Loop"))
				{
					break;
				}

				yield return null;
			}
		}
	}
}
