using System;

namespace Model
{

/// <summary>「MasterData.EventBanner」イベントバナーテーブル</summary>
[Serializable]
public class EventBanner
{

	/// <summary>画像名</summary>
	public string image_name;

	/// <summary>有効無効</summary>
	public bool enabled;

	/// <summary>リンクページ</summary>
	public string link_to;  
}
}
