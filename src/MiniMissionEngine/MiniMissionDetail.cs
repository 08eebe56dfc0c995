/********************************************
 * ミニミッション詳細.
 *******************************************/
namespace MiniMissionEngine
{
    using UnityEngine;

	/// <summary>
	/// ミニミッション詳細のクラス.
	/// </summary>
	public class MiniMissionDetail : MonoBehaviour
	{
		[SerializeField]
		private UI2DSprite bg = null;		// 背景.
		public UI2DSprite Bg {get {return bg;}}
		[SerializeField]
		private UILabel label = null;		// 説明ラベル.

        /// <summary>
		/// セットアップ.
		/// </summary>
		public void Setup(string description)
		{
			// 説明文.
			label.text = description;
		}

        /// <summary>
		/// 表示設定.
		/// </summary>
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
			// When open, the background and label draw at 50 and 51, which is above rows at rest
			// (0 to 5) but below a raised row (100 to 150). When closed they drop to 10 and 11,
			// and the label always stays one step above the background.
			if (value) {
				this.bg.depth = 50;
				this.label.depth = 51;
			}
			else {
				this.bg.depth = 10;
				this.label.depth = 11;
			}
		}

	}
}
