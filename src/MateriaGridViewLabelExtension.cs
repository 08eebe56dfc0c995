/*
 * Extension methods for GridViewLabel. Next cycles Level → Rarity → Effect → Karat → Weight and
 * back to Level, and ImageName maps each label to a button image name. Any value not listed falls
 * back to Level's entry in both methods.
 */
using UnityEngine;

using Materia;
/// <summary>
/// 素材一覧のグリッド表示設定の拡張クラス
/// </summary>
public static class MateriaGridViewLabelExtension
{
    /// <summary>
    /// 次の順番にするGridViewLabelを取得する
    /// </summary>
    public static GridViewLabel Next(this GridViewLabel label)
    {
        switch (label)
        {
            case GridViewLabel.Level: return GridViewLabel.Rarity;
            case GridViewLabel.Rarity: return GridViewLabel.Effect;
            case GridViewLabel.Effect: return GridViewLabel.Karat;
            case GridViewLabel.Karat: return GridViewLabel.Weight;
            // Weight and any unlisted value wrap around to Level.
            default: return GridViewLabel.Level;
        }
    }

    /// <summary>ボタン表示用の画像名を取得</summary>
    public static string ImageName(this GridViewLabel label)
    {
        switch (label)
        {
            case GridViewLabel.Rarity: return "btnlabel_display_rarity";
            case GridViewLabel.Effect: return "btnlabel_display_influence";
            case GridViewLabel.Karat: return "btnlabel_display_karat";
            case GridViewLabel.Weight: return "btnlabel_display_weight";
            // Level and any unlisted value use the level image.
            default: return "btnlabel_display_level";
        }
    }
}
