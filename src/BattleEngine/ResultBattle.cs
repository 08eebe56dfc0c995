using System.Collections.Generic;

namespace BattleEngine
{
  /// <summary>
  /// 戦闘リザルトデータ
  /// </summary>
  public class ResultBattle
  {

    /// <summary>
    /// リザルトデータ
    /// </summary>
    /// <param name="isWin">勝利判定</param>
    /// <param name="name">コンテンツ名</param>
    /// <param name="bonuses">ボーナス項目</param>
    /// <param name="rank">ランク情報</param>
    /// <param name="ruby">ルビー情報</param>
    /// <param name="fame">知名度情報</param>
    /// <param name="players">プレイヤー情報</param>
    /// <param name="drops">ドロップ情報</param>
    public ResultBattle(bool isWin, string name, List<int> bonuses, ResultRank rank, ResultRuby ruby, ResultFame fame, List<ResultPlayer> players, ResultDrops drops)
    {
      // Lists and objects are stored as passed, not copied, so later changes by the caller show
      // through.
      IsWin = isWin;
      Name = name;
      Bonuses = bonuses;
      Rank = rank;
      Ruby = ruby;
      Fame = fame;
      Players = players;
      Drops = drops;
    }

    /// <summary>
    /// 勝利判定
    /// </summary>
    public bool IsWin { get; private set; }

    /// <summary>
    /// コンテンツ名
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// ボーナス項目
    /// </summary>
    public List<int> Bonuses { get; private set; }

    /// <summary>
    /// ルビー情報
    /// </summary>
    public ResultRuby Ruby { get; private set; }

    /// <summary>
    /// ランク情報
    /// </summary>
    public ResultRank Rank { get; private set; }

    /// <summary>
    /// 知名度情報
    /// </summary>
    public ResultFame Fame { get; private set; }

    /// <summary>
    /// 参加者情報
    /// </summary>
    public List<ResultPlayer> Players { get; private set; }

    /// <summary>
    /// ドロップ情報
    /// </summary>
    public ResultDrops Drops { get; private set; }

    /// <summary>
    /// ブレイブゲージの増加 (set from the finish reply; not shown until then).
    /// </summary>
    public ResultBrave Brave { get; set; } = new ResultBrave(false, 0, 0);

  }

  /// <summary>
  /// ドロップアイテム情報
  /// </summary>
  public class ResultDropItem
  {
    /// <summary>
    /// アイテムID
    /// </summary>
    public int ItemId { get; set; }

    /// <summary>
    /// 職業ID
    /// </summary>
    public int JobId { get; set; }

    /// <summary>
    /// コンテンツ名
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int Count { get; set; }
  }

  /// <summary>
  /// ドロップ武器情報
  /// </summary>
  public class ResultDropWeapon
  {
    /// <summary>
    /// 武器ID
    /// </summary>
    public int WeaponId { get; set; }

    /// <summary>
    /// 武器属性ID
    /// </summary>
    public int ElementId { get; set; }

    /// <summary>
    /// 武器種類ID
    /// </summary>
    public int TypeId { get; set; }

    /// <summary>
    /// レアリティコード
    /// </summary>
    public string RarityCode { get; set; }

    /// <summary>
    /// コンテンツ名
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 紹介文
    /// </summary>
    public string Intro { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int Count { get; set; }

    /// <summary>
    /// ステータスランダムデータ
    /// </summary>
    public DropStatus Status { get; set; }
  }

  /// <summary>
  /// ドロップデータ
  /// </summary>
  public class ResultDrops
  {
    /// <summary>
    /// ドロップアイテム情報
    /// </summary>
    List<ResultDropItem> items = new List<ResultDropItem>();

    /// <summary>
    /// ドロップ武器情報
    /// </summary>
    List<ResultDropWeapon> weapons = new List<ResultDropWeapon>();

    /// <summary>
    /// 特別報酬情報
    /// </summary>
    List<ResultReward> rewards = new List<ResultReward>();

    /// <summary>
    /// ドロップアイテム情報
    /// </summary>
    public IList<ResultDropItem> Items { get { return items; } }

    /// <summary>
    /// ドロップ武器情報
    /// </summary>
    public IList<ResultDropWeapon> Weapons { get { return weapons; } }

    /// <summary>
    /// 特別報酬情報
    /// </summary>
    public IList<ResultReward> Rewards { get { return rewards; } }

    /// <summary>
    /// ドロップアイテム追加
    /// </summary>
    /// <param name="item">アイテム</param>
    public void AddItem(ResultDropItem item)
    {
      // The Items, Weapons and Rewards properties return these same lists, so entries can also be
      // added through them.
      items.Add(item);
    }

    /// <summary>
    /// ドロップ武器追加
    /// </summary>
    /// <param name="weapon">武器</param>
    public void AddWeapon(ResultDropWeapon weapon)
    {
      weapons.Add(weapon);
    }

    /// <summary>
    /// 特別報酬追加
    /// </summary>
    /// <param name="reward">報酬</param>
    public void AddReward(ResultReward reward)
    {
      rewards.Add(reward);
    }
  }

  /// <summary>
  /// 知名度情報
  /// </summary>
  public class ResultFame
  {
    /// <summary>
    /// 現在値
    /// </summary>
    public long Current { get; set; }

    /// <summary>
    /// 獲得ボーナス
    /// </summary>
    public long Bonus { get; set; }

    /// <summary>
    /// 増加値
    /// </summary>
    public long Addition { get; set; }

    /// <summary>
    /// 知名度獲得ボーナス詳細
    /// </summary>
    /// <remarks>
    /// [0]:ダメージボーナス
    /// [1]:初回達成ボーナス
    /// [2]:トロフィー達成ボーナス
    /// [3]:闘技場戦績ボーナス
    /// </remarks>
    public long[] Records { get; set; }
  }

  /// <summary>
  /// プレイヤー情報
  /// </summary>
  public class ResultPlayer
  {
    /// <summary>
    /// バトルプレイヤー
    /// </summary>
    public Player Battle { get; set; }

    /// <summary>
    /// 並び順
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// 敗者判定
    /// </summary>
    public bool IsLost { get; set; }

    /// <summary>
    /// Mvp判定
    /// </summary>
    public bool IsMvp { get; set; }

    /// <summary>
    /// スキルポイント獲得判定
    /// </summary>
    public bool SkillUp { get; set; }

    /// <summary>
    /// レベル
    /// </summary>
    public int JobLevel { get; set; }

    /// <summary>
    /// 最大レベル
    /// </summary>
    public int JobMaxLevel { get; set; }

    /// <summary>
    /// 現在経験値
    /// </summary>
    public int JobExpCurrent { get; set; }

    /// <summary>
    /// 増加経験値
    /// </summary>
    public int JobExpAddition { get; set; }

    /// <summary>
    /// レベルアップの経験値
    /// </summary>
    public int[] NextExp { get; set; }

    /// <summary>
    /// 装備マテリアの成長 (filled from the finish reply on a win; empty otherwise, and the
    /// materia step is then skipped).
    /// </summary>
    public ResultMateria[] Materias { get; set; } = new ResultMateria[0];
    public int MateriaExpAddition { get; set; }
  }

  /// <summary>
  /// ランク情報
  /// </summary>
  public class ResultRank
  {
    /// <summary>
    /// レベル
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// 現在経験値パーセント
    /// </summary>
    public int Current { get; set; }

    /// <summary>
    /// 増加経験値パーセント
    /// </summary>
    public int Addition { get; set; }

    /// <summary>
    /// レベルアップの経験値
    /// </summary>
    public int[] NextExp { get; set; }
  }

  /// <summary>
  /// 特別報酬情報
  /// </summary>
  public class ResultReward
  {
    /// <summary>
    /// アイテムID
    /// </summary>
    public int ItemId { get; set; }

    /// <summary>
    /// 職業ID
    /// </summary>
    public int JobId { get; set; }

    /// <summary>
    /// コンテンツ名
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int Count { get; set; }
  }

  /// <summary>
  /// ルビー情報
  /// </summary>
  public class ResultRuby
  {
    /// <summary>
    /// 現在値
    /// </summary>
    public int Current { get; set; }

    /// <summary>
    /// 増加値
    /// </summary>
    public int Addition { get; set; }
  }

}
