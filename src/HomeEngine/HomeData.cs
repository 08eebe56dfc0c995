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

		/// <summary> バナー一覧.</summary>
		public Model.Banner[] Banners { get; private set; }

		/// <summary> お知らせ一覧.</summary>
		public Model.Information[] Informations { get; private set; }

		/// <summary>
		/// バナー一覧設定
		/// </summary>
		public void SetBanner(BannerList list)
		{
				Banners = list.banners;
		}

		/// <summary>
		/// お知らせ一覧設定
		/// </summary>
		public void SetInformation(InformationList list)
		{
				Informations = list.information;
		}
}
}
