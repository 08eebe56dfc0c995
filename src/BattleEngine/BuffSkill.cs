/*
 * Tracks buff and debuff skills that last for a timer or a number of waves. Add registers each
 * skill under a sequential number. StatusSpawn starts or refreshes an effect, either globally on
 * the BuffSkillData itself or per player or enemy through IndividualBuff and IndividualEffect.
 * TimeCount and WaveCount advance every counter, then UpdateStatus passes player-target skills to
 * BattleManager.Data.Blaze. Per-unit effects keep only the skill number and look their data up in
 * BattleManager.Data.BuffSkill, so that instance must hold the skill they refer to; AggregateValue
 * and IsEffect answer queries over the active global skills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{

  /// <summary>
  /// バフスキル
  /// </summary>
  public class BuffSkill
  {

    #region プロパティ

    /// <summary>
    /// プロジェクトにあるのバフスキル
    /// </summary>
    Dictionary<int, BuffSkillData> skills = new Dictionary<int, BuffSkillData>();

    /// <summary>
    /// ユーザにあるのスキル効果
    /// </summary>
    Dictionary<int, IndividualBuff> players = new Dictionary<int, IndividualBuff>();

    /// <summary>
    /// トロフの敵にあるのスキル効果
    /// </summary>
    Dictionary<int, IndividualBuff> enemies = new Dictionary<int, IndividualBuff>();

    #endregion


    #region アクセスメソッド

    /// <summary>
    /// スキルを取る
    /// </summary>
    /// <param name="num">バフスキルの番号</param>
    /// <returns>該当スキルデータ</returns>
    public BuffSkillData this[int num]
    {
      get
      {
        // Throws KeyNotFoundException for a number Add never returned; numbers run 0, 1, 2 in the
        // order skills were added.
        return skills[num];
      }
    }

    /// <summary>
    /// スキルデータを配列に変換
    /// </summary>
    /// <returns>バフスキルデータ配列</returns>
    public BuffSkillData[] ToArray()
    {
      // The array is a snapshot, so later Add calls do not change it.
      return skills.Values.ToArray();
    }

    /// <summary>
    /// プレイヤーのスキル状態を取る
    /// </summary>
    /// <param name="id">プレイヤーID</param>
    /// <returns>プレイヤーのスキル状態</returns>
    public IndividualBuff PlayerBuff(int id)
    {
      // Returns null, not an empty IndividualBuff, for a player with no per-player StatusSpawn
      // yet; the key is the player's weapon data Id, as StatusSpawn(skill, player) stores it.
      return players.ContainsKey(id) ? players[id] : null;
    }

    /// <summary>
    /// 敵のスキル状態を取る
    /// </summary>
    /// <param name="id">敵ID</param>
    /// <returns>敵のスキル状態</returns>
    public IndividualBuff EnemyBuff(int id)
    {
      // Null when no skill has been spawned on this enemy; the key is the enemy's WaveEnemyId.
      return enemies.ContainsKey(id) ? enemies[id] : null;
    }

    /// <summary>
    /// スキルを追加する
    /// </summary>
    /// <param name="data">追加するスキル</param>
    /// <returns>スキルの番号</returns>
    public int Add( BuffSkillData data )
    {
      // The number is the count before adding, and nothing in this class removes entries, so the
      // keys stay 0..Count-1; the passed object's Number is overwritten, e.g. the third Add
      // returns 2.
      var num = skills.Count;
      data.Number = num;
      skills.Add(num, data);
      return num;
    }

    /// <summary>
    /// 認識のタイム更新
    /// </summary>
    /// <param name="delta">タイム</param>
    public void TimeCount(float delta)
    {
      // Only Timer-duration entries move here; Wave-duration and inactive ones ignore the time
      // delta.
      foreach (var pair in skills)
      {
        pair.Value.TimeCountUp(delta);
      }
      foreach (var pair in players)
      {
        pair.Value.TimeCountUp(delta);
      }
      foreach (var pair in enemies)
      {
        pair.Value.TimeCountUp(delta);
      }

      // Runs after all counters have moved, so Blaze is handed skills that expired in this same
      // tick.
      UpdateStatus();
    }

    /// <summary>
    /// 認識の数更新
    /// </summary>
    /// <param name="count">ウエーブの数</param>
    public void WaveCount(int count = 1)
    {
      // Same pass as TimeCount, but only Wave-duration entries move; one wave per call by default.
      foreach (var pair in skills)
      {
        pair.Value.WaveCountUp(count);
      }
      foreach (var pair in players)
      {
        pair.Value.WaveCountUp(count);
      }
      foreach (var pair in enemies)
      {
        pair.Value.WaveCountUp(count);
      }

      UpdateStatus();
    }

    /// <summary>
    /// バフやデバフステータスを作る
    /// </summary>
    /// <param name="skill">スキルデータ</param>
    public void StatusSpawn(BuffSkillData skill)
    {
      // Instant skills fall through here with no effect state, no UI and no status update.
      if ( skill.IsCountType )
      {
        // Re-applying an active skill only restarts its duration and spawns no second UI status,
        // e.g. a 3-wave skill at counter 2 goes back to 0 and lasts 3 more waves.
        if (skill.IsEffect)
          skill.CounterReset();
        else
        {
          skill.EffectStart();
          BattleManager.UI.Root.Control.BuffStatus.Spawn(skill);
        }
        // Pushes the new state to Blaze at once instead of waiting for the next TimeCount or
        // WaveCount.
        UpdateStatus();
      }
    }

    /// <summary>
    /// バフやデバフステータスを作る
    /// </summary>
    /// <param name="skill">スキルデータ</param>
    /// <param name="player">プレイヤー</param>
    public void StatusSpawn(BuffSkillData skill, Player player)
    {
      if ( skill.IsCountType )
      {
        IndividualBuff buff;
        // Players are keyed by their weapon's data Id cast to int; PlayerBuff must be asked with
        // the same value.
        var id = (int)player.Data.Weapon.Data.Id;
        if (!players.TryGetValue(id, out buff))
        {
          buff = new IndividualBuff();
          players.Add( id, buff );
        }
        // Effect creates the per-skill entry on first use; unlike the global overload, this one
        // spawns no UI and does not call UpdateStatus.
        var effect = buff.Effect(skill.Number);
        if ( effect.IsEffect )
          effect.CounterReset();
        else 
          effect.EffectStart();
      }
    }

    /// <summary>
    /// バフやデバフステータスを作る
    /// </summary>
    /// <param name="skill">スキルデータ</param>
    /// <param name="enemy">敵</param>
    public void StatusSpawn(BuffSkillData skill, Enemy enemy)
    {
      if (skill.IsCountType)
      {
        IndividualBuff buff;
        // Enemies are keyed by WaveEnemyId; the rest mirrors the player overload.
        if (!enemies.TryGetValue(enemy.Data.WaveEnemyId, out buff))
        {
          buff = new IndividualBuff();
          enemies.Add(enemy.Data.WaveEnemyId, buff);
        }
        var effect = buff.Effect(skill.Number);
        if (effect.IsEffect)
          effect.CounterReset();
        else 
          effect.EffectStart();
      }
    }

    /// <summary>
    /// すべてのバフやデバフステータスを作る
    /// </summary>
    public void StatusReSpawn()
    {
      // Recreates the on-screen status for every active global skill; inactive ones are skipped.
      var status = BattleManager.UI.Root.Control.BuffStatus;
      foreach (var pair in skills)
      {
        if (pair.Value.IsEffect)
        {
          status.Spawn(pair.Value);
        }
      }
    }


    /// <summary>
    /// 範囲、対象、種類からスキル値を取る
    /// </summary>
    /// <param name="target">対象</param>
    /// <param name="type">種類</param>
    /// <returns>スキル値</returns>
    public float AggregateValue(Skill.Target target, Skill.Range range, Skill.Parameter parameter, Skill.MathType type)
    {
      // Only active skills matching all four keys contribute their ParameterValue; the local name
      // hides the field, hence this.skills.
      var skills =
        from
          skill in this.skills
        where
               skill.Value.Target == target
            && skill.Value.MathType == type
            && skill.Value.Range == range
            && skill.Value.Parameter == parameter
        && skill.Value.IsEffect
        select skill.Value.ParameterValue;

      // With no match the type's DefaultValue is returned, because Aggregate without a seed throws
      // on an empty sequence.
      if (skills.Count() == 0)
        return type.DefaultValue();

      // Folds left to right: one match returns its value unchanged, and values a, b, c give
      // Compute(Compute(a, b), c).
      return skills.Aggregate((now, next) => type.Compute(now, next));
    }


    /// <summary>
    /// スキルがでいるか
    /// </summary>
    /// <param name="target">対象</param>
    /// <param name="parameter">変化するパラメーター</param>
    /// <param name="type">計算種類</param>
    /// <param name="range">プレイヤー限定か</param>
    /// <returns>true:でいる</returns>
    public bool IsEffect(Skill.Target target, Skill.Parameter parameter, Skill.Range range, Skill.MathType type)
    {
      // Target and parameter must always match, while Range.None and MathType.None act as
      // wildcards that skip their filters.
      var skills =
        this.skills.Where(skill => skill.Value.Target == target && skill.Value.Parameter == parameter);
      if (range != Skill.Range.None)
        skills = skills.Where(skill => skill.Value.Range == range);
      if (type != Skill.MathType.None)
        skills = skills.Where(skill => skill.Value.MathType == type);

      // True as soon as any filtered skill is active.
      return skills.Any(skill => skill.Value.IsEffect);
    }

    #endregion


    #region 内部メソッド

    /// <summary>
    /// スタータス値を最新化
    /// </summary>
    /// <remarks>NOTE:今はプレイヤーのみ</remarks>
    void UpdateStatus()
    {
      // Skills are passed on whether active or not, so an expired one is still handed over once
      // its counter runs out.
      foreach (var pair in skills)
      {
        if (pair.Value.Target == Skill.Target.Player)
        {
          UpdatePlayer(pair.Value);
        }
        if (pair.Value.Target == Skill.Target.Enemy)
        {
          UpdateEnemy(pair.Value);
        }
      }
    }

    /// <summary>
    /// プレイヤースキル値更新
    /// </summary>
    /// <param name="data">スキルデータ</param>
    void UpdatePlayer(BuffSkillData data)
    {
      BattleManager.Data.Blaze.SetBuff(data);
    }

    /// <summary>
    /// 敵のスキル値が更新
    /// </summary>
    /// <param name="data">スキルデータ</param>
    void UpdateEnemy(BuffSkillData data)
    {
    }

    #endregion

    #region 出力メソッド

    /// <summary>
    /// MessagePack出力
    /// </summary>
    /// <returns>出力されたデータ</returns>
    public byte[] ToMsgPac()
    {
      // RecoveryPoint stores these bytes under "buff-skill" and unpacks them back into a BuffSkill
      // on Load.
      var packer = new MsgPack.ObjectPacker();
      return packer.Pack(this);
    }

    #endregion
  }


  /// <summary>
  /// バフスキル データ
  /// </summary>
  [Serializable]
  public class BuffSkillData : IBuffSkillData
  {
    #region プロパティ

    /// <summary>
    /// スキルの番号
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Number { get; set; }

    /// <summary>
    /// スキルの対象
    /// </summary>
    public Skill.Target Target { get; private set; }

    /// <summary>
    /// スキルの人数
    /// </summary>
    public Skill.Range Range { get; private set; } 

    /// <summary>
    /// 効果値の演算子
    /// </summary>
    public Skill.MathType MathType { get; private set; }

    /// <summary>
    /// 効果値
    /// </summary>
    public Skill.Parameter Parameter { get; private set; }

    /// <summary>
    /// スキルの持続時間
    /// </summary>
    public Skill.Duration Duration { get; private set; }

    /// <summary>
    /// 効果値
    /// </summary>
    public ObscuredFloat ParameterValue { get; private set; }

    /// <summary>
    /// 持続値
    /// </summary>
    public ObscuredFloat DurationValue { get; private set; }

    /// <summary>
    /// イファクトID
    /// </summary>
    public ObscuredInt EffectID { get; private set; }

    /// <summary>
    /// でているか
    /// </summary>
    ObscuredBool isEffect = false;

    /// <summary>
    /// でているか
    /// </summary>
    public bool IsEffect { get { return isEffect; } }

    /// <summary>
    /// 重ね掛け数
    /// </summary>
    ObscuredFloat counter = 0;

    /// <summary>
    /// 重ね掛け数
    /// </summary>
    public float Counter { get { return counter; } }

    /// <summary>
    /// 計測型か
    /// </summary>
    public bool IsCountType { get { return Duration == Skill.Duration.Wave || Skill.Duration.Timer == Duration; } }

    /// <summary>
    /// 即時型か
    /// </summary>
    public bool IsInstantType { get { return Skill.Duration.Instant == Duration; } }

    /// <summary>
    /// 残ったタイム
    /// </summary>
    public int TimeLeft { get { return isEffect ? UnityEngine.Mathf.CeilToInt(DurationValue - counter) : 0; } }

    #endregion


    #region アクセスメソッド

    /// <summary>
    /// バフスキル データ
    /// </summary>
    public BuffSkillData() { }


    /// <summary>
    /// バフスキル データ
    /// </summary>
    public BuffSkillData(
      Skill.Target target, 
      Skill.Range range,
      Skill.MathType mathType, 
      Skill.Parameter parameter, 
      float parameterValue, 
      Skill.Duration duration, 
      float durationValue,
      int effectId
      )
    {
      // The skill starts inactive with a zero counter; Number stays 0 until BuffSkill.Add assigns
      // it.
      Target = target;
      Range = range;
      MathType = mathType;
      Parameter = parameter;
      ParameterValue = parameterValue;
      Duration = duration;
      DurationValue = durationValue;
      EffectID = effectId;
    }

    /// <summary>
    /// 効果発動
    /// </summary>
    public void EffectStart()
    {
      // Instant skills never become active here, so their IsEffect stays false and TimeLeft stays
      // 0.
      if ( IsCountType)
      {
        isEffect = true;
        CounterReset();
      }
    }

    /// <summary>
    /// カウント更新
    /// </summary>
    public void CounterReset()
    {
      // Restarts the elapsed count without touching isEffect, so on an active skill it gives a
      // full DurationValue again.
      counter = 0;
    }

    /// <summary>
    /// タイム カウントアップ
    /// </summary>
    /// <param name="delta">タイム</param>
    public void TimeCountUp(float delta)
    {
      // Only Timer skills take time deltas.
      if (Duration == Skill.Duration.Timer)
      {
        CountUp(delta);
      }
    }
    /// <summary>
    /// ウエーブ カウントアップ
    /// </summary>
    /// <param name="num">ウエーブ</param>
    public void WaveCountUp(int num)
    {
      // Only Wave skills count waves; the int is widened to float by CountUp.
      if (Duration == Skill.Duration.Wave)
      {
        CountUp(num);
      }
    }

    void CountUp(float delta)
    {
      // An inactive skill's counter stays frozen at its last value until EffectStart resets it.
      if (!isEffect) return;

      counter += delta;
      // The effect ends when the count reaches the duration: with DurationValue 5 and deltas of 2
      // the counter goes 2, 4, 6 and stops on the third call, after which TimeLeft is 0.
      if ( DurationValue <= counter )
      {
        isEffect = false;
      }
    }
    #endregion
  }

  /// <summary>
  /// Holds one IndividualEffect per skill number for a single player or enemy, created on demand by
  /// Effect.
  /// </summary>
  public class IndividualBuff
  {
    #region プロパティ
    /// <summary>
    /// 状態
    /// </summary>
    System.Collections.Generic.Dictionary<int, IndividualEffect> effects = new Dictionary<int, IndividualEffect>();

    /// <summary>
    /// 状態一覧
    /// </summary>
    public System.Collections.Generic.IDictionary<int, IndividualEffect> Effects { get { return effects; } }
    #endregion

    #region アクセスメソッド
    /// <summary>
    /// 初期か
    /// </summary>
    public IndividualBuff() { }

    /// <summary>
    /// スキル状態を取る
    /// </summary>
    /// <param name="id">スキルの番号</param>
    /// <returns>生態</returns>
    public IndividualEffect Effect(int id)
    {
      IndividualEffect effect;
      // A missing entry is created and kept, so asking for a skill's state also registers it for
      // later counting.
      if ( !effects.TryGetValue(id, out effect) )
      {
        effect = new IndividualEffect(id);
        effects.Add(id, effect);
      }
      return effect;
    }
    #endregion

    #region 内部メソッド
    /// <summary>
    /// 認識のタイム更新
    /// </summary>
    /// <param name="delta">タイム</param>
    public void TimeCountUp(float delta)
    {
      // Each effect decides between Timer and Wave by its own skill's Duration.
      foreach (var pair in effects)
      {
        pair.Value.TimeCountUp(delta);
      }
    }

    /// <summary>
    /// 認識の数更新
    /// </summary>
    /// <param name="num">ウエーブの数</param>
    public void WaveCountUp(int num)
    {
      foreach (var pair in effects)
      {
        pair.Value.WaveCountUp(num);
      }
    }
    #endregion
  } 

  /// <summary>
  /// Per-unit active flag and counter for one skill; duration settings come from the shared
  /// BuffSkillData looked up by number.
  /// </summary>
  public class IndividualEffect
  {

    #region プロパティ
    /// <summary>
    /// バフスキルの番号
    /// </summary>
    ObscuredInt skilId;

    /// <summary>
    /// バフスキルの値
    /// </summary>
    public BuffSkillData Data { get { return BattleManager.Data.BuffSkill[skilId]; } }

    /// <summary>
    /// カウント数値
    /// </summary>
    ObscuredFloat counter;

    /// <summary>
    /// デバフ状態 
    /// </summary>
    ObscuredBool isEffect;

    /// <summary>
    /// 効果状態
    /// </summary>
    public bool IsEffect { get { return isEffect; } }

    /// <summary>
    /// 残ったタイム
    /// </summary>
    public int TimeLeft { get { return isEffect ? UnityEngine.Mathf.CeilToInt((float)Data.DurationValue - (float)counter) : 0; } }
    #endregion

    #region アクセスメソッド
    /// <summary>
    /// スキル状態の初期か
    /// </summary>
    public IndividualEffect() {}
    /// <summary>
    /// スキル状態の初期か
    /// </summary>
    /// <param name="id">スキルの番号</param>
    public IndividualEffect(int id)
    {
      // Only the number is kept; Data looks it up in BattleManager.Data.BuffSkill on every access,
      // so it throws if that instance does not hold the number.
      skilId = id;
    }

    /// <summary>
    /// 効果発動
    /// </summary>
    public void EffectStart()
    {
      // Same rule as BuffSkillData.EffectStart: only Wave and Timer skills become active.
      if (Data.IsCountType)
      {
        isEffect = true;
        // From here TimeLeft rounds up, e.g. DurationValue 10 and counter 3.2 give 7.
        CounterReset();
      }
    }

    /// <summary>
    /// カウント更新
    /// </summary>
    public void CounterReset()
    {
      counter = 0;
    }
    #endregion

    #region 内部メソッド
    /// <summary>
    /// タイム カウントアップ
    /// </summary>
    /// <param name="delta">タイム</param>
    public void TimeCountUp(float delta)
    {
      if (Data.Duration == Skill.Duration.Timer)
      {
        CountUp(delta);
      }
    }
    /// <summary>
    /// ウエーブ カウントアップ
    /// </summary>
    /// <param name="num">ウエーブ</param>
    public void WaveCountUp(int num)
    {
      if (Data.Duration == Skill.Duration.Wave)
      {
        CountUp(num);
      }
    }

    /// <summary>
    /// Ends this unit's effect when its own counter reaches the shared skill's DurationValue,
    /// independent of the global counter on BuffSkillData.
    /// </summary>
    void CountUp(float delta)
    {
      if (!isEffect) return;

      counter += delta;
      if (Data.DurationValue <= counter)
      {
        isEffect = false;
      }
    }
    #endregion
  }
}
