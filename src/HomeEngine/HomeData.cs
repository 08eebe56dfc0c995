using Nordatro;
using Model;

namespace HomeEngine
{
/// <summary>
/// ホーム画面状態保持クラス
/// </summary>
public class HomeData
{
		/// <summary> 自身のユーザー情報.</summary>
		public MyData MyData { get; set; }
}
}
