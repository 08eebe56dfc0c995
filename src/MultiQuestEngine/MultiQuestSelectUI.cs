using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
	/// <summary>
	/// マルチクエストの選択肢UI.
	/// </summary>
	public class MultiQuestSelectUI : MonoBehaviour
	{
		/// <summary>
		/// ランダムボタン.
		/// </summary>
		[SerializeField]
		private Image randomButton;
		/// <summary>
		/// 友達ボタン.
		/// </summary>
		[SerializeField]
		private Image friendButton;

		/// <summary>
		/// ルートオブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject rootObject;
		
		/// <summary>
		/// アクティブフラグ.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void RootEnable (bool value) {
			// Setup has nothing to initialise, so showing or hiding the root is all this UI does.
			rootObject.SetActive (value);
		}
	
		/// <summary>
		/// 初期化.
		/// </summary>
		public void Setup () {
		}
	}
}
