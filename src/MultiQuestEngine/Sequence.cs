/*
 * Exposes a Flux sequence set in the inspector through a read-only property.
 */
using UnityEngine;

using Flux;

namespace MultiQuestEngine
{
	public class Sequence : MonoBehaviour 
	{
		[SerializeField] private FSequence selectEvent;
		
		public FSequence SelectEvent { get { return this.selectEvent; } }
	}
}
