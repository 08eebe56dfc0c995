/*
 * Caches battle drawing resources by id in three dictionaries: motion GameObjects, player textures
 * and weapon textures. The getters return null for unknown ids, while the Add methods throw on an
 * id that is already present, so Contains should be checked before adding.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleEngine
{
	/// <summary>
	/// Battleの描画で必要なアトラス・Motionテーブル
	/// </summary>
	public class PlayerAssets
	{
		public PlayerAssets() {}

		public bool ContainsMotion(int id)
		{
			return motions.ContainsKey(id);
		}
		
		public GameObject GetMotion(int id)
		{
			GameObject val;
			// When the id is missing, TryGetValue leaves val as null, and that null is returned.
			motions.TryGetValue(id, out val);
			return val;
		}
		
		public void AddMotion(int id, GameObject motion)
		{
			motions.Add(id, motion);
		}
		
		public bool ContainsPlayer(int id)
		{
			return players.ContainsKey(id);
		}
		
		public PlayerTexture GetPlayer(int id)
		{
			PlayerTexture val;
			players.TryGetValue(id, out val);
			return val;
		}
		
		public void AddPlayer(int id, PlayerTexture atlas)
		{
			players.Add(id, atlas);
		}
		
		public bool ContainsWeapon(int id)
		{
			return weapons.ContainsKey(id);
		}
		
		public WeaponTexture GetWeapon(int id)
		{
			WeaponTexture val;
			weapons.TryGetValue(id, out val);
			return val;
		}
		
		public void AddWeapon(int id, WeaponTexture atlas)
		{
			weapons.Add(id, atlas);
		}

		private Dictionary<int, GameObject> motions = new Dictionary<int, GameObject>();
		private Dictionary<int, PlayerTexture> players = new Dictionary<int, PlayerTexture>();
		private Dictionary<int, WeaponTexture> weapons = new Dictionary<int, WeaponTexture>();
	}
}
