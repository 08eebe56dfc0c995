/*
 * Node-canvas action that switches the scene manager's Android back button on or off. When
 * isParallel is false it applies enableExecute and ends at once. When it is true the task keeps
 * running, and enableStop is applied when the task is stopped.
 */
using LegacyNodeCanvas;

namespace Nordatro
{
	[Name("★ AndroidBackButton")]
	public class AndroidBackButtonAction : SceneActionTask
	{
		public bool isParallel;

		public bool enableExecute;

		public bool enableStop;

		protected override string info
		{
			get
			{
				if(isParallel)
				{
					return string.Format
					(
						"Android BackButton\n└ {0}, {1} ┘"
						, enableExecute
						, enableStop
					)
					;
				}

				return string.Format
				(
					"Android BackButton\n└ {0}, None ┘"
					, enableExecute
				)
				;
			}
		}

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<SceneManager>.TryAction
			(
				(scene) =>
				{
					scene.BackButton.IsEnable = enableExecute;
				}
			)
			;

			if(!isParallel)
			{
				EndAction();
			}
		}

		protected override void OnStop()
		{
			// In non-parallel mode the task already ended in OnExecute, so nothing is reapplied
			// here.
			if(isParallel)
			{
				SingletonMonoBehaviour<SceneManager>.TryAction
				(
					(scene) =>
					{
						scene.BackButton.IsEnable = enableStop;
					}
				)
				;
			}
		}
	}
}
