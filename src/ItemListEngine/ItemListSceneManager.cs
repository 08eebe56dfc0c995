using FormationEngine;

namespace ItemListEngine
{
	/// <summary>
	/// Event keys for the item scene; conditions match them by name, so renaming one breaks graph
	/// transitions.
	/// </summary>
	public class ItemListSceneManager : Menu.SceneManager<ItemListSceneManager>
	{
		/// <summary>
		/// シーン送信キー
		/// </summary>
		public enum SceneSendKey
		{
			/// <summary>
			/// 待機
			/// </summary>
			Standby,
			/// <summary>
			/// ロード
			/// </summary>
			Load,
			/// <summary>
			/// 作成
			/// </summary>
			Make,
			/// <summary>
			/// トップ
			/// </summary>
			Top,
			/// <summary>
			/// 強化作成(テスト)
			/// </summary>
			WeaponMake,
			/// <summary>
			/// 武器一覧
			/// </summary>
			WeaponList,
			/// <summary>
			/// 確認ポップアップ
			/// </summary>
			Confirm,
			/// <summary>
			/// 強化完了ポップアップ
			/// </summary>
			Finish,
			/// <summary>
			/// ソートポップアップ
			/// </summary>
			Sort,
		}
	}
}
