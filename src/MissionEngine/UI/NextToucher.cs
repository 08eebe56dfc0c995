namespace MissionEngine.UI
{
	using UnityEngine;

	/// <summary>
	/// ミッションリザルト画面を進めるタッチエリア
	/// </summary>
	public class NextToucher : MonoBehaviour
	{
		/// <summary>
		/// 外部指定・可視状態
		/// </summary>
		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		/// <summary>
		/// クリック時
		/// </summary>
		private void OnClick()
		{
			// A tap only clears the wait flag; the screen flow reads this flag to move on.
			if (MissionScene.State.IsResultTapWait)
			{
				MissionScene.State.IsResultTapWait = false;
			}
		}
	}
}
