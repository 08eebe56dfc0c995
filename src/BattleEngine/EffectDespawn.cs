/*
 * Returns this object's transform to the battle effect pool.
 */
using UnityEngine;

namespace BattleEngine
{
	public class EffectDespawn : MonoBehaviour 
	{
		public void DespawnEffect()
		{
			BattleManager.UI.Root.Battle.Effect.Pool.Despawn( transform );
		}
	}
}
