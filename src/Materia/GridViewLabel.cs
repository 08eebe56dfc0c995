namespace Materia
{
    /// <summary>
    /// 素材一覧のグリッド表示設定: the value shown under each gem; None hides it.
    /// </summary>
    public enum GridViewLabel
    {
        None,
        Level,
        Rarity,
        Effect,
        Karat,
        Weight,
    }
}
