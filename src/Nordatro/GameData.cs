/*
 * Exposes the player's saved settings and progress as static properties over the SaveData
 * singleton. A get calls Instance.Load with the tag and, for some properties, a default; a set
 * calls Instance.Save, and the class keeps no values of its own. Tags are either Datakey members
 * or string literals, and a literal must stay as it is, because a different text is a different
 * tag and the old value would read as the default. Takeover and SetAssistantUserWeapon are the
 * only members that write more than one tag.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// ゲーム進行データ
	/// </summary>
	/// <remarks>
	/// Each property reads and writes one tag of application.dat (the file that the account reset
	/// deletes); the tags come from Datakey where it has one, else from the property name. A tag
	/// never saved reads as the default shown.
	/// </remarks>
	public class GameData : SaveData<GameData>
	{
		public const string FileName = "application.dat";
		/// <summary>
		/// FilePath returns this field on every call, so the path is fixed from
		/// MakenUtil.persistentDataPath when the type is first used, and a later assignment changes
		/// what FilePath hands to the base class from then on.
		/// </summary>
		public static string filePath = Path.Combine( MakenUtil.persistentDataPath, FileName );
		/// <summary>
		/// FilePath is what SaveData reads to find its file; unlike DifficultyData, no Mode is
		/// overridden here, so the base class's mode applies.
		/// </summary>
		protected override string FilePath { get { return filePath; } }

		public static bool NewArea
		{
			get{ return Instance.Load<bool>( Datakey.NewArea ); }
			set{ Instance.Save( Datakey.NewArea, value ); }
		}

		/// <summary>
		/// SelectArea, SelectDungeon and SelectQuest are separate tags, so saving one leaves the
		/// others as they were; a caller that changes the area keeps or resets the other two
		/// itself.
		/// </summary>
		public static int SelectArea
		{
			get{ return Instance.Load<int>( Datakey.SelectArea ); }
			set{ Instance.Save( Datakey.SelectArea, value ); }
		}

		public static int SelectDungeon
		{
			get{ return Instance.Load<int>( Datakey.SelectDungeon ); }
			set{ Instance.Save( Datakey.SelectDungeon, value ); }
		}

		public static int SelectQuest
		{
			get{ return Instance.Load<int>( Datakey.SelectQuest ); }
			set{ Instance.Save( Datakey.SelectQuest, value ); }
		}

		/// <summary>
		/// SelectDeck and SelectDeckLeader are saved apart from each other and from QuestDeckSelect
		/// and MissionDeckSelect below.
		/// </summary>
		public static int SelectDeck
		{
			get{ return Instance.Load<int>( Datakey.SelectDeck ); }
			set{ Instance.Save( Datakey.SelectDeck, value ); }
		}

		public static int SelectDeckLeader
		{
			get{ return Instance.Load<int>( Datakey.SelectDeckLeader ); }
			set{ Instance.Save( Datakey.SelectDeckLeader, value ); }
		}

		public static int QuestRoom
		{
			get{ return Instance.Load<int>( Datakey.QuestRoom ); }
			set{ Instance.Save( Datakey.QuestRoom, value ); }
		}

		public static int BattleUser
		{
			get{ return Instance.Load<int>( Datakey.BattleUser ); }
			set{ Instance.Save( Datakey.BattleUser, value ); }
		}

		public static bool BattleRandom
		{
			get{ return Instance.Load<bool>( Datakey.BattleRandom ); }
			set{ Instance.Save( Datakey.BattleRandom, value ); }
		}

		/// <summary>
		/// Ids of the items picked for the next PvP battle (the area battle's item panel).
		/// </summary>
		public static int[] BattleItems
		{
			// The tag is the literal "BattleItems", not a Datakey member; new int[0] is the
			// default, so a read before any save gives an empty array rather than null.
			get{ return Instance.LoadArray<int>( "BattleItems", new int[0] ); }
			// The whole array is written at once; editing an element of an array got from the
			// getter does not call Save, so a caller must assign the array back.
			set{ Instance.Save( "BattleItems", value ); }
		}

		public static string DungeonName
		{
			// DungeonName and QuestName are saved apart from SelectDungeon and SelectQuest, so a
			// name and its id match only while callers save both.
			get{ return Instance.Load<string>( Datakey.DungeonName ); }
			set{ Instance.Save( Datakey.DungeonName, value ); }
		}

		public static string QuestName
		{
			get{ return Instance.Load<string>( Datakey.QuestName ); }
			set{ Instance.Save( Datakey.QuestName, value ); }
		}

		/// <summary>
		/// The tag comes from Datakey.BattleData rather than the property name, so the property can
		/// be renamed without touching saved data.
		/// </summary>
		public static byte[] BattleDataBytes
		{
			get{ return Instance.LoadArray<byte>( Datakey.BattleData ); }
			set{ Instance.Save( Datakey.BattleData, value ); }
		}

		/// <summary>
		/// SetAssistantUserWeapon writes both assistant ids; assigning one of them directly leaves
		/// the other as it was.
		/// </summary>
		public static int AssistantWeaponId
		{
			get{ return Instance.Load<int>( Datakey.AssistantWeaponId ); }
			set{ Instance.Save( Datakey.AssistantWeaponId, value ); }
		}

		public static int AssistantUserWeaponId
		{
			get{ return Instance.Load<int>( Datakey.AssistantUserWeaponId ); }
			set{ Instance.Save( Datakey.AssistantUserWeaponId, value ); }
		}

		public static int TitleCallVoiceId
		{
			get{ return Instance.Load<int>( Datakey.TitleCallVoiceId ); }
			set{ Instance.Save( Datakey.TitleCallVoiceId, value ); }
		}

		/// <summary>
		/// QuestDeckSelect and MissionDeckSelect keep one deck choice each for quests and for
		/// missions, apart from SelectDeck.
		/// </summary>
		public static int QuestDeckSelect
		{
			get{ return Instance.Load<int>( Datakey.QuestDeckSelect ); }
			set{ Instance.Save( Datakey.QuestDeckSelect, value ); }
		}

		public static int MissionDeckSelect
		{
			get{ return Instance.Load<int>( Datakey.MissionDeckSelect ); }
			set{ Instance.Save( Datakey.MissionDeckSelect, value ); }
		}

		/// <summary>
		/// The tag is Datakey.TuteeFlag; setting Takeover to true also writes false here.
		/// </summary>
		public static bool IsTutee
		{
			get{ return Instance.Load<bool>( Datakey.TuteeFlag ); }
			set{ Instance.Save( Datakey.TuteeFlag, value ); }
		}

		public static Tutorial.Tutee TuteeStep
		{
			// Tutorial.Tutee.Start is the step that a device with no saved step reads.
			get{ return Instance.Load<Tutorial.Tutee>( Datakey.TuteeStep, Tutorial.Tutee.Start ); }
			set{ Instance.Save( Datakey.TuteeStep, value ); }
		}

		/// <summary>
		/// This and every IsPopupTutee property below pass true as the default, so each reads true
		/// until another value is saved under its own tag; the tags are kept apart, so saving one
		/// changes no other.
		/// </summary>
		public static bool IsPopupTuteeChatLink
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeChatLink, true ); }
			set{ Instance.Save( Datakey.PopupTuteeChatLink, value ); }
		}

		public static bool IsPopupTuteeChat
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeChat, true ); }
			set{ Instance.Save( Datakey.PopupTuteeChat, value ); }
		}

		public static bool IsPopupTuteeReinforce
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeReinforce, true ); }
			set{ Instance.Save( Datakey.PopupTuteeReinforce, value ); }
		}

		public static bool IsPopupTuteeRepair
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeRepair, true ); }
			set{ Instance.Save( Datakey.PopupTuteeRepair, value ); }
		}

		public static bool IsPopupTuteeSupply
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeSupply, true ); }
			set{ Instance.Save( Datakey.PopupTuteeSupply, value ); }
		}

		public static bool IsPopupTuteeGacha
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeGacha, true ); }
			set{ Instance.Save( Datakey.PopupTuteeGacha, value ); }
		}

		public static bool IsPopupTuteeDeck
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeDeck, true ); }
			set{ Instance.Save( Datakey.PopupTuteeDeck, value ); }
		}

		public static bool IsPopupTuteeLoginBonus
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeLoginBonus, true ); }
			set{ Instance.Save( Datakey.PopupTuteeLoginBonus, value ); }
		}

		public static bool IsPopupTuteeItem
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeItem, true ); }
			set{ Instance.Save( Datakey.PopupTuteeItem, value ); }
		}

		public static bool IsPopupTuteeMulti
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeMulti, true ); }
			set{ Instance.Save( Datakey.PopupTuteeMulti, value ); }
		}

		public static bool IsPopupTuteeSerial
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeSerial, true ); }
			set{ Instance.Save( Datakey.PopupTuteeSerial, value ); }
		}

		public static bool IsPopupTuteeGuild
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteeGuild, true ); }
			set{ Instance.Save( Datakey.PopupTuteeGuild, value ); }
		}

		public static bool IsPopupTuteePvP
		{
			get{ return Instance.Load<bool>( Datakey.PopupTuteePvP, true ); }
			set{ Instance.Save( Datakey.PopupTuteePvP, value ); }
		}

		public static float VolumeBGM
		{
			// The three volumes from Datakey and VolumeRidy below all default to 1f; the range of
			// a saved value is not checked here.
			get{ return Instance.Load<float>( Datakey.VolumeBGM, 1f ); }
			set{ Instance.Save( Datakey.VolumeBGM, value ); }
		}

		public static float VolumeVoice
		{
			get{ return Instance.Load<float>( Datakey.VolumeVoice, 1f ); }
			set{ Instance.Save( Datakey.VolumeVoice, value ); }
		}

		public static float VolumeSE
		{
			get{ return Instance.Load<float>( Datakey.VolumeSE, 1f ); }
			set{ Instance.Save( Datakey.VolumeSE, value ); }
		}

		public static float VolumeRidy
		{
			get{ return Instance.Load<float>( "VolumeRidy", 1f ); }
			set{ Instance.Save( "VolumeRidy", value ); }
		}

		public static bool InputGyro
		{
			get{ return Instance.Load<bool>( Datakey.InputGyro ); }
			set{ Instance.Save( Datakey.InputGyro, value ); }
		}

		public static ApiCall.SoundOption Notification
		{
			get{ return Instance.Load<ApiCall.SoundOption>( Datakey.Notification, ApiCall.SoundOption.All ); }
			set{ Instance.Save( Datakey.Notification, value ); }
		}

		public static bool CarteConfirm
		{
			get{ return Instance.Load<bool>( Datakey.CarteConfirm ); }
			set{ Instance.Save( Datakey.CarteConfirm, value ); }
		}

		public static bool AutoBattleStart
		{
			get{ return Instance.Load<bool>( Datakey.AutoBattleStart ); }
			set{ Instance.Save( Datakey.AutoBattleStart, value ); }
		}

		public static bool SingleLineMessage
		{
			get{ return Instance.Load<bool>( Datakey.SingleLineMessage ); }
			set{ Instance.Save( Datakey.SingleLineMessage, value ); }
		}

		/// <summary>
		/// PushPvP to PushEtc take their tags from Datakey, while PushAll and the Push properties
		/// after it use string literals; none of them passes a default.
		/// </summary>
		public static bool PushPvP
		{
			get{ return Instance.Load<bool>( Datakey.PushPvP ); }
			set{ Instance.Save( Datakey.PushPvP, value ); }
		}

		public static bool PushGuildChat
		{
			get{ return Instance.Load<bool>( Datakey.PushGuildChat ); }
			set{ Instance.Save( Datakey.PushGuildChat, value ); }
		}

		public static bool PushNews
		{
			get{ return Instance.Load<bool>( Datakey.PushNews ); }
			set{ Instance.Save( Datakey.PushNews, value ); }
		}

		public static bool PushEtc
		{
			get{ return Instance.Load<bool>( Datakey.PushEtc ); }
			set{ Instance.Save( Datakey.PushEtc, value ); }
		}

		public static bool PushAll
		{
			// Saving PushAll writes only its own tag; the other Push settings are not changed
			// here.
			get{ return Instance.Load<bool>( "PushAll" ); }
			set{ Instance.Save( "PushAll", value ); }
		}

		public static bool PushGuildInvite
		{
			get{ return Instance.Load<bool>( "PushGuildInvite" ); }
			set{ Instance.Save( "PushGuildInvite", value ); }
		}

		public static bool PushMission
		{
			get{ return Instance.Load<bool>( "PushMission" ); }
			set{ Instance.Save( "PushMission", value ); }
		}

		public static bool PushRepair
		{
			get{ return Instance.Load<bool>( "PushRepair" ); }
			set{ Instance.Save( "PushRepair", value ); }
		}

		public static bool PushRecovery
		{
			get{ return Instance.Load<bool>( "PushRecovery" ); }
			set{ Instance.Save( "PushRecovery", value ); }
		}

		/// <summary>
		/// FormationOrder and the order properties after it are saved as strings, while the
		/// Materia, recipe and weapon orders further down are saved as their enum types.
		/// </summary>
		public static string FormationOrder
		{
			get{ return Instance.Load<string>( Datakey.FormationOrder ); }
			set{ Instance.Save( Datakey.FormationOrder, value ); }
		}

		public static string ReinforceOrder
		{
			get{ return Instance.Load<string>( Datakey.ReinforceOrder ); }
			set{ Instance.Save( Datakey.ReinforceOrder, value ); }
		}

		/// <summary>
		/// RepairOrder is the only order string here that passes string.Empty as a default; the
		/// other order strings pass none, so code that reads them has to handle whatever an unsaved
		/// tag yields.
		/// </summary>
		public static string RepairOrder
		{
			get{ return Instance.Load<string>( Datakey.RepairOrder, string.Empty ); }
			set{ Instance.Save( Datakey.RepairOrder, value ); }
		}

		public static string ItemListOrder
		{
			get{ return Instance.Load<string>( Datakey.ItemListOrder ); }
			set{ Instance.Save( Datakey.ItemListOrder, value ); }
		}

		public static string ItemOrder
		{
			get{ return Instance.Load<string>( Datakey.ItemOrder ); }
			set{ Instance.Save( Datakey.ItemOrder, value ); }
		}

		public static string GuildWeaponOrder
		{
			get{ return Instance.Load<string>( Datakey.GuildWeaponOrder ); }
			set{ Instance.Save( Datakey.GuildWeaponOrder, value ); }
		}

		public static string PartySoulOrder
		{
			get{ return Instance.Load<string>( Datakey.PartySoulOrder ); }
			set{ Instance.Save( Datakey.PartySoulOrder, value ); }
		}

		public static bool ShowSerialCode
		{
			get{ return Instance.Load<bool>( Datakey.ShowSerialCode ); }
			set{ Instance.Save( Datakey.ShowSerialCode, value ); }
		}

		public static bool ShowResetMarathon
		{
			get{ return Instance.Load<bool>( Datakey.ShowResetMarathon ); }
			set{ Instance.Save( Datakey.ShowResetMarathon, value ); }
		}

		public static string MultiSelectType
		{
			get{ return Instance.Load<string>( Datakey.MultiSelectType ); }
			set{ Instance.Save( Datakey.MultiSelectType, value ); }
		}

		public static int MochicoptorScore
		{
			// The default is -1, so an unsaved score reads as -1 and can be told apart from a
			// saved score of 0; the tag is Datakey.MochicoptorData.
			get{ return Instance.Load<int>( Datakey.MochicoptorData, -1 ); }
			set{ Instance.Save( Datakey.MochicoptorData, value ); }
		}

		/// <summary>
		/// Both versions are plain ints; comparing them with any other number is left to callers.
		/// </summary>
		public static int ScenarioVersion
		{
			get{ return Instance.Load<int>( Datakey.ScenarioVersion ); }
			set{ Instance.Save( Datakey.ScenarioVersion, value ); }
		}

		public static int UserPolicyVersion
		{
			get{ return Instance.Load<int>( Datakey.UserPolicy ); }
			set{ Instance.Save( Datakey.UserPolicy, value ); }
		}

		public static int ChatArea
		{
			get{ return Instance.Load<int>( Datakey.ChatArea ); }
			set{ Instance.Save( Datakey.ChatArea, value ); }
		}

		public static int BattleArea
		{
			get{ return Instance.Load<int>( Datakey.BattleArea ); }
			set{ Instance.Save( Datakey.BattleArea, value ); }
		}

		/// <summary>
		/// GuildID is kept on the device under its own tag; nothing here refreshes it.
		/// </summary>
		public static int GuildID
		{
			get{ return Instance.Load<int>( Datakey.GuildID ); }
			set{ Instance.Save( Datakey.GuildID, value ); }
		}

		public static Color BGColor
		{
			get{ return Instance.Load<Color>( Datakey.BGColor, Color.white ); }
			set{ Instance.Save( Datakey.BGColor, value ); }
		}

		/// <summary>
		/// A LogChatEngine.ChatType kept as an int, where 0 is Standby; casting to and from the
		/// enum is left to callers.
		/// </summary>
		public static int SelectChatType
		{
			get{ return Instance.Load<int>( Datakey.SelectChatType ); }
			set{ Instance.Save( Datakey.SelectChatType, value ); }
		}

		public static Dictionary<string, bool> GuildScenarioList
		{
			// A new empty dictionary is the default; as with BattleItems, entries changed in a
			// dictionary got from the getter are written only when it is assigned back.
			get{ return Instance.LoadDictionary<string, bool>( Datakey.GuildScenarioList, new Dictionary<string, bool>() ); }
			set{ Instance.Save( Datakey.GuildScenarioList, value ); }
		}

		public static bool BattleDrop
		{
			// From BattleDrop onwards every tag is a string literal equal to the property name.
			get{ return Instance.Load<bool>( "BattleDrop" ); }
			set{ Instance.Save( "BattleDrop", value ); }
		}

		public static bool BlazeDriveTap
		{
			get{ return Instance.Load<bool>( "BlazeDriveTap" ); }
			set{ Instance.Save( "BlazeDriveTap", value ); }
		}

		public static bool BombedEffect
		{
			get{ return Instance.Load<bool>( "BombedEffect" ); }
			set{ Instance.Save( "BombedEffect", value ); }
		}

		public static bool HomeMissionResult
		{
			get{ return Instance.Load<bool>( "HomeMissionResult" ); }
			set{ Instance.Save( "HomeMissionResult", value ); }
		}

		public static bool InfoEachTime
		{
			get{ return Instance.Load<bool>( "InfoEachTime" ); }
			set{ Instance.Save( "InfoEachTime", value ); }
		}

		public static bool RoomAttention
		{
			get{ return Instance.Load<bool>( "RoomAttention" ); }
			set{ Instance.Save( "RoomAttention", value ); }
		}

		/// <summary>
		/// Each chat log switch has its own tag, so the area, guild, info and three world channels
		/// are turned on or off one at a time.
		/// </summary>
		public static bool ChatLogArea
		{
			get{ return Instance.Load<bool>( "ChatLogArea" ); }
			set{ Instance.Save( "ChatLogArea", value ); }
		}

		public static bool ChatLogGuild
		{
			get{ return Instance.Load<bool>( "ChatLogGuild" ); }
			set{ Instance.Save( "ChatLogGuild", value ); }
		}

		public static bool ChatLogInfo
		{
			get{ return Instance.Load<bool>( "ChatLogInfo" ); }
			set{ Instance.Save( "ChatLogInfo", value ); }
		}

		public static bool ChatLogWorld1
		{
			get{ return Instance.Load<bool>( "ChatLogWorld1" ); }
			set{ Instance.Save( "ChatLogWorld1", value ); }
		}

		public static bool ChatLogWorld2
		{
			get{ return Instance.Load<bool>( "ChatLogWorld2" ); }
			set{ Instance.Save( "ChatLogWorld2", value ); }
		}

		public static bool ChatLogWorld3
		{
			get{ return Instance.Load<bool>( "ChatLogWorld3" ); }
			set{ Instance.Save( "ChatLogWorld3", value ); }
		}

		public static bool FootprintLog
		{
			get{ return Instance.Load<bool>( "FootprintLog" ); }
			set{ Instance.Save( "FootprintLog", value ); }
		}

		public static bool ItemGridView
		{
			get{ return Instance.Load<bool>( "ItemGridView" ); }
			set{ Instance.Save( "ItemGridView", value ); }
		}

		public static bool ItemPartySortOrder
		{
			get{ return Instance.Load<bool>( "ItemPartySortOrder" ); }
			set{ Instance.Save( "ItemPartySortOrder", value ); }
		}

		public static bool ItemSortIsReverse
		{
			get{ return Instance.Load<bool>( "ItemSortIsReverse" ); }
			set{ Instance.Save( "ItemSortIsReverse", value ); }
		}

		public static bool MultiGuildMemberSort
		{
			get{ return Instance.Load<bool>( "MultiGuildMemberSort" ); }
			set{ Instance.Save( "MultiGuildMemberSort", value ); }
		}

		public static Sort.MiniMissionSort.Filter MiniMissionSort
		{
			// The enum sort settings pass no default, so an unsaved one reads as whatever the
			// one-argument Load gives for that enum.
			get{ return Instance.Load<Sort.MiniMissionSort.Filter>( "MiniMissionSort" ); }
			set{ Instance.Save( "MiniMissionSort", value ); }
		}

		public static Sort.MateriaSort.Order MateriaDefaultOrder
		{
			get{ return Instance.Load<Sort.MateriaSort.Order>( "MateriaDefaultOrder" ); }
			set{ Instance.Save( "MateriaDefaultOrder", value ); }
		}

		public static Sort.MateriaSort.Order MateriaGrindOrder
		{
			get{ return Instance.Load<Sort.MateriaSort.Order>( "MateriaGrindOrder" ); }
			set{ Instance.Save( "MateriaGrindOrder", value ); }
		}

		public static Sort.MateriaSort.Order MateriaMasterOrder
		{
			get{ return Instance.Load<Sort.MateriaSort.Order>( "MateriaMasterOrder" ); }
			set{ Instance.Save( "MateriaMasterOrder", value ); }
		}

		public static Sort.MateriaSort.Order MateriaSlaveOrder
		{
			get{ return Instance.Load<Sort.MateriaSort.Order>( "MateriaSlaveOrder" ); }
			set{ Instance.Save( "MateriaSlaveOrder", value ); }
		}

		public static Sort.RecipeSort.Order MateriaRecipeOrder
		{
			get{ return Instance.Load<Sort.RecipeSort.Order>( "MateriaRecipeOrder" ); }
			set{ Instance.Save( "MateriaRecipeOrder", value ); }
		}

		/// <summary>
		/// MateriaWeaponSort saves a Sort.WeaponSort.Order, not a Materia order type, under its own
		/// tag.
		/// </summary>
		public static Sort.WeaponSort.Order MateriaWeaponSort
		{
			get{ return Instance.Load<Sort.WeaponSort.Order>( "MateriaWeaponSort" ); }
			set{ Instance.Save( "MateriaWeaponSort", value ); }
		}

		/// <summary>
		/// MateriaWeaponEquip and the grid switches below pass no default; only the view labels
		/// that follow carry one.
		/// </summary>
		public static bool MateriaWeaponEquip
		{
			get{ return Instance.Load<bool>( "MateriaWeaponEquip" ); }
			set{ Instance.Save( "MateriaWeaponEquip", value ); }
		}

		public static bool MateriaDefaultGrid
		{
			get{ return Instance.Load<bool>( "MateriaDefaultGrid" ); }
			set{ Instance.Save( "MateriaDefaultGrid", value ); }
		}

		public static bool MateriaGrindGrid
		{
			get{ return Instance.Load<bool>( "MateriaGrindGrid" ); }
			set{ Instance.Save( "MateriaGrindGrid", value ); }
		}

		public static bool MateriaMasterGrid
		{
			get{ return Instance.Load<bool>( "MateriaMasterGrid" ); }
			set{ Instance.Save( "MateriaMasterGrid", value ); }
		}

		public static Materia.GridViewLabel MateriaDefaultView
		{
			// The four grid view labels default to Level rather than None, which would hide the
			// value under each gem.
			get{ return Instance.Load<Materia.GridViewLabel>( "MateriaDefaultView", Materia.GridViewLabel.Level ); }
			set{ Instance.Save( "MateriaDefaultView", value ); }
		}

		public static Materia.GridViewLabel MateriaGrindView
		{
			get{ return Instance.Load<Materia.GridViewLabel>( "MateriaGrindView", Materia.GridViewLabel.Level ); }
			set{ Instance.Save( "MateriaGrindView", value ); }
		}

		public static Materia.GridViewLabel MateriaMasterView
		{
			get{ return Instance.Load<Materia.GridViewLabel>( "MateriaMasterView", Materia.GridViewLabel.Level ); }
			set{ Instance.Save( "MateriaMasterView", value ); }
		}

		public static Materia.GridViewLabel MateriaSlaveView
		{
			get{ return Instance.Load<Materia.GridViewLabel>( "MateriaSlaveView", Materia.GridViewLabel.Level ); }
			set{ Instance.Save( "MateriaSlaveView", value ); }
		}

		public static int SupplyDeckIndex
		{
			get{ return Instance.Load<int>( "SupplyDeckIndex" ); }
			set{ Instance.Save( "SupplyDeckIndex", value ); }
		}

		/// <summary>
		/// Set once the device has taken an account over (TitleEngine's ActionResult): the account's player is no
		/// tutee on this device.
		/// </summary>
		public static bool Takeover
		{
			get{ return Instance.Load<bool>( "Takeover" ); }
			// Saves Takeover first, then clears IsTutee only when value is true; setting false
			// leaves IsTutee as it is, and the two tags are written in two separate Save calls.
			set{ Instance.Save( "Takeover", value ); if( value ) IsTutee = false; }
		}

		/// <summary>
		/// Keeps the id of the player's assistant (leader) weapon and of its master weapon.
		/// </summary>
		public static void SetAssistantUserWeapon( Model.UserWeapon userWeapon )
		{
			// userWeapon must not be null; its id goes to AssistantUserWeaponId and its weapon_id
			// to AssistantWeaponId, in that order, each with its own Save.
			AssistantUserWeaponId = userWeapon.id;
			AssistantWeaponId = userWeapon.weapon_id;
		}
	}
}
