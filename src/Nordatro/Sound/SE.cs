/*
 * Numeric ids for background music, sound effects and voice clips. BGM and Voice.Asset give every
 * value explicitly, while SE and WeaponGirl mostly count up from a starting value. A value is read
 * by casting, for example (int)SE.Wind is 88.
 */
namespace Nordatro.Sound
{
	using AssetLoad;

	/// <summary>
	/// Several members share a value: PvPOpen and PvPMatch are both 2003, PvPDefense equals Mission
	/// at 1003, and PvPClose, PvPRanking and PvPReward are all 3004. Members that share a value
	/// compare equal, a switch cannot hold case labels for both, and ToString may return either
	/// name.
	/// </summary>
	public enum BGM
	{
		Title = 1001,
		MyPage = 1002,
		Mission = 1003,
		Repair = 1004,
		Winner = 4004,
		Gaya = 4002,
		LoginBonus = 3002,
		PvPOpen = 2003,
		PvPClose = 3004,
		PvPMatch = 2003,
		PvPDefense = 1003,
		PvPRanking = 3004,
		PvPReward = 3004,
		Guild = 3007,
		// GuildCharacter, ShopPortal, GuildPortal, GuildRoom, Present: no source gives their ids; these are placeholders.
		GuildCharacter = 3008,
		ShopPortal = 3009,
		GuildPortal = 3010,
		GuildRoom = 3011,
		Present = 3012,
	}

    /// <summary>
    /// Counting starts from Zangeki1 = 1, so each member's value is its position in the list,
    /// ending at TownGaya2 = 102. Inserting a member before TownGaya2 shifts every later implicit
    /// value.
    /// </summary>
    public enum SE
	{
		None = 0,
		Zangeki1 = 1,
		Zangeki2,
		Totsugeki1,
		Totsugeki2,
		Dageki1,
		Dageki2,
		Gun1,
		Gun2,
		Arrow1,
		Arrow2,
		Majutsu1,
		Majutsu2,
		Fire1,
		Fire2,
		Fire3,
		Water1,
		Water2,
		Water3,
		Wind1,
		Wind2,
		Wind3,
		Light1,
		Light2,
		Light3,
		Dark1,
		Dark2,
		Dark3,
		Muzokusei,
		Atkcharge,
		Machine,
		Recovery,
		Baf,
		Debaf,
		Avoid,
		Guard,
		Justguard,
		GuardBreak,
		RubyDrop,
		EmeraldDrop,
		Itemdrop,
		SkillPointGet,
		SkillGaugeCharge,
		SkillGaugeMax,
		SkillHatsudou,
		EnemySkillHatsudou,
		LpCost,
		Run,
		EnemyKill,
		BossKill,
		Menu,
		NextRound,
		BtlRankS,
		BtlRankA,
		BtlRankB,
		BtlRankC,
		BtlRankD,
		BtlResult,
		ExpAcquisiton,
		ItemGet,
		Kyokamaseki,
		PowerUp,
		BukiMaryokuRecovery,
		MymaryokuRecovery,
		DiamondCharge,
		DiamondCost,
		BukiRepair1,
		BukiRepair2,
		BukiRepair3,
		GachaCoin,
		GachaLever,
		GachaOpen,
		KeyIn,
		KeyOpen,
		KeyClose,
		GirlIn,
		GirlOut,
		TapNext,
		TapBack,
		SlideIn,
		SlideOut,
		PopupIn,
		PopupOut,
		CountUp,
		WhiteOut,
		Fubuki,
		WaterFall,
		Flame,
		Wind,
		Alert,
		Factory,
		Kiran,
		ChainLock,
		FallinLove,
		LankUp,
		LevelUp,
		Chokyouka,
		MakenAcquisition,
		RaremakenAcquisition,
		KaiwaPartStart,
		Ensei,
		TownGaya1,
		TownGaya2,

		/// <summary>
		/// The explicit 203 restarts numbering, so additions to the list above, which ends at 102,
		/// leave QuestStart, Cheer and Defeat unchanged.
		/// </summary>
		QuestStart = 203,
		// No source gives Cheer's id; 204 is the free number of this run, a placeholder.
		Cheer = 204,
		Defeat = 205,
    }
}

    namespace Nordatro.Sound.Voice
    {
        using UnityEngine;

        public enum Asset
        {
            Ridy = 2001,
            Cran = 2016,
            Narration = 9000,
        }

        /// <summary>
        /// TitleCall is set to 1, so no member equals the default 0. The numbers in the trailing
        /// comments match the implicit values, ending at Love = 32, and must be updated if a member
        /// is inserted.
        /// </summary>
        public enum WeaponGirl
        {
            TitleCall = 1,  //1 タイトルコール
            CompanyName,    //2 社名
            Get,            //3 アイテム入手
            Login,          //4 ログイン状態
		    MyPage1,        //5
		    MyPage2,        //6
		    MyPage3,        //7
		    Cheer,          //8 
		    QuestStart,     //9
		    BattleStart,    //10
		    AttackLow,      //11
		    AttackMiddle,   //12
		    AttackHigh,     //13
		    BlazeDrive,     //14
		    Switch,         //15
		    HelpAttack,     //16;
		    Guard,          //17;
		    DamageLow,      //18
		    DamageHigh,     //19
		    Break,          //20
		    Down,           //21;
		    Recover,        //22;
		    ByeBye,         //23;
		    BattleWin1,     //24;
		    BattleWin2,     //25;
		    Charge,         //26;
		    PowerUp,        //27; アイテム
		    Remodel,        //28; 改造
		    Hospital,       //29; 病院
		    SpeedRepair,    //30; 修復
		    Bored,          //31; 無聊
		    Love,           //32; 恋の目

        }
    }
