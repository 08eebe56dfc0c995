/*
 * Each frame, checks whether the Animator's base-layer state has reached normalized time 1; once
 * it has, returns this transform to the "Attention" pool.
 */
using UnityEngine;
using PathologicalGames;

namespace BattleEngine.UI
{
	public class Attention : MonoBehaviour
	{
		[SerializeField] Animator _animator;
		[SerializeField] Transform _transform;
		
		private AnimatorStateInfo info;

		public void Update()
		{
			info = _animator.GetCurrentAnimatorStateInfo(0);
			if(info.normalizedTime < 1f) { return; }
			
			SpawnPool pool;
			if(PoolManager.Pools.TryGetValue("Attention", out pool))
			{
				pool.Despawn(_transform);
			}
		}
	}
}
