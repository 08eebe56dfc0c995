/*
 * Per-weapon battle counters, created through WaveLog.GetWeapon and keyed by weapon id.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine{
public class WeaponLog {

	public ObscuredInt BattleCount {get;set;}
	public ObscuredLong DamageSum {get;set;}
	public ObscuredInt TryGuardCount {get;set;}
	public ObscuredFloat GuardTimeTotal {get;set;}

	public WeaponLog(){}
}

}
