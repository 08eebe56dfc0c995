/*
 * Spawns buff icons from a pool. Only player-targeted buffs on attack, defense, blaze attack or
 * speed get an icon; other buffs return null. Despawn hands an icon back to the same pool.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;
using Skill = BattleEngine.Skill;

namespace BattleEngine.UI
{
    public class BuffStatus : MonoBehaviour
    {
	[SerializeField]
	Transform statePrefab;

	[SerializeField]
	PathologicalGames.SpawnPool pool;

	public void SetActive(bool value)
	{
	    gameObject.SetActive(value);
	}

	public BuffSkillState Spawn(BuffSkillData buff)
	{
	    if (buff.Target != Skill.Target.Player)
		return null;

	    switch (buff.Parameter)
	    {
		case Skill.Parameter.Attack:
		case Skill.Parameter.Defense:
		case Skill.Parameter.BlazeAttack:
		case Skill.Parameter.Speed:
		    // Pooled clones get a scale of one before Setup configures them for the buff.
		    var clone = pool.Spawn(statePrefab) as RectTransform;
		    clone.localScale = Vector3.one;
		    var state = clone.GetComponent<BuffSkillState>();
		    state.Setup(buff);
		    return state;
		default:
		    break;
	    }

	    return null;
	}

	public void Despawn(BuffSkillState state)
	{
	    pool.Despawn(state.transform);
	}
    }
}
