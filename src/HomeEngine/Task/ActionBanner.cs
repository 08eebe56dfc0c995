/*
 * Home-screen task that fetches the banner list and stores it on the home data. It queues each
 * banner image for loading, then shows the billboard and ends only when the billboard's close
 * callback fires.
 */
using System.Collections;

namespace HomeEngine.Task
{
	using Model;
	using Nordatro;

	public class ActionBanner : HomeActionTask
	{
		protected override string info
		{ get { return "Banner"; } }

		IEnumerator enumerator;

		protected override void OnExecute()
		{
			enumerator = LoadBanner();
			// The first step runs at once, so the loading screen is raised and the request is sent
			// inside OnExecute.
			enumerator.MoveNext();
		}

		protected override void OnUpdate()
		{
			if (enumerator != null)
			if (!enumerator.MoveNext())
				enumerator = null;
		}

		IEnumerator LoadBanner()
		{
			SceneFront.TryShowLoading(true);

			BannerList list = null;
			ApiCall.GetBanners(res =>
				{
					list = res;
				});

			// The response callback is the only way out of this loop, so the task waits here until
			// GetBanners answers.
			while (list == null)
				yield return null;

			HomeScene.State.Data.SetBanner(list);
			var asset = HomeScene.State.Asset;
			foreach (var banner in list.banners)
				asset.LoadBannerEnqueue(banner.image_url);

			HomeScene.Bonus.Billboard.SetActive(true);
			HomeScene.Bonus.Billboard.Show(CloseAction);

			SceneFront.TryShowLoading(false);
		}

		void CloseAction()
		{
			EndAction();
		}
	}
}
