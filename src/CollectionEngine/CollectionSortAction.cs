/*
 * Slides the sort window in and turns its receiver on when the state is entered. It reverses both
 * when the state stops, so leaving by any event closes the window.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

using SharedData;
using FormationEngine;

using Menu;


namespace CollectionEngine
{
	[Category("Collection")]
	public class CollectionSortAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<CollectionMaker>.Instance.SortWindowTween(true);
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnStop()
		{
			SingletonMonoBehaviour<CollectionMaker>.Instance.SortWindowTween(false);
		}
	}
}
