/*
 * Exposes an inspector-assigned Flux sequence through the read-only AreaMove property.
 */
using UnityEngine;
using Flux;

namespace QuestEngine.UI
{
	public class Sequence : MonoBehaviour 
	{
		[SerializeField] private FSequence areaMove;
		
		public FSequence AreaMove { get { return this.areaMove;} }
	 }
}
