/*
 * Opens the browsable book once building is done. It shows the sort root, receiver, root, sort
 * button and header, and resets the camera. It plays a voice and tells the collection scene that
 * loading has finished.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

using SharedData;
using FormationEngine;
using Nordatro.UI;


namespace CollectionEngine
{
	[Category("Collection")]
	public class CollectionTopAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<CollectionMaker>.Instance.SortRootEnable(true);
			SingletonMonoBehaviour<CollectionMaker>.Instance.ReceiverEnable(true);
			SingletonMonoBehaviour<CollectionMaker>.Instance.SetupCamera();
			SingletonMonoBehaviour<CollectionMaker>.Instance.RootObjectEnable(true);
			SingletonMonoBehaviour<CollectionMaker>.Instance.SortButtonEnable(true);
			SingletonMonoBehaviour<CollectionMaker>.Instance.HeaderObjectEnable(true);
			AudioManager.PlayVoice (2001, 42);
			SingletonMonoBehaviour<CollectionScene>.Instance.LoadFinish();

			// The global UI manager may be absent; when it exists, Home is marked in the header
			// and the book tips are set.
			var uiManager = Global.UI.Manager.DoesInstanceExist();
			if (uiManager)
			{
				uiManager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Home);
				uiManager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Book);
			}
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnStop()
		{
		}
	}
}
