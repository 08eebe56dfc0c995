/********************************************
 * ミニミッション 全般表示のUI.
 *******************************************/
namespace MiniMissionEngine
{
    using UnityEngine;

	/// <summary>
	/// 全般表示のUIクラス.
	/// </summary>
	public class GeneralUI : MonoBehaviour {
		[SerializeField]
		private GameObject headerObject = null;	// ヘッダーオブジェクト.
		[SerializeField]
		private GameObject footerObject = null;	// フッターオブジェクト.
		[SerializeField]
		private MiniMissionState state = null; // 現状のステート.
		[SerializeField]
		private IconUI icon = null;
		public IconUI Icon {get {return this.icon;} set {this.icon = value;}}

		/// <summary>
		/// アクティブの設定.
		/// </summary>
		public void SetActive(bool value)
		{
			// Header and footer are always shown or hidden together. Neither field is
			// null-checked, so both must be assigned in the Inspector.
			headerObject.SetActive(value);
			footerObject.SetActive(value);
        }
		
        /// <summary>
        /// 戻るを押したとき.
        /// </summary>
        public void BackButton()
        {
			// The back button only acts while the state machine is in the List state. In any other
			// state, such as Reward, the press does nothing here.
			if (this.state.IsList == true) {
				// ホームに送る
                Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
            }
		}
	}
}
