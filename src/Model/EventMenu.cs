using System;

namespace Model
{

/// <summary>「MasterData.EventMenu」イベントメニューテーブル</summary>
[Serializable]
public class EventMenu
{

    /// <summary>画像名</summary>
    public string image_name;

    /// <summary>リンクページ</summary>
    public string link_to;  
}

}
