/*
 * Home setup step that claims every pending login bonus campaign in one request and presents each
 * result in turn on the daily bonus panel. OnExecute hands the pending ids to the coroutine and
 * clears them, so they are claimed only once. The coroutine is stepped each OnUpdate and loads the
 * shared effect first. For each campaign it then loads the sheet and optional voice, animates the
 * sheet in, plays the voice and item animations, waits for the player to close it, and hides or
 * closes the panel. The task ends when the coroutine finishes, or on its first update when there
 * were no ids.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;

namespace HomeEngine.Task
{
	using Nordatro;
	using HomeEngine.UI;
	using Model;

	public class ActionDailyBonus : HomeSetupTask
	{
		protected override string info
		{ get { return "DailyBonus"; } }

		IEnumerator dailyBonus;
		ISoundPlayer playVoice;
		IEnumerator enumerator;

		protected override void OnExecute()
		{
			var myData = HomeScene.State.Data.MyData;
			if (!myData.unreceived_login_bonus_campaign_ids.IsNullOrEmpty())
			{
				enumerator = DailyBonus(myData.unreceived_login_bonus_campaign_ids);

				myData.unreceived_login_bonus_campaign_ids = null;
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null)
			if (!enumerator.MoveNext())
				enumerator = null;

			if (enumerator == null)
				EndAction();
		}

		protected override void OnStop()
		{
			playVoice = null;
		}

		IEnumerator DailyBonus(int[] ids)
		{
			var asset = HomeScene.State.Asset;

			var uiDaily = HomeScene.Bonus.Daily;
			uiDaily.SetActive(true);
			uiDaily.EnableSheet(false);
			uiDaily.EnableBackground(false);
			// The white mask fades in while the bonus request is pending and the effect loads. Its
			// tween is awaited before the first sheet appears.
			var tween = uiDaily.ShowWhiteMask(0.7f, 0.5f);

			BulkReceiveLoginBonusCampaignResult result = null;
			ApiCall.BulkReceiveLoginBonusCampaign(ids, res =>
				{ result = res; });
			var loadEffect = asset.LoadDailyBonusEffect();
			while(loadEffect.MoveNext())
				yield return null;

			while(result == null)
				yield return null;

			// If any campaign carries a gift, the present badge is raised.
			var hasGift = result.receive_login_bonus_campaign_results.AnyData(a => a.has_gift);

			var loadVoice = false;
			var max = result.receive_login_bonus_campaign_results.Length;
			for (int i = 0; i < max; i ++)
			{
				var bonus = result.receive_login_bonus_campaign_results[i];
				var sheetLoad = asset.LoadDailyBonus(bonus.login_bonus_campaign_sheet_id);
				if (0 < bonus.voice_asset_id && 0 < bonus.voice_id)
				{
					loadVoice = true;
					// The load callback clears loadVoice, so the wait below holds until both the
					// sheet and the voice are loaded.
					SoundController.LoadVoice(() => { loadVoice = false; }, bonus.voice_asset_id, bonus.voice_id);
				}

				while(sheetLoad.MoveNext() || loadVoice)
					yield return null;

				// The first campaign takes over from the fade-in: it hides the loading screen,
				// lets the mask finish, sets up the sheet and background, and fades the mask out.
				// Later campaigns pop in over the background that is already shown.
				if (i == 0)
				{
					SceneFront.TryShowLoading(false);
					while(tween.IsPlaying())
						yield return null;

					if (hasGift)
						HomeScene.Canvas.Top.EnablePresentAttention(true);

					uiDaily.EnableSheet(true);
					uiDaily.EnableBackground(true);
					uiDaily.SetSheet(asset.DailyBonusSheet);
					uiDaily.Setup(bonus.day, bonus.login_bonus_campaign_contents);
					tween = uiDaily.HideWhiteMask(0.5f);
					while(tween.IsPlaying())
						yield return null;
				}
				else
				{
					uiDaily.EnableSheet(true);
					uiDaily.SetSheet(asset.DailyBonusSheet);
					uiDaily.Setup(bonus.day, bonus.login_bonus_campaign_contents);
					uiDaily.PlayPop();

					do
						yield return null;
					while(!uiDaily.CompletePopAnimation);
				}

				PlayVoice(bonus.voice_asset_id, bonus.voice_id);

				foreach (var item in uiDaily.Items)
					item.PlayGetAnimation();
				while (uiDaily.Items.Any(item => item.IsGetAnimation()))
					yield return null;

				// The flag is reset before waiting, so a close flagged for an earlier sheet does
				// not skip this one.
				uiDaily.IsClose = false;
				while(!uiDaily.IsClose)
					yield return null;

				// 最後か？
				if (i == max - 1)
				{
					// 閉じる
					uiDaily.PlayClose();
					// The last sheet plays the close animation, and each earlier one plays the
					// hide animation so the background stays up.
					do
						yield return null;
					while(!uiDaily.CompleteCloseAnimation);
				}
				else
				{
					// 隠す
					uiDaily.PlayHide();
					do
						yield return null;
					while(!uiDaily.CompleteHideAnimation);
				}

				// Each sheet's assets are unloaded before the next sheet loads, so only one sheet
				// is held at a time.
				uiDaily.EnableSheet(false);
				uiDaily.Clear();
				asset.UnloadDailyBonus();
			}
			uiDaily.EnableBackground(false);

			var unloadEffect = asset.UnloadDailyBonusEffect();
			while(unloadEffect.MoveNext())
				yield return null;

			uiDaily.SetActive(false);
		}

		void PlayVoice(int assetId, int voiceId)
		{
			// Any voice still playing from the previous sheet is stopped before the next one
			// starts.
			if (playVoice != null)
			{
				if (playVoice.IsPlaying)
					playVoice.Stop();
				playVoice = null;
			}

			if (0 < assetId && 0 < voiceId)
				playVoice = SoundController.PlaySystemVoice(assetId, voiceId, false);
		}
	}
}
