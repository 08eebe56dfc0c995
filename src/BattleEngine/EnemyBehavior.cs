/*
 * Holds an enemy's AI as ordered conditions, each with its actions, plus a list of sync actions.
 * AddCondition assigns each condition its list position as Index, which later AddAction calls copy
 * onto actions. FindAction returns the first action with a matching number across all conditions,
 * or null. FirstSyncAction returns the earliest sync action not yet performed.
 */
namespace BattleEngine {
  using EnemyAI = BattleEngine.EnemyAI;
  using CodeStage.AntiCheat.ObscuredTypes;
  using SmoothMoves;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  public class EnemyBehavior {

    private List<BattleEngine.EnemyAICondition> conditions = new List<EnemyAICondition>();
    private List<EnemySyncAction> syncActions = new List<EnemySyncAction>();

    public EnemyBehavior() { }
    
    public IList<BattleEngine.EnemyAICondition> Conditions { get { return this.conditions; } }
    
    public IList<BattleEngine.EnemySyncAction> SyncActions { get { return this.syncActions; } }
    
    public void AddCondition( BattleEngine.EnemyAICondition condition ) {
      condition.Index = this.conditions.Count;
      this.conditions.Add( condition );
    }

    public EnemyAIAction FindAction( int number ) {
      foreach ( var condition in this.Conditions ) {
        foreach ( var action in condition.Actions ) {
          if ( action.Number == number ) {
            return action;
          }
        }
      }
      return null;
    }

    public EnemySyncAction FirstSyncAction() {
      foreach ( var elem in this.syncActions ) {
        if ( !elem.Performed ) {
          return elem;
        }
      }
      return null;
    }

    public void AddSyncAction( int enemyId, int number ) {
      // A local action uses this user's id and the current list count as its id, and is marked
      // performed at once, so FirstSyncAction skips it.
      EnemySyncAction action = new EnemySyncAction( BattleManager.Data.Basic.UserId, enemyId, number, this.syncActions.Count );
      action.Performed = true;
      this.syncActions.Add( action );
    }

    public void AddSyncAction( Model.Room_EnemyRecovery action ) {
      // Actions from room records take their id from recovery_id, and Performed is not set here.
      this.syncActions.Add( new EnemySyncAction( action.user_id, action.quest_wave_enemy_id, action.behavior_number, action.recovery_id ) );
    }

  }
}
