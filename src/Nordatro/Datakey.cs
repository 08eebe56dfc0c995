namespace Nordatro
{
	/// <summary>
	/// セーブアイテム
	/// </summary>
	public static class Datakey
	{
		/// <summary>
		/// 作戦選択:エリア
		/// </summary>
		public const string NewArea = @"JnFtD7LdhMvw";
		/// <summary>
		/// 作戦選択:エリア
		/// </summary>
		public const string SelectArea = @"nnXdsUQAZwDb";
		/// <summary>
		/// 作戦選択:ダンジョン
		/// </summary>
		public const string SelectDungeon = @"gFTyQ7VxarVs";
		/// <summary>
		/// 作戦選択:クエスト
		/// </summary>
		public const string SelectQuest = @"ssN5Yh3e7K0g";
		/// <summary>
		/// 作戦選択:デッキ
		/// </summary>
		public const string SelectDeck = @"H0K6TfRNLLuq";
		/// <summary>
		/// 作戦選択:リーダースロット
		/// </summary>
		public const string SelectDeckLeader = @"ItxesamBLhTw";
		/// <summary>
		/// 現在のクエスト
		/// </summary>
		public const string QuestRoom = @"6DN43yPP01Ps";
		/// <summary>
		/// 現在のバトル(ﾏﾘﾀﾞﾗﾝ)
		/// </summary>
		public const string BattleUser = @"geWW26HiAK7P";
		/// <summary>
		/// 現在のバトル(ｸｴｽﾄﾅﾝﾊﾞｰ)
		/// </summary>
		public const string BattleRandom = @"yYV5JrN5LgXD";
		/// <summary>
		/// 作戦選択:ダンジョン(自由戦闘用)
		/// </summary>
		public const string DungeonName = @"iJMaiBJnCtgS";
		/// <summary>
		/// 作戦選択:クエスト(自由戦闘用)
		/// </summary>
		public const string QuestName = @"VLBAXDjUdJXu";
		/// <summary>
		/// バトル情報インスタンス
		/// </summary>
		public const string BattleData = @"JjobWeAfk7Cs";
		/// <summary>
		/// アシスタントのID(武器)
		/// </summary>
		public const string AssistantWeaponId = @"gfxwbjadEOK5";
		/// <summary>
		/// アシスタントのユーザID(武器)
		/// </summary>
		public const string AssistantUserWeaponId = @"EASJnKW7Nwcg";
		/// <summary>
		/// タイトルへのコールボイスID
		/// </summary>
		public const string TitleCallVoiceId = @"TFkACwYJgw2R";
		/// <summary>
		/// クエスト通常クエストの選択デッキ番号
		/// </summary>
		public const string QuestDeckSelect = @"MQAKGyFWE0PW";
		/// <summary>
		/// ミッションの選択デッキ番号
		/// </summary>
		public const string MissionDeckSelect = @"Tyh7JWpNkNCg";
		/// <summary>
		/// もしかて 機能のフラグを保持
		/// </summary>
		public const string TuteeFlag = @"bFkDDcx2RO1b";
		/// <summary>
		/// もしかて手順のバックアップを保持する
		/// </summary>
		public const string TuteeStep = @"slHVRaLE6N6K";
		/// <summary>
		/// もしかてのチャットイメージページのリンクキー
		/// </summary>
		public const string PopupTuteeChatLink = @"apepfESE85Yg";
		/// <summary>
		/// もしかてのチャット画面キー
		/// </summary>
		public const string PopupTuteeChat = @"hCsM2zRJ3Ugf";
		/// <summary>
		/// もしかてのWF使用画面キー
		/// </summary>
		public const string PopupTuteeReinforce = @"zLCNrwpXRmS3";
		/// <summary>
		/// もしかての修理機能画面キー
		/// </summary>
		public const string PopupTuteeRepair = @"T46pCXgm8NfU";
		/// <summary>
		/// もしかての友軍支援機能画面キー
		/// </summary>
		public const string PopupTuteeSupply = @"dkd7fJ4g2tR8";
		/// <summary>
		/// もしかてのユキチ使用画面キー
		/// </summary>
		public const string PopupTuteeGacha = @"VT9MKZ2KEFy9";
		/// <summary>
		/// もしかてのデッキ使用画面キー
		/// </summary>
		public const string PopupTuteeDeck = @"fDYztWjmfERH";
		/// <summary>
		/// もしかてのボーナス画面キー
		/// </summary>
		public const string PopupTuteeLoginBonus = @"sFY9JjnMjZdH";
		/// <summary>
		/// もしかてのＬＰ回復薬使用画面キー
		/// </summary>
		public const string PopupTuteeItem = @"SptP3umTuz57";
		/// <summary>
		/// もしかてのマルチクエ使用画面キー
		/// </summary>
		public const string PopupTuteeMulti = @"6UbtkmbtDbwG";
		/// <summary>
		/// もしかてのシリアルコード使用画面キー
		/// </summary>
		public const string PopupTuteeSerial = @"cTpmguLdpDdb";
		/// <summary>
		/// もしかてのギルド機能使用画面キー
		/// </summary>
		public const string PopupTuteeGuild = @"x4IAR84beoXt";
		/// <summary>
		/// もしかてのPVP機能使用画面キー
		/// </summary>
		public const string PopupTuteePvP = @"8s6zpGY8DSOG";
		/// <summary>
		/// BGM音量
		/// </summary>
		public const string VolumeBGM = @"M9tLkOeYcK0D";
		/// <summary>
		/// Voice音量
		/// </summary>
		public const string VolumeVoice = @"ZKGy2ux4e65a";
		/// <summary>
		/// SE音量
		/// </summary>
		public const string VolumeSE = @"d8ynnodGcE8O";
		/// <summary>
		/// Gyro有効
		/// </summary>
		public const string InputGyro = @"fCNMiC4T4YVH";
		/// <summary>
		/// 通知
		/// </summary>
		public const string Notification = @"7sTWxpS7CVuJ";
		/// <summary>
		/// カルテの表示確認
		/// </summary>
		public const string CarteConfirm = @"kYBTC6XBdneu";
		/// <summary>
		/// 自動起動日付
		/// </summary>
		public const string AutoBattleStart = @"erWx4wCzjZ45";
		/// <summary>
		/// 短文表示
		/// </summary>
		public const string SingleLineMessage = @"7zd2tDc8QmlR";
		/// <summary>
		/// プッシュ通知:PVP
		/// </summary>
		public const string PushPvP = @"J5anE3U479CN";
		/// <summary>
		/// プッシュ通知:ギルド発言
		/// </summary>
		public const string PushGuildChat = @"NFiZKe35Nct6";
		/// <summary>
		/// プッシュ通知:お知らせ メンテ
		/// </summary>
		public const string PushNews = @"c6uEYGZPYDen";
		/// <summary>
		/// プッシュ通知:その他
		/// </summary>
		public const string PushEtc = @"Mx8KaCzKtxfC";
		/// <summary>
		/// フォーメーションで並べ替え
		/// </summary>
		public const string FormationOrder = @"x28r4Vy1cKhT";
		/// <summary>
		/// 強化で並べ替え
		/// </summary>
		public const string ReinforceOrder = @"JpM4AbzGMuvN";
		/// <summary>
		/// 修復で並べ替え
		/// </summary>
		public const string RepairOrder = @"5F0xwDDxAefy";
		/// <summary>
		/// 武器庫で並べ替え
		/// </summary>
		public const string ArmoryOrder = @"A6bELrFuBT1E";
		/// <summary>
		/// 所有物で並べ替え
		/// </summary>
		public const string ItemListOrder = @"qNK1uURP1fek";
		/// <summary>
		/// 種類別アイテム 並べ替え
		/// </summary>
		public const string ItemOrder = @"ttN77dnGjifO";
		/// <summary>
		/// ギルド武器 並べ替え
		/// </summary>
		public const string GuildWeaponOrder = @"j2MLAGdv453Q";
		/// <summary>
		/// パーティのソウル並べ替え
		/// </summary>
		public const string PartySoulOrder = @"MW5CCWQsm3v4";
		/// <summary>
		/// シリアルコードを表示するか
		/// </summary>
		public const string ShowSerialCode = @"BNz9bfWtL25G";
		/// <summary>
		/// マラソンクエストの即時開始ボタン表示
		/// </summary>
		public const string ShowResetMarathon = @"Kfmx4u3GAsAh";
		/// <summary>
		/// マルチクエストの種類
		/// </summary>
		public const string MultiSelectType = @"FJIj43I3fYe4";
		/// <summary>
		/// もちコプターのデータ
		/// </summary>
		public const string MochicoptorData = @"1Abp1bRb5Ec9";
		/// <summary>
		/// シナリオバージョン
		/// </summary>
		public const string ScenarioVersion = @"nuAe8SrIsPiu";
		/// <summary>
		/// 同意バージョン
		/// </summary>
		public const string UserPolicy = @"i2GAhmyLraVW";
		/// <summary>
		/// チャット:エリア(全体、部隊、ギルド)
		/// </summary>
		public const string ChatArea = @"bNUsbNJPfVPr";
		/// <summary>
		/// チャット:エリアのIDの記録
		/// </summary>
		public const string BattleArea = @"KNQxaWmJf3ui";
		/// <summary>		
		/// ギルドのIDの記録
		/// </summary>
		public const string GuildID = @"WCXEmwvmwU9Y";
		/// <summary>		
		/// 背景色
		/// </summary>
		public const string BGColor= @"5fSJN9QiZHLE";
		/// <summary>		
		/// チャットタイプの記録
		/// </summary>
		public const string SelectChatType = @"2kVGpsrjdisd";
		/// <summary>
		/// ギルドシナリオリスト
		/// </summary>
		public const string GuildScenarioList = @"Fyiu9Dgk1fpg";
	}
}
