/*
 * Models one enemy in battle by wrapping its EnemyData with UI and state, and turns player hits
 * into damage, drops, logs and the end-of-battle check. DamageImpact and BlazeDamageImpact each
 * create a DamageDelay coroutine and register a callback on the trigger event; each time the
 * callback is invoked it advances the coroutine one step and returns true once the coroutine has
 * finished. CallTriggerEvent hands this enemy to that trigger event. Each hit goes through
 * DamageReflect for damage, heal, guard break and popups, then drops sapphires and rubies.
 * AllDeadCheck finishes the battle once the whole troop is down, and Clear releases the UI and
 * state.
 */
namespace BattleEngine {
  using BattleEngine.UI;    
  using CodeStage.AntiCheat.ObscuredTypes;
  using Nordatro;
  using Sound = Nordatro.Sound;
  using SmoothMoves;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;
  using UnityEngine.UI;

  public class Enemy {

    /// <summary>
    /// Last break state whose portrait was applied; it is null until the first update, so the first
    /// Update sets a texture whenever the weapon id is non-zero.
    /// </summary>
    private System.Nullable<bool> isBreakGirl;

    public Enemy( EnemyData data ) {
      this.Data = data;
      this.TriggerEvent = new EnemyTriggerEvent();
    }
    
    public EnemyData Data { get; private set; }
    
    public EnemyState State { get; set; }

    public BattleEngine.UI.Adversarial UIAdversarial { get; set; }

    private EnemyTriggerEvent TriggerEvent { get; set; }

    public Player LastTargetPlayer { get; private set; }

    /// <summary>
    /// Only an enemy with HP left that is made and either in battle or sliding in counts as a
    /// target.
    /// </summary>
    public bool IsTargetAttack() {
      if ( Data.HpEmpty ) { return false; }
      if ( !Data.IsMade ) { return false; }
      return State.IsBattle || State.IsSlideIn;
    }

    public void Update( float delta ) {
      UpdateEnemyGirl();
    }

    private void UpdateEnemyGirl() {
      // A WeaponId of 0 skips the portrait swap entirely.
      if ( (int)Data.WeaponId == 0 ) { return; }
      // Textures are looked up only when the break flag differs from the last applied one, not
      // every frame.
      if ( isBreakGirl.HasValue && isBreakGirl.Value == Data.IsBreak ) { return; }
      isBreakGirl = Data.IsBreak;
      Texture2D texture = null;
      if ( isBreakGirl.Value ) {
        texture = BattleManager.Asset.WeaponDamageLL( Data.WeaponId );
      } else {
        texture = BattleManager.Asset.WeaponStandLL( Data.WeaponId );
      }
      // A null texture leaves the current portrait in place, but isBreakGirl is already updated,
      // so there is no retry until the flag changes again.
      if ( texture != null ) {
        UIAdversarial.Bone.SetGirlTexture( texture );
      }
    }

    public void CallTriggerEvent() {
      if ( TriggerEvent != null ) {
        TriggerEvent.Call( this );
      }
    }

    public void AddUserTriggerEvent( UserTriggerEvent trigger ) {
      // Only the trigger's tag is registered.
      TriggerEvent.Add( trigger.tag );
    }

    public void AttackImpact() {
      // The main player is always the target, and is stored before damage so LastTargetPlayer is
      // set during the player's damage handling.
      LastTargetPlayer = BattleManager.Data.Players.MainPlayer;
      // ダメージ
      LastTargetPlayer.DamageImpact( this );
    }

    public void DamageImpact( Player player ) {
      // イベントへダメージ発生情報を追加
      IEnumerator coroutine = this.DamageDelay( player, false );
      // A coroutine body does not run until its first MoveNext, so the shake, log and hits all
      // happen when the trigger event invokes this callback, not here.
      this.TriggerEvent.Add( enemy => !coroutine.MoveNext() );
    }

    public void BlazeDamageImpact( Player player ) {
      IEnumerator coroutine = this.DamageDelay( player, true );
      this.TriggerEvent.Add( enemy => !coroutine.MoveNext() );
    }

    public void FriendDamage( FriendPlayer player, int effectId ) {
      // The damage comes from the friend's per-enemy table keyed by WaveEnemyId, and it is applied
      // even when effectId is 0; only the shake, effect and popup need a positive id.
      long friendDamage = player.Data.EnemyDamages[Data.WaveEnemyId];
      Data.FriendDamage( friendDamage );
      // 画面シェイク
      if ( 0 < effectId ) {
        BattleManager.UI.Root.Battle.Shaker.Shake();
        Vector3 position = SpawnAttackEffect( effectId );
        DamageSpawner damage = BattleManager.UI.Root.Battle.Damage;
        Text text = damage.SpawnSupport( position );
        text.text = friendDamage.ToString();
        UIAdversarial.PlayDamage();
      }
      // 全滅チェック
      this.AllDeadCheck();
      // This runs after AllDeadCheck, and the OR means IsDead is never cleared here.
      Data.IsDead |= Data.HpEmpty;
    }

    // ダメージ情報
    private IEnumerator DamageDelay( Player player, bool isBlaze ) {
      // The hit log is added before any hit resolves, so it stays logged even if a timeout cuts
      // the hits short.
      AttackData atkData = new AttackData( player, this );
      atkData.HitLog.IsBlaze = isBlaze;
      BattleManager.Data.Logger.LastWave.LastHit.Add( atkData.HitLog );
      if ( isBlaze ) {
        BattleManager.Data.Logger.BlazeDriveCountUp();
      }
      // 画面シェイク
      BattleManager.UI.Root.Battle.Shaker.Shake();
      // ダメージ判定
      bool[] impacts = BattleMath.EnemyDamageImpacts( atkData, atkData.HitLog.IsBlaze );
      // Only non-miss hits receive a share of the sapphire and ruby totals; hitCounter advances
      // only on those hits, so impacts {true,false,true} use shares 0 and 1.
      int hitNum = impacts.Count( imp => imp == true );
      int sapphireTotal = BattleMath.SapphireDrop( atkData, hitNum );
      int[] sapphireDrops = BattleMath.Split( sapphireTotal, hitNum );
      float sapphireBonus = 0.0f;
      int rubyTotal = BattleMath.RubyDrop( hitNum );
      int[] rubyDrops = BattleMath.Split( rubyTotal, hitNum );
      int hitCounter = 0;
      for ( int i = 0; i < impacts.Length; i ++ ) {
        // 2回目以降はタイムラグ
        if ( 0 < i ) {
          // From the second hit on, the coroutine yields until 0.15 s of level time has passed,
          // however often it is stepped.
          float wait = Time.timeSinceLevelLoad + 0.15f;
          while ( Time.timeSinceLevelLoad < wait ) { yield return 0; }
        }
        // タイムアウト
        if ( BattleManager.SceneState.IsTimeOut ) {
          break;
        }
        // ダメージ処理
        HitLog.HitData hitData = this.DamageReflect( atkData, impacts[i] );
        if ( !hitData.IsMiss ) {
          int sapphireDrop = sapphireDrops[hitCounter];
          // サファイア発行
          sapphireBonus = BattleMath.SapphireBonus( hitData );
          if ( 1.0f < sapphireBonus ) {
            int bonus = Mathf.FloorToInt( sapphireBonus );
            sapphireBonus -= bonus;
            sapphireDrop += bonus;
          }
          this.DropSapphire( sapphireDrop );
          // ルビー発行
          int rubyDrop = rubyDrops[hitCounter];
          this.DropRuby( rubyDrop );
          hitCounter++;
        }
        // ヒット情報
        atkData.HitLog.Add( hitData );
        // 全滅チェック
        this.AllDeadCheck();
      }
      // サファイア端数分
      if ( 0.0f < sapphireBonus ) {
        this.DropSapphire( 1 );
      }
      // ルビーダウンボーナス
      if ( Data.HpEmpty ) {
        int rubyDrop = BattleMath.RubyDownBonus( atkData );
        this.DropRuby( rubyDrop );
      }
      Data.IsDead |= Data.HpEmpty;
    }

    /// <summary>
    /// Each sapphire rolls its own point value; the spawn delay uses the raw value and the blaze
    /// gain uses the rate-scaled value rounded up, e.g. point 2 at rate 1.5 waits 0.5 s and adds 3.
    /// Points are added only when the spawner invokes the callback.
    /// </summary>
    public void DropSapphire( int count ) {
      UI.DropSpawner drop = BattleManager.UI.Root.Drop;
      for ( int i = 0; i < count; i ++ ) {
        int point = BattleMath.SapphireRandomConvert();
        float wait = 0.25f * point;
        point = Mathf.CeilToInt( point * BattleManager.Data.Basic.SapphireRate );
        drop.SpawnSapphire( this.UIAdversarial.DropPosition, wait, () => {
          BattleManager.Data.Blaze.AddPoint( point );
        } );
      }
    }

    private void DropRuby( int count ) {
      // A RubyRate of 0 or less drops nothing; otherwise each ruby is worth RubyRate and spawns
      // after a fixed 0.7 s.
      if ( 0 < Data.RubyRate ) {
        UI.DropSpawner drop = BattleManager.UI.Root.Drop;
        int point = Data.RubyRate;
        float wait = 0.7f;
        for ( int i = 0; i < count; i ++ ) {
          drop.SpawnRuby( this.UIAdversarial.DropPosition, wait, () => {
            this.AddRuby( point );
          } );
        }
      }
    }

    private void AddRuby( int point ) {
      // The header is refreshed from the logger's running total, not from this single ruby.
      BattleManager.Data.Logger.AddRuby( point );
      BattleManager.UI.Root.Header.SetRuby( (int)BattleManager.Data.Logger.RubyTotal );
    }

    /// <summary>
    /// The attack effect is spawned and placed even for a miss; a miss then returns early with no
    /// damage, heal or guard damage.
    /// </summary>
    private HitLog.HitData DamageReflect( AttackData atkData, bool impact ) {
      HitLog.HitData hitData = new HitLog.HitData();
      hitData.IsMiss = !impact;
      DamageSpawner damage = BattleManager.UI.Root.Battle.Damage;
      int effectId = (int)atkData.Player.Data.Weapon.Data.AttackTypeId;
      Vector3 position = this.SpawnAttackEffect( effectId, (int)atkData.Player.Data.Weapon.Data.ElementId );
      // ミス
      if ( hitData.IsMiss ) {
        SoundController.PlaySE( Sound.SE.Avoid );
        damage.SpawnMiss( position );
        return hitData;
      }
      // ダメージ処理
      hitData.IsBreak = Data.Guard.IsBreak;
      BattleDamage battleDamage = BattleMath.EnemyAttackDamage( atkData, hitData.IsBreak );
      hitData.Damage = battleDamage.Damage;
      hitData.Broken = BattleMath.EnemyBrokenDamage( atkData, hitData.IsBreak );
      if ( 0 < hitData.Damage ) {
        // 闘気ドレイン
        if ( atkData.HitLog.IsBlaze ) {
          this.BlazeImpactDamageHeal( atkData.Player, ref hitData );
        }
        // ダメージ反映
        hitData.IsOver = Data.HpEmpty;
        Data.PlayerDamage( hitData.Damage );
        hitData.Iskill = !hitData.IsOver && Data.HpEmpty;
        this.TotalDamageSum( atkData, hitData.Damage );
        Text text = SpawnDamage( position, battleDamage );
        text.text = hitData.Damage.ToString();
        CanvasRoot canvas = BattleManager.UI.Root;
        canvas.HitDamage.AddDamage( (int)hitData.Damage );
        canvas.HitDamage.HitCountUP();
        UIAdversarial.PlayDamage();
        PlayDamageSE( atkData.Player, battleDamage );
      } else {
        // A hit that deals no damage still shows a popup, with "0".
        Text text = SpawnDamage( position, battleDamage );
        text.text = "0";
      }
      // 自己回復
      if ( 0 < hitData.SelfHeal ) {
        atkData.Player.Recovery( (int)hitData.SelfHeal );
        Vector3 dest = atkData.Player.UIFighter.RandomPosition;
        Text text = damage.GlobalSpawnHeal( dest );
        text.text = hitData.SelfHeal.ToString();
      }
      // All-heal restores every player, but only one popup appears, at the attacker.
      if ( 0 < hitData.AllHeal ) {
        foreach ( Player elem in BattleManager.Data.Players.List ) {
          elem.Recovery( (int)hitData.AllHeal );
        }
        Vector3 dest = atkData.Player.UIFighter.RandomPosition;
        Text text = damage.GlobalSpawnHeal( dest );
        text.text = hitData.AllHeal.ToString();
      }
      // 破壊ポイント
      if ( 0 < hitData.Broken ) {
        // The break effect and sound play at most once per attack because of PlayedBreakEffect,
        // but the break counter rises every time BreakDamage returns true.
        if ( Data.Guard.BreakDamage( hitData.Broken ) ) {
          if ( !atkData.PlayedBreakEffect ) {
            int BreakEffectId = 21;

            BattleManager.UI.Root.Battle.Effect.Spawn( BreakEffectId, this, true );
            SoundController.PlaySE( Sound.SE.GuardBreak );
            atkData.PlayedBreakEffect = true;
          }

          BattleManager.Data.Logger.EnemyBreakCountUp();
        }
      }
      return hitData;
    }

    private void PlayDamageSE( Player player, BattleDamage battleDamage ) {
      if ( player.Data.Weapon.Data.AttackSE != Sound.SE.None ) {
        SoundController.PlaySE( player.Data.Weapon.Data.AttackSE );
      }
      // Slot 2 is used for blaze hits, slot 1 for hits with element rate above 1, and slot 0
      // otherwise; blaze takes precedence.
      Sound.SE[] effectSEPack = player.Data.Weapon.Data.Element.Type.EffectSE();
      if ( effectSEPack != null ) {
        if ( battleDamage.IsBlaze ) {
          SoundController.PlaySE( effectSEPack[2] );
        } else if ( 1.0f < battleDamage.EnemyElementRate ) {
          SoundController.PlaySE( effectSEPack[1] );
        } else {
          SoundController.PlaySE( effectSEPack[0] );
        }
      }
    }

    private Vector3 SpawnAttackEffect( int effectId ) {
      // No element tint and no back effect are used.
      return SpawnAttackEffect( effectId, 0, false );
    }

    /// <summary>
    /// The position is randomised within half of the enemy graphic's half-size around the effect's
    /// spawn point, e.g. a width of 400 gives ±100 on x, then clamped to keep 50 units from the
    /// field's x edges and 70 from its y edges.
    /// </summary>
    private Vector3 SpawnAttackEffect( int effectId, int elementId, bool isBack = true ) {
      BattleEngine.UI.EffectController effect = BattleManager.UI.Root.Battle.Effect.Spawn( effectId, this);
      // エフェクトの座標計算（フィールド内かつ立ち絵の内にいるように補正する）
      Rect fieldRect = BattleManager.UI.Root.Battle.Effect.FieldRect;
      Vector3 pos = effect.transform.localPosition;
      Vector2 wolrdGraphicRect;
      wolrdGraphicRect.x = this.UIAdversarial.GraphicRect.rect.width;
      wolrdGraphicRect.y = this.UIAdversarial.GraphicRect.rect.height;
      wolrdGraphicRect *= 0.5f;

      // X座標
      float minX = Mathf.Max( fieldRect.xMin + 50.0f, pos.x - wolrdGraphicRect.x / 2 );
      float maxX = Mathf.Min( fieldRect.xMax - 50.0f, pos.x + wolrdGraphicRect.x / 2 );
      pos.x = Random.Range( minX, maxX );
      // The clamp keeps the result inside the margins even when the graphic range and the field
      // margins do not overlap.
      pos.x = Mathf.Clamp( pos.x, fieldRect.xMin + 50.0f, fieldRect.xMax - 50.0f );
      // Y座標
      float minY = Mathf.Max( fieldRect.yMin + 70.0f, pos.y - wolrdGraphicRect.y / 2 );
      float maxY = Mathf.Min( fieldRect.yMax - 70.0f, pos.y + wolrdGraphicRect.y / 2 );
      pos.y = Random.Range( minY, maxY );
      pos.y = Mathf.Clamp( pos.y, fieldRect.yMin + 70.0f, fieldRect.yMax - 70.0f );

      // The back effect uses effect 0, placed at the same spot and tinted by element, with grey
      // for any element not listed.
      if ( isBack ) {
        BattleEngine.UI.EffectController reffect = BattleManager.UI.Root.Battle.Effect.Spawn(0, this );
        reffect.transform.localPosition = pos;
        SpriteRenderer render = reffect.GetComponent<SpriteRenderer>();
        if ( render != null ) {
          Color32 color = new Color32( 167, 167, 167, 255 );
          switch ( (ElementType)elementId ) {
          case ElementType.Fire: color = new Color32( 255, 182, 182, 255 ); break;
          case ElementType.Water: color = new Color32( 182, 182, 255, 255 ); break;
          case ElementType.Wind: color = new Color32( 94, 255, 202, 255 );  break;
          case ElementType.Light: color = new Color32( 255, 255, 255, 255 ); break;
          case ElementType.Dark: color = new Color32( 0, 0, 0, 255 );       break;
          }
          render.color = color;
        }
      }
      effect.transform.localPosition = pos;
      return pos;
    }

    /// <summary>
    /// The popup style is chosen by break state and element rate: above 1 is strong, below 1 is
    /// weak, and exactly 1 is normal.
    /// </summary>
    private Text SpawnDamage( Vector3 position, BattleDamage battleDamage ) {
      float elementRate = (float)battleDamage.EnemyElementRate;
      DamageSpawner damage = BattleManager.UI.Root.Battle.Damage;
      Text text = null;
      if ( battleDamage.IsBreak ) {
        if ( 1.0f < elementRate ) {
          text = damage.SpawnBreakStrong( position );
        } else if ( 1.0f > elementRate ) {
          text = damage.SpawnBreakWeak( position );
        } else {
          text = damage.SpawnBreakNormal( position );
        }
      } else {
        if ( 1.0f < elementRate ) {
          text = damage.SpawnAttackStrongRed( position );
        } else if ( 1.0f > elementRate ) {
          text = damage.SpawnAttackWeak( position );
        } else {
          text = damage.SpawnAttackNormal( position );
        }
      }
      return text;
    }

    private void TotalDamageSum( AttackData atkData, int damage ) {
      // Damage is credited to the attacking weapon's id in the logger.
      int weaponId = (int)atkData.Player.Data.Weapon.Data.Id;
      BattleManager.Data.Logger.AddWeaponDamage( weaponId, damage );
    }

    /// <summary>
    /// Both heals are reset, then summed over the player's instant DamageHeal skills: Addition adds
    /// the value rounded up, and Multiply adds damage times value rounded up, e.g. 250 × 0.1 gives
    /// 25. Single range goes to self, All range to everyone, and non-positive heals are skipped.
    /// </summary>
    private void BlazeImpactDamageHeal( Player player, ref HitLog.HitData hitData ) {
      hitData.AllHeal = 0;
      hitData.SelfHeal = 0;
      IEnumerable<BuffSkillData> skills = player.Data.Blaze.Skills.InstantSkill( BattleEngine.Skill.Target.Player, BattleEngine.Skill.Parameter.DamageHeal );
      foreach ( BuffSkillData skill in skills ) {
        int heal = 0;
        if ( skill.MathType == BattleEngine.Skill.MathType.Addition ) {
          heal = Mathf.CeilToInt( (float)skill.ParameterValue );
        }
        if ( skill.MathType == BattleEngine.Skill.MathType.Multiply ) {
          heal = Mathf.CeilToInt( (int)hitData.Damage * (float)skill.ParameterValue );
        }
        if ( heal <= 0 ) { continue; }
        if ( skill.Range == BattleEngine.Skill.Range.Single ) {
          hitData.SelfHeal += heal;
        }
        if ( skill.Range == BattleEngine.Skill.Range.All ) {
          hitData.AllHeal += heal;
        }
      }
    }

    public void AllDeadCheck() {
      // IsDown makes this run once per enemy; it is set even when the battle has already finished.
      if ( Data.IsDown ) { return; }
      if ( !Data.HpEmpty ) { return; }
      Data.IsDown = true;
      if ( BattleManager.SceneState.IsFinished ) { return; }
      // The finish sequence runs once, when the last troop member goes down, because IsFinished
      // blocks later calls.
      if ( BattleManager.Data.Wave.StrikeTroop.IsAllDead ) {
        SingletonMonoBehaviour<BattleManager>.Instance.FinishSlow();
        BattleManager.SceneState.StopTimer();
        BattleManager.SceneState.IsFinished = true;
      }
    }
    // 止めを刺された敵の死亡処理 (effectId 0: no effect)
    public void DeadAction( int effectId ) {
      if ( 0 < effectId ) {
        BattleManager.UI.Root.Battle.Effect.Spawn( effectId, this, true );
      }
      // The death animation plays whatever the HP, but IsDead is set only when HP is empty.
      UIAdversarial.PlayDead();
      // 全滅チェック
      this.AllDeadCheck();
      Data.IsDead |= Data.HpEmpty;
    }

    public void Torpidity() {
      // The troop retargets before this enemy's UI is deactivated.
      BattleManager.Data.Wave.StrikeTroop.UpdateTarget( BattleManager.Data.Basic.RandomTarget );
      UIAdversarial.Inactive();
      Data.IsTorpidity = true;
    }

    public void Clear() {
      // Each part is nulled after clearing, so repeat calls do nothing.
      if ( UIAdversarial != null ) {
        UIAdversarial.Clear();
        UIAdversarial = null;
      }
      if ( State != null ) {
        State.Clear();
        State = null;
      }
    }
    
  }
}
