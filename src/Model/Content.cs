using System;

namespace Model
{

/// <summary>ログインボーナス報酬コンテント</summary>
[Serializable]
public class Content
{
    // コンテン名
    public string content_name;

    // コンテン種類
    public string content_type;

    // テクスチャID
    public int texture_id;

    // 数量
    public int quantity;
}
}
