namespace BattleEngine {
  using BattleEngine.EnemyAI;
  using CodeStage.AntiCheat.ObscuredTypes;
  using System;
  using UnityEngine;

  /// <summary>
  /// Pairs an enemy AI skill type with its value, both fixed at construction.
  /// </summary>
  public class EnemyAiSkill {
    
    public EnemyAiSkill( SkillType type, float value ) {
      Type = type;
      Value = value;
    }

    public SkillType Type { get; private set; }

    public ObscuredFloat Value { get; private set; }

  }
}
