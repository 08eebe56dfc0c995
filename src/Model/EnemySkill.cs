using System;

namespace Model
{

/// <summary>「MasterData.EnemySkill」敵スキル情報テーブル</summary>
[Serializable]
public class EnemySkill
{
    // 敵スキル情報テーブルのid
    public int id;

    // 順番
    public int number;

    // 行動タイプ
    public string skill_type;

    // パラメーター
    public int param;

    // 発動順
    public int enemy_behavior_number;

    // 有効無効
    public bool enabled;
}

}
