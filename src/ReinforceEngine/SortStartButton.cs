/*
 * Applies a sort. It saves the chosen kind and direction to GameData, returns the scene from the
 * sort panel to its top status, then sorts through ReinforceMaker.
 */
using UnityEngine;
using System;
using Nordatro;
using Menu;

namespace ReinforceEngine
{
	public class SortStartButton : MonoBehaviour
	{
		[SerializeField]
		private	WeaponSort.SortKind		kind;
		
		[SerializeField]
		private	bool		isAsk;	// asc : desc
		
		private	void OnClick()
		{
			// Saved as the kind name, a comma and "True" or "False", for example "<kind>,True".
			GameData.ReinforceOrder = this.kind.ToString() + "," + this.isAsk;

			var manager = SingletonMonoBehaviour<ReinforceSceneManager>.Instance;
			
			switch (
				manager.CurrentStatus
			)
			{
				case "Sort":
					
					manager.SendEvent( ReinforceSceneManager.SceneSendKey.Top );
					break;
				case "RemodelSort":
					
					manager.SendEvent( ReinforceSceneManager.SceneSendKey.RemodelTop );
					break;
			}
			
			// Sorts after the scene event is sent, and does so even when the status matched
			// neither case.
			ReinforceMaker.Instance.Sort( this.kind, this.isAsk );
		}
	}
}
