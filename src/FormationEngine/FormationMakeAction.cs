/*
 * Formation task that asks PartyMaker to build the party objects once on execute; it neither
 * updates nor ends itself.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
	[NodeCanvas.Category("Formation")]
	public class FormationMakeAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<PartyMaker>.Instance.MakePartyObject();
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnStop()
		{
		}
	}
}
