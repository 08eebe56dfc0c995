/*
 * Per-wave battle statistics that Divergence checks to choose the route, plus per-weapon logs
 * created on demand.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine{
public class WaveLog {

	/// <summary>
	/// Holds hits from the most recent attack only; EnemyTroop clears it before each damage pass.
	/// </summary>
	public List<HitLog> LastHit {get;set;}
	public Dictionary<int,WeaponLog> Weapons	{get;private set;}

	public ObscuredFloat BattleTime		{get;set;}
	public ObscuredInt	 RubyCount		{get;set;}
	public ObscuredInt	 SapphireCount	{get;set;}
	public ObscuredInt CheerCount		{get;set;}
	public ObscuredInt	BlazeDriveCount	{get;set;}
	public ObscuredInt	EnemyBreakCount	{get;set;}
	public ObscuredInt	GuardHitCount	{get;set;}
	public ObscuredInt	DirectHitCount	{get;set;}
	public ObscuredInt	MissHitCount	{get;set;}

	public WaveLog(){
		LastHit = new List<HitLog>();
		Weapons = new Dictionary<int, WeaponLog>();
	}

	/// <summary>
	/// The first request for an id creates and stores an empty log, so callers never get null.
	/// </summary>
	public WeaponLog GetWeapon(int id){
		WeaponLog weapon;
		if(!Weapons.TryGetValue(id,out weapon)){
			var log = new WeaponLog();
			Weapons[id] = log;
			weapon = log;
		}
		return weapon;
	}
}

}
