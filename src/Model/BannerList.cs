using System;

namespace Model
{

/// <summary>「GET:bannerList」レスポンスデータ</summary>
[Serializable]
public class BannerList : ApiResponse
{

	/// <summary>"banners"</summary>
	public Banner[] banners;    
}
}
