/*
 * Declares the keys for moving between scenes and the steps of tutorial progress. Both enums
 * number their members implicitly from zero.
 */
using Nordatro;
using sound = Nordatro.Sound;
using voice = Nordatro.Sound.Voice;

namespace Nordatro
{
	public enum SceneSendKey
	{
		None,
		Home,
		Departure,
		Mission,
		Quest,
		Help,
		Chat,
		Gacha,
		Formation,
		Supply,
		Reinforce,
		Remodel,
		Repair,
		Present,
		Information,
		ReturnFormation,
		Follow,
		GamePlan,
		Armory,
		Collection,
		DiamondShop,
		JobList,
		SupporterList,
		ItemList,
		ViralCampaign,
		Option,
		Tutorial,
		EventQuest,
		MultiQuest,
		MiniMission,
		Shop,
		Guild,
		AreaBattle,
		FormationMenu,
		Item,
		Party,
		LuckyBag,
		Blacksmith,
		Materia,
		Note,
	}

	/// <summary>
	/// Values run from Start = 0 to HomeSlide = 10 in declaration order, so inserting a member
	/// renumbers every step after it.
	/// </summary>
	public enum Tutee
	{
		Start, //開始前
        DownloadFirst, //ダウンロード
        DownloadSecond,
        DownloadThird,
        DownloadLast,
        ScenarioSideA, //導入スキップ
        ScenarioSideB,
        QuestSelect, //クエスト選択

        BattleTutee, //戦闘:チュートリアル
        BattleSlide, //戦闘:スライド

        HomeSlide, //ホーム:スライド
    }
}
