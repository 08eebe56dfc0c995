/*
 * Unity component holding an inspector-assigned behaviour tree and a public read-write IsTapWait
 * flag.
 */
using UnityEngine;

namespace BattleEngine
{
	public class ResultState : MonoBehaviour 
	{
		[SerializeField]
		private LegacyNodeCanvas.BehaviourTrees.BehaviourTree tree;

		public ResultState()
		{

		}

		public bool IsTapWait
		{
			get;
			set;
		}
	}
}
