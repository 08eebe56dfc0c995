/*
 * Home setup step that shows the information dialog when the player data asks for it or when
 * Information reports itself displayable. It fetches the list, stores it, and queues every
 * non-empty image URL. It shows the dialog if there are entries and ends when the dialog closes,
 * or right away when the list is empty.
 */
using System.Collections;

namespace HomeEngine.Task
{
	using Model;
	using Nordatro;

	public class ActionInformation : HomeSetupTask
	{
		protected override string info
		{ get { return "Information"; } }

		IEnumerator enumerator;

		protected override void OnExecute()
		{
			var myData = HomeScene.State.Data.MyData;
			if (myData.show_information || HomeEngine.UI.Information.Displayable)
			{
				SceneFront.TryShowLoading(true);
				enumerator = Information();

				// The flag is cleared before the fetch completes, so later runs depend only on
				// Displayable.
				myData.show_information = false;
			}
			else
				EndAction();
		}

		protected override void OnUpdate()
		{
			if (enumerator != null)
			if (!enumerator.MoveNext())
				enumerator = null;
		}

		IEnumerator Information()
		{
			Model.InformationList list = null;
			ApiCall.GetInformation(res =>
				{
					list = res;
				});

			while (list == null)
				yield return null;

			HomeScene.State.Data.SetInformation(list);
			var state = HomeScene.State;
			foreach (var data in list.information)
				if(!string.IsNullOrEmpty(data.image_url))
					state.Asset.LoadBannerEnqueue(data.image_url);

			if (0 < list.information.Length)
			{
				SceneFront.TryShowLoading(false);
				var info = HomeScene.Bonus.Information;
				info.Show(CloseAction);
			}
			else
				EndAction();
		}

		void CloseAction()
		{
			// The loading screen is raised again before ending, and nothing in this task hides it
			// afterwards.
			SceneFront.TryShowLoading(true);
			EndAction();
		}
	}
}
