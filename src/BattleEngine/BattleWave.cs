/*
 * Tracks which enemy troop is fighting across a normal route and a secret route. It advances wave
 * by wave and switches to the secret route once, when the Divergence conditions hold at its
 * turning step. WaveData holds the mutable position (index, route flag, wave counter), while the
 * caller supplies the troop lists and Divergence. NextUp moves the position and logs the new wave,
 * and StrikeTroop and isTurningStep read it. EnemyCash lazily indexes every enemy of both routes
 * by WaveEnemyId.
 */
using System.Collections.Generic;
using UnityEngine;

using MsgPack;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine{
public class BattleWave {

	public WaveData Data				{get;private set;}
	public Divergence Divergence		{get;private set;}
	public List<EnemyTroop> NormalTroops {get;private set;}
	public List<EnemyTroop> SecretTroops {get;private set;}

	public EnemyTroop StrikeTroop{
		// A negative index yields no troop; otherwise the route flag picks which list the index
		// applies to.
		get{return 0 <= Data.index ? Data.IsSecret ? SecretTroops[Data.index] : NormalTroops[Data.index] : null;}
	}

	public bool isTurningStep{
		// The turning step is the troop whose Sequence equals the Divergence's Sequence; a
		// negative index is never a turning step.
		get{return 0 <= Data.index ? StrikeTroop.Data.Sequence == Divergence.Sequence : false;}
	}

	public BattleWave(Divergence divergence,List<EnemyTroop> normalTroops,List<EnemyTroop> secretTroops){
		Data = new WaveData();
		Data.index = 0;
		Data.WaveCount = 1;
		Data.IsSecret = false;
		// MaxCount counts only normal troops, so IsLastWave is measured against the normal route's
		// length.
		Data.MaxCount = normalTroops.Count;
		this.Divergence = divergence;
		NormalTroops = normalTroops;
		SecretTroops = secretTroops;

		
	}
	/// <summary>
	/// Restores a wave from stored WaveData, keeping its saved position and route.
	/// </summary>
	public BattleWave(WaveData waveData,Divergence divergence,List<EnemyTroop> normalTroops,List<EnemyTroop> secretTroops){
		Data = waveData;
		this.Divergence = divergence;
		NormalTroops = normalTroops;
		SecretTroops = secretTroops;
	}

	public bool IsNext(){
		if(Data.IsSecret){return Data.index + 1 < SecretTroops.Count;}
		return Data.index + 1 < NormalTroops.Count;
	}

	public void NextUp(){
		// The turning flag comes from the troop being left, before the index moves.
		Data.TurningStep = isTurningStep;
		Data.ChangeRoute = false;
		// The route only changes from normal to secret, never back.
		if(!Data.IsSecret && Data.TurningStep && Divergence.ConditionCheck()){
			Data.ChangeRoute = true;
			Data.IsSecret = true;
			// Setting -1 makes the increment below land on 0, the first secret troop; e.g. leaving
			// normal index 2 at the turning step gives secret index 0, while WaveCount still rises
			// by one.
			Data.index = -1;
		}
		Data.index ++;
		Data.WaveCount ++;

		BattleManager.Data.Logger.CreateNextWaveLog();
	}

	// 敵キャッシュ
	private Dictionary<int,Enemy>	enemyCash;
	/// <summary>
	/// Built on first access; if two enemies share a WaveEnemyId, the later one wins, so secret
	/// troops overwrite normal ones. Call ClearEnemyCash after the troop lists change so it is
	/// rebuilt.
	/// </summary>
	public Dictionary<int,Enemy> EnemyCash{get{
		if(enemyCash == null){
			enemyCash = new Dictionary<int, Enemy>();
			foreach(var troop in NormalTroops){
				foreach(var enemy in troop.Enemies){
					enemyCash[enemy.Data.WaveEnemyId] = enemy;
				}
			}
			foreach(var troop in SecretTroops){
				foreach(var enemy in troop.Enemies){
					enemyCash[enemy.Data.WaveEnemyId] = enemy;
				}
			}
		}
		return enemyCash;
	}}

	// Cashをクリアする
	public  void	ClearEnemyCash(){
		enemyCash = null;
	}

	public void ClearAdversarial(){
		// Destroys each enemy's UI object and drops the reference, so a second pass skips enemies
		// already cleared.
		foreach(var enemy in EnemyCash){
			if(enemy.Value.UIAdversarial != null){
				UnityEngine.Object.Destroy(enemy.Value.UIAdversarial.gameObject);
				enemy.Value.UIAdversarial = null;
			}
		}
	}
}

}
