/*
 * Decides whether a battle branches onto the secret route. A Divergence pairs the troop Sequence
 * where the check happens with a list of conditions, read against the last wave's log and the
 * players' state. BattleWave.NextUp calls ConditionCheck, and ToMsgPac packs the object with
 * MsgPack.
 */
using System.Collections.Generic;
using System.Linq;
using MsgPack;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine{
public class Divergence {

	public ObscuredInt Sequence {get;private set;}
	public List<DivergenceCondition> Conditions {get;private set;}

	public Divergence(){}
	public Divergence(int sequence,List<DivergenceCondition> conditions){
		Sequence = sequence;
		Conditions = conditions;
	}

	public bool ConditionCheck(){
		// An Absolute condition passes at once, whatever the other conditions say.
		if(Conditions.Any(con => DivergenceType.Absolute == con.Type)){return true;}
		// An empty condition list never branches.
		if(Conditions.Count == 0){return false;}

		var log = BattleManager.Data.Logger.LastWave;
		// Every condition must pass; the first failing one returns false. Types not handled below
		// pass.
		foreach(var con in Conditions){
			if(con.Type == DivergenceType.NoBlazeDrive){
				if(0 < log.BlazeDriveCount){return false;}
			}else if(con.Type == DivergenceType.WithBlazeDrive){
				if(log.BlazeDriveCount == 0){return false;}
			}else if(con.Type == DivergenceType.NoBreak){
				if(0 < log.EnemyBreakCount){return false;}
			}else if(con.Type == DivergenceType.WithBreak){
				if(log.EnemyBreakCount == 0){return false;}
			}else if(con.Type == DivergenceType.TimeLimit){
				// Param1 and Param2 form an inclusive battle-time range; e.g. with 30 and 60, a
				// time of 45 passes and 61 fails.
				if(log.BattleTime < con.Param1 || con.Param2 < log.BattleTime){return false;}
			}else if(con.Type == DivergenceType.NoGuard){
				if(0 < log.GuardHitCount){return false;}
			}else if(con.Type == DivergenceType.AllGuard){
				if(0 < log.DirectHitCount){return false;}
			}else if(con.Type == DivergenceType.BlazeDriveFinish){
				// Reads the hits of the most recent attack only, since EnemyTroop clears LastHit
				// before each damage pass.
				if(!log.LastHit.Any(hit => hit.IsBlaze)){return false;}
			}else if(con.Type == DivergenceType.BreakFinish){
				if(!log.LastHit.Any(hit => hit.IsBreakDamage)){return false;}
			}else if(con.Type == DivergenceType.AllLiving){
				var players = BattleManager.Data.Players.List;
				// Fails if any player's weapon has empty HP.
				if(players.Any(player => player.Data.Weapon.Data.HpEmpty)){return false;}
			}else if(con.Type == DivergenceType.Prayed){
				if(log.CheerCount == 0){return false;}
			}
		}
		return true;
	}

	public byte[] ToMsgPac(){
		var serializer = new ObjectPacker();
		return serializer.Pack(this);
	}
}

/// <summary>
/// One branch requirement; of the types checked, only TimeLimit reads Param1 and Param2.
/// </summary>
public class DivergenceCondition{

	public DivergenceType Type {get;private set;}
	public int Param1 {get;private set;}
	public int Param2 {get;private set;}

	public DivergenceCondition(){}
	public DivergenceCondition(DivergenceType type,int param1,int param2){
		Type = type;
		Param1 = param1;
		Param2 = param2;
	}
}

}
