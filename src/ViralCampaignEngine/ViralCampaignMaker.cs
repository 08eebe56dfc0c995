using UnityEngine;
using Nordatro;
using Model;

namespace ViralCampaignEngine
{
	/// <summary>
	/// キャンペーン・ログインボーナス・ストーリー画面の各部を束ねる.
	/// </summary>
	public class ViralCampaignMaker : SingletonMonoBehaviour<ViralCampaignMaker>
	{
		[SerializeField]
		private CampaignMaker campaignMaker;
		[SerializeField]
		private StoryMaker storyMaker;
		[SerializeField]
		private LoginBonusUI loginBonusUI;
		[SerializeField]
		private GameObject campaignTop;		// キャンペーン画面のルート.
		[SerializeField]
		private GameObject loginBonusTop;	// ログインボーナス画面のルート.
		[SerializeField]
		private GameObject storyTop;		// ストーリー画面のルート.

		public CampaignMaker CampaignMaker { get { return campaignMaker; } }
		public StoryMaker StoryMaker { get { return storyMaker; } }
		public LoginBonusUI LoginBonusUI { get { return loginBonusUI; } }

		/// <summary>
		/// 今回受け取ったログインボーナス(受け取りがなければnull).
		/// </summary>
		public Model.LoginBonus ReceivedLoginBonus { get; set; }
		/// <summary>
		/// 次回のログインボーナス.
		/// </summary>
		public Model.LoginBonus NextLoginBonus { get; set; }
		/// <summary>
		/// 次回受け取りの時間帯("daytime" / "night").
		/// </summary>
		public string NextLoginBonusTimeZone { get; set; }
		/// <summary>
		/// 次回受け取り時刻(UTCのUnix秒).
		/// </summary>
		public int NextReceiveTime { get; private set; }

		public void CampaignTopEnable(bool value)
		{
			campaignTop.SetActive(value);
		}

		public void LoginBonusTopEnable(bool value)
		{
			loginBonusTop.SetActive(value);
		}

		public void StoryTopEnable(bool value)
		{
			storyTop.SetActive(value);
		}

		/// <summary>
		/// 招待シリアルのチャット投稿用テンプレートを一つ選ぶ. {0} is the campaign title and {1}
		/// the code.
		/// </summary>
		public string GetTemplate()
		{
			string[] templates = campaignMaker.MessageTemplates;
			return templates[Random.Range(0, templates.Length)];
		}

		/// <summary>
		/// 次回受け取り時刻を設定し、カウントダウンに渡す.
		/// </summary>
		public void SetupNextBonusTime(int nextReceiveTime)
		{
			NextReceiveTime = nextReceiveTime;
			loginBonusUI.CountDown.SetEndTime(nextReceiveTime);
		}

		/// <summary>
		/// ログインボーナストップの表示準備. The logo opens only when a bonus was received; the tap
		/// prompt then starts the effect. The scene reports ready here, as the campaign and story
		/// tops do when they are shown.
		/// </summary>
		public void LoginBonusSetup()
		{
			SingletonMonoBehaviour<ViralCampaignScene>.Instance.LoadFinish();
			loginBonusUI.Reset();
			loginBonusUI.RewardPopup.DestroyBonus();
			loginBonusUI.RewardPopup.gameObject.SetActive(false);
			loginBonusUI.OpenBonusLogo(ReceivedLoginBonus != null);
			loginBonusUI.TapAttentionEnable(true);
		}

		/// <summary>
		/// 次回のボーナスを表示.
		/// </summary>
		public void ShowNextBonus()
		{
			if (NextLoginBonus == null)
			{
				return;
			}
			BonusType type = new BonusType(NextLoginBonus.ruby, NextLoginBonus.diamond, NextLoginBonus.emerald, NextLoginBonus.medal);
			loginBonusUI.SetupNextBonus(NextLoginBonusTimeZone, type);
			loginBonusUI.CountDown.SetEndTime(NextReceiveTime);
			loginBonusUI.CountDown.gameObject.SetActive(true);
		}
	}
}
