/*
 * Keeps the fixed guide line for each screen's header, grouped by menu. The values are const
 * strings, so the compiler copies each text into the code that uses it, and a changed text reaches
 * that code only when it is rebuilt. No lookup, formatting or per-player text is done here.
 */
namespace Nordatro.Data
{
	/// <summary>
	/// ヘッダーのTips文言: each screen passes one to Global.UI.HeaderText.SetTips when it opens.
	/// </summary>
	public static class HeaderTips
	{
		// ホーム・クエスト
		public const string QuestType			= "行き先を選んでください";
		/// <summary>
		/// The texts of this group ask the player to pick a destination, a story or event, and a
		/// quest, and then to check the deck.
		/// </summary>
		public const string QuestSingle			= "ストーリーかイベントを選んでください";
		public const string QuestSelect			= "挑戦するクエストを選んでください";
		public const string QuestSubmit			= "出撃するデッキを確認してください";
		public const string AreaSelect			= "エリアを選んでください";
		public const string Story				= "読みたいストーリーを選んでください";
		public const string Mission				= "討伐に向かうクエストを選んでください";

		// マルチクエスト
		public const string MultiFriendSelect	= "募集に参加するか、自分で募集してください";
		/// <summary>
		/// The Entry and Recruit pairs split each step by whether the player joins another room or
		/// opens one, and the caller must pick the constant for its side.
		/// </summary>
		public const string MultiQuestSelect	= "募集するクエストを選んでください";
		public const string MultiEventSelect	= "募集するイベントを選んでください";
		public const string MultiListEntry		= "参加する募集を選んでください";
		public const string MultiNumberEntry	= "ルーム番号を入力してください";
		public const string MultiSubmitEntry	= "参加するデッキを確認してください";
		public const string MultiSubmitRecruit	= "募集するデッキを確認してください";
		public const string MultiWaitEntry		= "メンバーが揃うまでお待ちください";
		public const string MultiWaitRecruit	= "参加者が集まるまでお待ちください";

		// エリアバトル
		public const string PvpAreaTop			= "エリアバトルの状況を確認できます";
		public const string PvpAreaMove			= "移動するエリアを選んでください";
		public const string PvpAreaSwitch		= "表示するエリアを選んでください";
		public const string PvpAreaRanking		= "エリア内のランキングです";
		public const string PvpTotalRanking		= "総合ランキングです";
		public const string PvpRankerHistory	= "歴代の上位ランカーです";
		public const string PvpRankReward		= "ランキング報酬を確認できます";
		/// <summary>
		/// PvpDefense is the one area battle text about setting a deck; the others are about areas,
		/// rankings, rewards and opponents.
		/// </summary>
		public const string PvpDefense			= "防衛に使うデッキを設定してください";
		public const string PvpBattle			= "対戦相手を選んでください";

		// 編成・強化
		public const string Strategy			= "デッキの編成を行います";
		public const string Reinforce			= "武器を強化・進化させます";
		public const string Forge				= "素材にする武器を選んでください";
		public const string Refuel				= "補給する武器を選んでください";
		public const string Asklepios			= "修理する武器を選んでください";
		public const string MateriaFusion		= "マテリアを合成します";
		public const string MateriaGrind		= "マテリアを分解します";
		public const string MateriaRecipe		= "マテリアのレシピを確認できます";

		// 図鑑・アイテム
		public const string Book				= "見たい図鑑を選んでください";
		public const string WeaponPictureBook	= "手に入れた武器を確認できます";
		public const string JobPictureBook		= "手に入れたジョブを確認できます";
		public const string Item				= "所持しているアイテムを確認できます";
		public const string Present				= "受け取るプレゼントを選んでください";
		public const string Gacha				= "召喚の種類を選んでください";
		public const string Campaign			= "開催中のキャンペーンです";

		// ギルド
		public const string GuildTop			= "ギルドの情報を確認できます";
		public const string GuildMembersTop		= "ギルドメンバーの情報を確認できます";
		public const string GuildMemberList		= "ギルドメンバーの一覧です";
		public const string GuildMemberSearch	= "勧誘するプレイヤーを探してください";
		/// <summary>
		/// GuildMemberApplicant heads a list of players who have applied to join, unlike
		/// GuildMemberSearch, where the guild looks for players to invite.
		/// </summary>
		public const string GuildMemberApplicant = "加入申請中のプレイヤーです";
		public const string GuildReinforce		= "ギルドエンブレムを強化します";
		public const string GuildSetting		= "ギルドの設定を変更します";

		// プレイヤー
		public const string Status				= "プレイヤー情報を確認できます";
		public const string Option				= "ゲームの設定を変更できます";
	}
}
