/*
 * Exposes a Flux sequence assigned in the Inspector through a read-only property.
 */
using UnityEngine;
using Flux;

namespace EventQuestEngine.UI
{
	public class Sequence : MonoBehaviour
	{
		[SerializeField] private FSequence selectEvent;

		public FSequence SelectEvent
		{
			get
			{
				return selectEvent;
			}
		}
	}
}
