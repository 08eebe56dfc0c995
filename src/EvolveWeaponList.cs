/*
 * Holds per-weapon stat limits in a static table keyed by weapon id. LoadEvolveWeaponList fills
 * the table once from an array of Weapon records, and GetEvolvedWeapon reads it using the entry
 * one id above the id it is given.
 */
using UnityEngine;
using Model;
using System.Collections.Generic;

public class EvolveWeaponList
{
	public int level;
	public int lp;
	public int initialHp;
	public int initialAttack;
	public int initialDefense;
	public int maxHp;
	public int maxAttack;
	public int maxDefense;
	public int maxMaxLevel;
		
	public EvolveWeaponList(
		int maxMaxLevel,
		int initialMaxLevel,
		int lp,
		int initialHp,
		int initialAttack,
		int initialDefense,
		int maxHp,
		int maxAttack,
		int maxDefense
		)
	{
		this.maxMaxLevel = maxMaxLevel;
		// level starts from the record's initial max level, and maxMaxLevel keeps its upper bound.
		this.level = initialMaxLevel;
		
		this.lp = lp;
		this.initialHp = initialHp;
		this.initialAttack = initialAttack;
		this.initialDefense = initialDefense;
		this.maxHp = maxHp;
		this.maxAttack = maxAttack;
		this.maxDefense = maxDefense;
	}
		
	//登場武器のリスト
	private static Dictionary<int, EvolveWeaponList> evolveWeaponList = new Dictionary<int, EvolveWeaponList>();
	public static EvolveWeaponList GetEvolvedWeapon(int weaponId)
	{
		// The lookup key is the given id plus one, so weapon 100 reads the entry stored for id
		// 101; a missing key yields null.
		int id = weaponId + 1;
			
		if (evolveWeaponList.ContainsKey(id))
		{
			return evolveWeaponList[id];
		}
			
		return null;
	}
		
	public static void LoadEvolveWeaponList(Weapon[] weapons)
	{
		// Loads only into an empty table, so later calls keep the first data; a repeated id within
		// one array makes Dictionary.Add throw.
		if (evolveWeaponList.Count != 0 )
			return;
			
		foreach(Weapon szWeapon in weapons)
		{
			evolveWeaponList.Add(szWeapon.id, new EvolveWeaponList(szWeapon.max_max_level, szWeapon.initial_max_level, szWeapon.max_lp, szWeapon.initial_hp, szWeapon.initial_attack, szWeapon.initial_defense, szWeapon.max_hp, szWeapon.max_attack, szWeapon.max_defense));
		}	
	}		
}
