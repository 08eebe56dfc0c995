/*
 * A title action that picks one of three enumerators by type and steps it once per update, ending
 * when it finishes. Load starts the title setup alongside the voice and BGM loads and waits for
 * all of them. CompanyLogo plays the company logo with the login's voices or a default voice, and
 * a touch can skip it. GameLogo starts the title BGM and background, then the magic circle and
 * game logo, each of which a touch can skip.
 */
using System.Collections;
using DG.Tweening;
using Nordatro;
using Model;
using TitleEngine.UI;

namespace TitleEngine
{
	public class ActionLogo : TitleActionTask
	{
		public enum Type
		{
			Load,
			Company,
			Game,
		}

		public Type type;
		private IEnumerator enumerator;

		/// <summary>
		/// True when the login handed out title call voices of its own.
		/// </summary>
		private bool CustomVoice
		{
			get
			{
				var login = TitleScene.Data.Login;
				return login != null && login.voices != null && 0 < login.voices.Length;
			}
		}

		protected override string info
		{
			get { return (type + "Logo"); }
		}

		protected override void OnExecute()
		{
			if (type == Type.Load)
			{
				enumerator = Load();
			}
			if (type == Type.Company)
			{
				enumerator = CompanyLogo();
			}
			if (type == Type.Game)
			{
				enumerator = GameLogo();
			}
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
			// If type matched no case, enumerator stays null and the action ends on its first
			// update.
			if (enumerator == null)
			{
				EndAction();
			}
		}

		private IEnumerator Load()
		{
			IEnumerator titleSet = TitleScene.Title.Setup();
			// A TitleCallVoiceId of 0 falls back to asset 2001; the same fallback is repeated in
			// each logo routine.
			int assetId = GameData.TitleCallVoiceId;
			if (assetId == 0)
			{
				assetId = 2001;
			}

			// Each load callback increments loadCount until it reaches loadMax. With two custom
			// voices, loadMax is 4 (default voice, two voices, BGM), so the routine waits for four
			// callbacks.
			int loadCount = 0;
			int loadMax = 0;

			loadMax += 1;
			SoundController.LoadVoice(() => { ++loadCount; }, assetId, 2, 1);

			if (CustomVoice)
			{
				LoginResult_Voice[] voices = TitleScene.Data.Login.voices;
				loadMax += voices.Length;
				foreach (LoginResult_Voice voice in voices)
				{
					SoundController.LoadVoice(() => { ++loadCount; }, voice.voice_asset_id, voice.voice_id);
				}
			}

			loadMax += 1;
			SoundController.LoadBGM(() => { ++loadCount; }, 1001);

			// The title setup is stepped to completion first while the sound loads run on their
			// own; the load count is checked only after that.
			while (titleSet.MoveNext())
			{
				yield return null;
			}
			while (loadCount < loadMax)
			{
				yield return null;
			}
		}

		private IEnumerator CompanyLogo()
		{
			TouchReceive touch = TitleScene.Title.Touch;
			touch.SetActive(true);

			int assetId = GameData.TitleCallVoiceId;
			if (assetId == 0)
			{
				assetId = 2001;
			}
			if (CustomVoice)
			{
				TitleScene.Title.CompanyLogo.SetVoice(TitleScene.Data.Login.voices);
			}
			else
			{
				// Without custom voices, a single default voice is built from assetId with voice
				// id 2.
				LoginResult_Voice data = new LoginResult_Voice();
				data.voice_asset_id = assetId;
				data.voice_id = 2;
				TitleScene.Title.CompanyLogo.SetVoice(new LoginResult_Voice[] { data });
			}
			TitleScene.Title.CompanyLogo.PlayShow();

			while (!TitleScene.Title.CompanyLogo.IsFinished)
			{
				// Skipping works only while the logo is in its show phase. Touch is then turned
				// off so further taps do nothing.
				if (touch.Touched && TitleScene.Title.CompanyLogo.IsShow)
				{
					TitleScene.Title.CompanyLogo.SkipShow();
					touch.SetActive(false);
				}
				yield return null;
			}

			TitleScene.Title.CompanyLogo.SetActive(false);
			touch.SetActive(false);
		}

		private IEnumerator GameLogo()
		{
			int assetId = GameData.TitleCallVoiceId;
			if (assetId == 0)
			{
				assetId = 2001;
			}

			TouchReceive touch = TitleScene.Title.Touch;
			touch.SetActive(true);

			SoundController.PlayBGM(Nordatro.Sound.BGM.Title);
			TitleScene.Title.Background.SetActive(true);
			TitleScene.Title.Background.ShowFade();
			// Clears earlier touches so they don't skip the magic circle straight away.
			touch.ToucheReset();

			TitleScene.Title.MagicCircle.SetActive(true);
			// Waits until the circle reaches its loop state; a touch skips the opening and leaves
			// the loop.
			while (!TitleScene.Title.MagicCircle.IsLoop)
			{
				if (touch.Touched)
				{
					TitleScene.Title.MagicCircle.SkipOpen();
					break;
				}
				yield return null;
			}

			// Resets again so the touch that skipped the circle doesn't also skip the logo.
			touch.ToucheReset();
			TitleScene.Title.GameLogo.SetVoice(assetId);
			TitleScene.Title.GameLogo.SetActive(true);
			while (!TitleScene.Title.GameLogo.IsShowed)
			{
				if (touch.Touched)
				{
					TitleScene.Title.GameLogo.SkipLogo();
					break;
				}
				yield return null;
			}
			touch.SetActive(false);
		}
	}
}
