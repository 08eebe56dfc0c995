/*
 * A title action that steps the splash enumerator once per update and ends when it finishes. The
 * routine starts the optional BGM and SE loads, loads the image bundle and splash material, and
 * waits for the sounds. It then hides the loading overlay, plays the sounds, fades the splash in,
 * waits for a touch, fades it out, unloads the material and shows loading again.
 */
using System.Collections;
using DG.Tweening;
using Nordatro;
using Model;
using TitleEngine.UI;

namespace TitleEngine
{
	public class ActionSplashScreen : TitleActionTask
	{
		/// <summary>
		/// BGM and SE played with the splash (0 or less for none) and the id of the splash image's bundle.
		/// </summary>
		public int SplashBGM;
		public int SplashSE;
		public int SplashImageId;

		private IEnumerator enumerator;

		protected override string info
		{
			get { return "SplashScreen"; }
		}

		protected override void OnExecute()
		{
			enumerator = SplashScreen();
		}

		protected override void OnUpdate()
		{
			if (enumerator != null)
			{
				if (!enumerator.MoveNext())
				{
					enumerator = null;
				}
			}
			if (enumerator == null)
			{
				EndAction();
			}
		}

		private IEnumerator SplashScreen()
		{
			// Each flag is set before its load starts and cleared by that load's callback. An id
			// of 0 or less skips the load, and its flag stays false.
			bool loadBgm = false;
			bool loadSe = false;
			if (0 < SplashBGM)
			{
				loadBgm = true;
				SoundController.LoadBGM(() => { loadBgm = false; }, SplashBGM);
			}
			if (0 < SplashSE)
			{
				loadSe = true;
				SoundController.LoadSE(() => { loadSe = false; }, SplashSE);
			}

			UnityEngine.Material splashMat;
			// The using block disposes the bundle loader once the material is taken out. The
			// material itself is unloaded separately after the splash hides.
			using (AssetLoad.SplashParts asset = new AssetLoad.SplashParts(SplashImageId))
			{
				IEnumerator bundle = asset.LoadBundle();
				while (bundle.MoveNext())
				{
					yield return null;
				}

				var load = asset.LoadSplashAsync();
				while (load.MoveNext())
				{
					yield return null;
				}
				splashMat = load.Current;
			}

			while (loadBgm || loadSe)
			{
				yield return null;
			}

			SceneFront.TryShowLoading(false, true);

			UI.SplashScreen splash = TitleScene.Front.Splash;
			if (0 < SplashBGM)
			{
				SoundController.PlayBGM(SplashBGM);
			}
			if (0 < SplashSE)
			{
				SoundController.PlaySE(SplashSE);
			}
			Tween tween = splash.Show(splashMat);
			while (tween.IsPlaying())
			{
				yield return null;
			}

			// Cleared after the fade-in so touches made during the fade don't dismiss the splash.
			splash.Touched = false;
			while (!splash.Touched)
			{
				yield return null;
			}

			tween = splash.Hide();
			while (tween.IsPlaying())
			{
				yield return null;
			}
			splash.SetActive(false);
			AssetLoad.Unloader.Material(splashMat);

			// Leaves the loading overlay shown for whatever runs next.
			SceneFront.TryShowLoading(true, true);
		}
	}
}
