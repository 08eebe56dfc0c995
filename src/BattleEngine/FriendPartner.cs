/*
 * Stores a friend partner's job, weapon and effect ids, each set once in the constructor.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
	public class FriendPartner
	{
		public FriendPartner ( int jobId, int weaponId, int effectId )
		{
			JobId = jobId;
			WeaponId = weaponId;
			EffectId = effectId;
		}

		public ObscuredInt      JobId					{ get; private set; }
		public ObscuredInt      WeaponId				{ get; private set; }
		public ObscuredInt      EffectId				{ get; private set; }
	}
}
