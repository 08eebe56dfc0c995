/*
 * Describes one enemy AI action, fixed at construction: its number and the number that follows it,
 * selection probability, attack rate and hit count, effect, motion and background clip names, and
 * an optional skill. A buff passed in is registered in the shared buff table, and only the
 * returned index is kept, or -1 when there is none. ConditionIndex links back to the owning
 * condition and is set by EnemyAICondition.AddAction.
 */
namespace BattleEngine {
  using EnemyAI = BattleEngine.EnemyAI;
  using CodeStage.AntiCheat.ObscuredTypes;
  using UnityEngine;

  public class EnemyAIAction {

    public EnemyAIAction() { }

    public EnemyAIAction( int number, int nextNumber, int probability, string name, float attackRate, int attackHit,
                          int effectId, bool specialEffect, string motionName, string bgClipName, BuffSkillData buff, EnemyAiSkill skill ) {
      this.Number = number;
      this.NextNumber = nextNumber;
      this.Probability = probability;
      this.Name = name;
      this.AttackRate = attackRate;
      this.AttackHit = attackHit;
      this.EffectId = effectId;
      this.SpecialEffect = specialEffect;
      this.MotionName = motionName;
      this.BGClipName = bgClipName;
      this.Skill = skill;
      this.BuffNumber = -1;
      if ( buff != null ) {
        // Every construction with a buff adds a new entry to the shared buff table.
        this.BuffNumber = BattleManager.Data.BuffSkill.Add( buff );
      }
    }
    
    public ObscuredInt Number { get; private set; }
    
    public ObscuredInt NextNumber { get; private set; }
    
    public ObscuredInt Probability { get; private set; }
    
    public string Name { get; private set; }
    
    public ObscuredFloat AttackRate { get; private set; }

    public ObscuredInt AttackHit { get; private set; }

    public ObscuredInt EffectId { get; private set; }

    public ObscuredBool SpecialEffect { get; private set; }

    public ObscuredString MotionName { get; private set; }
    
    public ObscuredString BGClipName { get; private set; }
    
    public ObscuredInt BuffNumber { get; private set; }

    public EnemyAiSkill Skill { get; private set; }

    public int ConditionIndex { get; set; }

  }
}
