namespace WarRoom.UI {

	/// <summary>
	/// 演出インタフェース
	/// </summary>
	public interface ISelectEffect {

		/// <summary>
		/// エフェクト表示
		/// </summary>
		void ShowEffect();
	}
}
