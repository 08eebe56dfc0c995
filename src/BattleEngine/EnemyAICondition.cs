/*
 * Gates a group of enemy AI actions. Satisfactory tests the condition against the player's weapon,
 * the enemy's HP, life or guard, or the blaze gauge. SelectAction makes a weighted roll over the
 * actions. UseCount and LimitCount cap how often it applies; UseCount is only read here, so
 * callers must increment it.
 */
namespace BattleEngine {
  using CodeStage.AntiCheat.ObscuredTypes;
  using System;
  using System.Linq;
  using System.Collections.Generic;
  using UnityEngine;

  public class EnemyAICondition {

    private List<EnemyAIAction> actions = new List<EnemyAIAction>();
    
    public EnemyAICondition() { }

    public EnemyAICondition( EnemyAI.ConditionType type, int value, int limit ) {
      this.Type = type;
      this.Value = value;
      this.UseCount = 0;
      this.LimitCount = limit;
    }

    public ObscuredInt Index { get; set; }
    
    public ObscuredInt UseCount { get; set; }

    public ObscuredInt LimitCount { get; private set; }

    public EnemyAI.ConditionType Type { get; private set; }
    
    public ObscuredInt Value { get; private set; }
    
    public IList<EnemyAIAction> Actions { get { return this.actions; } }

    /// <summary>
    /// A LimitCount of 0 or less means unlimited; a limit of 2 stops matching once UseCount reaches
    /// 2.
    /// </summary>
    public bool IsLimit {
      get { return 0 < LimitCount && LimitCount <= UseCount; }
    }

    public void AddAction( EnemyAIAction action ) {
      // The condition's Index must already be set, as EnemyBehavior.AddCondition does, or actions
      // copy a stale value.
      action.ConditionIndex = Index;
      this.actions.Add( action );
    }

    public bool Satisfactory( Player player, Enemy enemy ) {
      // The limit is checked before the type, and an unrecognised type matches.
      if ( this.IsLimit ) {
        return false;
      }
      if ( this.Type == EnemyAI.ConditionType.FirstMove ) {
        return this.UseCount == 0;
      }
      if ( this.Type == EnemyAI.ConditionType.EnemyHpRate ) {
        // The HP rate is truncated to a whole percent, e.g. 0.305 becomes 30, which passes a Value
        // of 30.
        return (int)( enemy.Data.HpRate * 100.0f ) <= this.Value;
      }
      if ( this.Type == EnemyAI.ConditionType.EnemyLife ) {
        return enemy.Data.Life <= this.Value;
      }
      if ( this.Type == EnemyAI.ConditionType.EnemyGuardRate ) {
        // This compares the percentage of guard lost, e.g. Rate 0.75 gives 25; a broken guard
        // never matches here.
        return ( enemy.Data.Guard.IsBreak ) ? false : (int)( ( 1.0f - enemy.Data.Guard.Rate ) * 100.0f ) <= this.Value;
      }
      if ( this.Type == EnemyAI.ConditionType.EnemyGuardBreak ) {
        return enemy.Data.Guard.IsBreak;
      }
      if ( this.Type == EnemyAI.ConditionType.PlayerAttackType ) {
        return player.Data.Weapon.Data.AttackTypeId == this.Value;
      }
      if ( this.Type == EnemyAI.ConditionType.PlayerElement ) {
        return player.Data.Weapon.Data.ElementId == this.Value;
      }
      if ( this.Type == EnemyAI.ConditionType.WeaponType ) {
        return player.Data.Weapon.Data.WeaponTypeId == this.Value;
      }
      if ( this.Type == EnemyAI.ConditionType.WeaponTag ) {
        return player.Data.Weapon.Data.TagNumbers.Contains( this.Value );
      }
      if ( this.Type == EnemyAI.ConditionType.WeaponBaseId ) {
        return player.Data.Weapon.Data.BaseId == this.Value;
      }
      if ( this.Type == EnemyAI.ConditionType.WeaponId ) {
        return player.Data.Weapon.Data.WeaponId == this.Value;
      }
      if ( this.Type == EnemyAI.ConditionType.BlazeGauge ) {
        return BattleManager.Data.Blaze.Total >= this.Value;
      }
      return true;
    }

    public EnemyAIAction SelectAction() {
      // Rolls 0 to 99 and subtracts each positive probability in turn: with 30 and 50, a roll of
      // 30 picks the first, 45 picks the second, and 95 returns null. Actions with no positive
      // probability are skipped.
      int value = Mathf.FloorToInt( UnityEngine.Random.value * 100 );
      foreach ( var elem in this.actions ) {
        if ( 0 < elem.Probability ) {
          if ( value <= elem.Probability ) {
            return elem;
          }
          value -= elem.Probability;
        }
      }
      return null;
    }

  }
}
