using UnityEngine;
using Menu;

namespace ViralCampaignEngine
{
	/// <summary>
	/// キャンペーン・ログインボーナス・ストーリーのシーン管理者.
	/// </summary>
	public class ViralCampaignSceneManager : SceneManager<ViralCampaignSceneManager>
	{
		/// <summary>
		/// ステートへの送信キー. Member names are the event strings and state names in the FSM.
		/// </summary>
		public enum SceneSendKey
		{
			Standby,				// 待機.
			CampaignDataload,		// キャンペーンのデータロード.
			CampaignTop,			// キャンペーン一覧.
			CampaignDetail,			// キャンペーン詳細.
			LoginBonusDataload,		// ログインボーナスのデータロード.
			LoginBonusTop,			// ログインボーナストップ.
			LoginBonusEffectStart,	// ログインボーナスのエフェクト開始.
			LoginBonusSuccess,		// ログインボーナス成功.
			LoginBonusReward,		// ログインボーナスの報酬.
			TitleLoad,				// 称号のロード.
			StoryLoad,				// ストーリーのロード.
			StoryPart,				// 部の選択.
			StoryChapter,			// 章の選択.
			StoryScenario,			// シナリオの選択.
		}

		/// <summary>
		/// シーンを開いたときに表示する画面の種類.
		/// </summary>
		public enum SelectSceneType
		{
			ViralCampaign,
			LoginBonus,
			Title,
			Story,
		}

		/// <summary>
		/// Set by the menu before the scene starts; the standby state picks its load event from it.
		/// </summary>
		public SelectSceneType selectedSceneType;

		/// <summary>
		/// ログインボーナスのエフェクト中か?
		/// </summary>
		public bool IsEffectStart
		{
			get { return CurrentStateName == SceneSendKey.LoginBonusEffectStart.ToString(); }
		}

		/// <summary>
		/// ログインボーナスの成功表示中か?
		/// </summary>
		public bool IsSuccess
		{
			get { return CurrentStateName == SceneSendKey.LoginBonusSuccess.ToString(); }
		}
	}
}
