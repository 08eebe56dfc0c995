namespace ModelExtension
{
    using Model;
    using Nordatro;

/// <summary>ユーザーアイテム拡張メソッド</summary>
public static class UserItemExtension
{

    /// <summary>アイテム取得</summary>
    public static Item TryItem(this UserItem self)
    {
        // マスターデータがある場合
        if (self.item != null) return self.item;

        // マスターを取得する
        return MasterData.GetItem(self.item_id);
    }
}
}
