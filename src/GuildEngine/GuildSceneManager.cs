/*
 * Central hub of the guild scene, reached by other components as a singleton. It holds inspector
 * references to the guild screens and exposes the scene state machine's current state through Is*
 * checks. It also keeps the data the screens share: the viewer's guild, the role list, a cache of
 * part textures and a scenario id. Screens change by sending SceneSendKey events, which condition
 * tasks such as GuildSceneCondition match by enum name. A separate state machine, battleSM, tracks
 * the battle screens.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using AssetLoad;
using LegacyNodeCanvas.StateMachines;
using Nordatro;
using Menu;
using Sound = Nordatro.Sound;

namespace GuildEngine {
	public class GuildSceneManager : Menu.SceneManager<GuildSceneManager> {

		#region SerializeField
		// ========== UI ========== 
		[SerializeField] private GuildGeneralUI generalUI;
		/// <summary>
		/// Screen references set in the inspector and handed out unchanged through the read-only
		/// properties below.
		/// </summary>
		[SerializeField] private GuildTopUI topUI;
		[SerializeField] private GuildDragCanvas dragCanvasUI;
		[SerializeField] private GuildLaunchUI launchUI;
		[SerializeField] private GuildSearchUI searchUI;
		[SerializeField] private GuildSearchListUI searchListUI;
		[SerializeField] private GuildWaitingInviteUI waitingUI;
		[SerializeField] private GuildLaunchTypeSelectUI launchTypeSelectUI;
		[SerializeField] private GuildMasterCommandUI masterCommandUI;
		[SerializeField] private GuildHeadQuaterUI headQuaterUI;
		[SerializeField] private GuildEmblemUI emblemUI;
		[SerializeField] private GuildEmblemDetailUI emblemDetailUI;
		[SerializeField] private GuildLendWeaponUI lendWeaponUI;
		[SerializeField] private GuildMemberListUI memberListUI;
		[SerializeField] private GuildChampionUI championUI;
		[SerializeField] private GuildRankingUI rankingUI;
		[SerializeField] private GuildChampionRankingUI championRankingUI;
		[SerializeField] private GuildChampionHistoryUI championHistoryUI;
		[SerializeField] private GuildInput guildInput;
		[SerializeField] private GuildRubyBankUI rubyBankUI;
		[SerializeField] private GuildShopUI shopUI;
		[SerializeField] private GuildWeaponSortUI weaponSortUI;
		[SerializeField] private GuildChangeRoleUI changeRoleUI;
		[SerializeField] private GuildMemberSearchUI memberSearchUI;
		[SerializeField] private GuildWaitingMemberListUI waitingUserListUI;
		[SerializeField] private GuildDefenseWeaponUI defenseWeaponUI;
		[SerializeField] private GuildDefenseWeaponSelectUI defenseWeaponSelectUI;

		// ========== Battle UI ========== 
		[SerializeField, Space(5)]
		private FSM battleSM;

		[SerializeField]
		private GuildBattleTopUI battleTopUI;
		#endregion

		/// <summary>
		/// Each check compares the owner state machine's current state name with a fixed string, so
		/// it is true only while that exact state is active. If a state is renamed in the state
		/// machine without changing the string here, the check stays false.
		/// </summary>
		public bool IsStandby { get { return this.owner.currentStateName == "Standby"; } }
		public bool IsTop { get { return this.owner.currentStateName == "Top"; } }
		public bool IsInviteGuildList { get { return this.owner.currentStateName == "InviteGuildList"; } }
		public bool IsInviteWaitingList { get { return this.owner.currentStateName == "InviteWaitingList"; } }
		public bool IsSearch { get { return this.owner.currentStateName == "Search"; } }
		public bool IsLaunch { get { return this.owner.currentStateName == "Launch"; } }
		public bool IsHeadQuater { get { return this.owner.currentStateName == "HeadQuater"; } }
		public bool IsRanking { get { return this.owner.currentStateName == "Ranking"; } }
		public bool IsChampion { get { return this.owner.currentStateName == "Champion"; } }
		public bool IsChampionRanking { get { return this.owner.currentStateName == "ChampionRanking"; } }
		public bool IsChampionHistory { get { return this.owner.currentStateName == "ChampionHistory"; } }
		public bool IsEmblem { get { return this.owner.currentStateName == "Emblem"; } }
		public bool IsEmblemDetail { get { return this.owner.currentStateName == "EmblemDetail"; } }
		public bool IsDefenseWeapon { get { return this.owner.currentStateName == "DefenseWeapon"; } }
		public bool IsWeaponList { get { return this.owner.currentStateName == "WeaponList"; } }
		public bool IsMemberList { get { return this.owner.currentStateName == "MemberList"; } }
		public bool IsMasterCommand { get { return this.owner.currentStateName == "MasterCommand"; } }
		public bool IsLaunchTypeSelect { get { return this.owner.currentStateName == "LaunchTypeSelect"; } }
		public bool IsSearchTypeSelect { get { return this.owner.currentStateName == "SearchTypeSelect"; } }
		public bool IsWaitingTypeSelect { get { return this.owner.currentStateName == "WaitingTypeSelect"; } }
		public bool IsGuildTypeSelect { get { return this.owner.currentStateName == "GuildTypeSelect"; } }

		/// <summary>
		/// コマンドシーンの全体UI
		/// </summary>
		public GuildGeneralUI GeneralUI { get { return generalUI; } }

		/// <summary>
		/// コマンドシーンのトップUI
		/// </summary>
		public GuildTopUI TopUI { get { return topUI; } }

		/// <summary>
		/// コマンドシーンのドラッグ判定部分のUI
		/// </summary>
		public GuildDragCanvas DragCanvasUI { get { return dragCanvasUI; } }

		/// <summary>
		/// コマンドシーン「ギルド結成」UI
		/// </summary>
		public GuildLaunchUI LaunchUI { get { return launchUI; } }

		/// <summary>
		/// コマンドシーン「ギルド探す」UI
		/// </summary>
		public GuildSearchUI SearchUI { get { return searchUI; } }

		public GuildSearchListUI SearchListUI { get { return searchListUI; } }

		/// <summary>
		/// コマンドシーン「招待待ち」UI
		/// </summary>
		public GuildWaitingInviteUI WaitingInviteUI { get { return waitingUI; } }

		/// <summary>
		/// 選択肢タイプ選択リスト
		/// </summary>
		public GuildLaunchTypeSelectUI LaunchTypeSelectUI { get { return launchTypeSelectUI; } }

		/// <summary>
		/// 親方命令状
		/// </summary>
		public GuildMasterCommandUI MasterCommandUI { get { return masterCommandUI; } }

		/// <summary>
		/// 本部機能
		/// </summary>
		public GuildHeadQuaterUI HeadQuaterUI { get { return headQuaterUI; } }

		/// <summary>
		/// ギルドエンブレム一覧
		/// </summary>
		public GuildEmblemUI EmblemUI { get { return emblemUI; } }

		/// <summary>
		/// ギルドエンブレム詳細
		/// </summary>
		public GuildEmblemDetailUI EmblemDetailUI { get { return emblemDetailUI; } }

		/// <summary>
		/// ギルド武器貸し出し
		/// </summary>
		public GuildLendWeaponUI LendWeaponUI { get { return lendWeaponUI; } }

		/// <summary>
		/// ギルドメンバーリスト
		/// </summary>
		public GuildMemberListUI MemberListUI { get { return memberListUI; } }

		/// <summary>
		/// チャンピオンシー
		/// </summary>
		public GuildChampionUI ChampionUI { get { return championUI; } }

		/// <summary>
		/// ギルドランキングUI
		/// </summary>
		public GuildRankingUI RankingUI { get { return rankingUI; } }

		/// <summary>
		/// チャンピオンランキングUI
		/// </summary>
		public GuildChampionRankingUI ChampionRankingUI { get { return championRankingUI; } }

		/// <summary>
		/// チャンピオン履歴UI
		/// </summary>
		public GuildChampionHistoryUI ChampionHistoryUI { get { return championHistoryUI; } }


		public GuildInput GuildInput { get { return guildInput; } }

		public GuildRubyBankUI RubyBankUI { get { return rubyBankUI; } }

		public GuildShopUI ShopUI { get { return shopUI; } }

		/// <summary>
		/// 武器ソートUI
		/// </summary>
		public GuildWeaponSortUI WeaponSortUI { get { return weaponSortUI; } }

		/// <summary>
		/// 役職変更UI
		/// </summary>
		public GuildChangeRoleUI ChangeRoleUI { get { return changeRoleUI; } }

		/// <summary>
		/// メンバー検索
		/// </summary>
		public GuildMemberSearchUI MemberSearchUI { get { return memberSearchUI; } }

		/// <summary>
		/// 申請中ユーザーリスト
		/// </summary>
		public GuildWaitingMemberListUI WaitingUserListUI { get { return waitingUserListUI; } }

		/// <summary>
		/// ディフェンス武器UI
		/// </summary>
		public GuildDefenseWeaponUI DefenseWeaponUI { get {return defenseWeaponUI; } }

		/// <summary>
		/// ディフェンス武器選択UI
		/// </summary>
		public GuildDefenseWeaponSelectUI DefenseWeaponSelectUI { get {return defenseWeaponSelectUI; } }

		#region Battle

		/// <summary>
		/// Reads battleSM rather than the owner machine used by the Is* checks, so the battle state
		/// can change while those checks stay the same.
		/// </summary>
		public string CurrentBattleStateName { get { return this.battleSM.currentStateName; } }

		/// <summary>
		/// Name of the state the battle machine held before its current one, as reported by the
		/// FSM.
		/// </summary>
		public string LastBattleStateName { get { return this.battleSM.lastStateName; } }

		public GuildBattleTopUI BattleTopUI { get { return this.battleTopUI; } }
		#endregion

		/// <summary>
		/// Event keys for the state machines. Receivers compare the incoming event with ToString of
		/// a member, so the member name is itself the event string, and renaming a member changes
		/// which transitions fire.
		/// </summary>
		public enum SceneSendKey {
			Standby,
			Top,
			InviteGuildList,
			WaitingInvite,
			Search,
			Launch,
			HeadQuater,
			Ranking,
			Champion,
			ChampionRanking,
			ChampionHistory,
			Emblem,
			EmblemDetail,
			LendWeapon,
			WeaponList,
			MemberList,
			MasterCommand,
			SearchList,
			LaunchTypeSelect,
			WaitingTypeSelect,
			GuildTypeSelect,
			RubyBank,
			Load,
			WeaponSort,
			Shop,
			Dispatch,
			BattleTop,
			Detail,
			ChangeRole,
			MemberSearch,
			WaitingMemberList,
			DefenseWeapon,
			DefenseWeaponSelect,
			Scenario,
			SearchResult,
		}

		/// <summary>
		/// Viewer's guild data shared across screens. GuildRoleParts reads the viewer's role from
		/// it to gate buttons and replaces guild_user after a role change, and GetCharacter draws
		/// from its characters. It stays null until a caller sets it.
		/// </summary>
		private Model.MyGuild myGuild;
		public Model.MyGuild MyGuild { get { return this.myGuild; } set { this.myGuild = value; } }
		/// <summary>
		/// Role array held by reference, so callers that change its elements change the shared
		/// list.
		/// </summary>
		private Model.Guild_Role[] guildRoles;
		public Model.Guild_Role[] GuildRoles { get { return this.guildRoles; } set { this.guildRoles = value; } }
		/// <summary>
		/// Texture cache keyed by name. PartsTextures hands out the dictionary itself, so other
		/// code can fill it directly.
		/// </summary>
		private Dictionary<string, Texture2D> partsTextures = new Dictionary<string, Texture2D>();
		public Dictionary<string, Texture2D> PartsTextures { get { return this.partsTextures; } }
		/// <summary>
		/// Checks ContainsKey before indexing, so a missing key returns null instead of throwing.
		/// </summary>
		public Texture2D GetParts(string key) {
			if (this.partsTextures.ContainsKey(key)) {
				return this.partsTextures[key];
			}
			return null;
		}

		/// <summary>
		/// Starts as an empty string; the setter stores whatever value it is given.
		/// </summary>
		private string scenarioId = string.Empty;
		public string ScenarioId {
			get { return this.scenarioId; }
			set { this.scenarioId = value; }
		}

		#region BGM再生
		/// <summary>
		/// ギルドBGM再生
		/// </summary>
		public void PlayGuildBgm () {
			// Each BGM method passes one fixed track to SoundController.PlayBGM.
			SoundController.PlayBGM(Sound.BGM.Guild);
		}

		/// <summary>
		/// ギルドキャラクター紹介シーンBGM再生
		/// </summary>
		public void PlayGuildCharacterBgm () {
			SoundController.PlayBGM(Sound.BGM.GuildCharacter);
		}

		/// <summary>
		/// ミッションBGM再生
		/// </summary>
		public void PlayMissionBgm () {
			SoundController.PlayBGM(Sound.BGM.Mission);
		}

		#endregion

		#region parts

		/// <summary>
		/// Card textures live in the same cache under the prefix card_guild_. For example,
		/// textureId 5 looks up card_guild_5, and the result is null when that key is missing.
		/// </summary>
		public Texture2D GetCardTexture (string textureId) {
			return GetParts("card_guild_" + textureId);
		}

		/// <summary>
		/// Passes each cached texture to AssetLoad.Unloader.Texture in turn.
		/// </summary>
		public void PartsTextureUnload () {
			foreach (var texture in partsTextures.Values) {
				AssetLoad.Unloader.Texture(texture);
			}
		}
		#endregion

		/// <summary>
		/// Picks one character of the given category at random. The filtered sequence is counted,
		/// copied to an array and indexed using the integer overload of Random.Range, whose upper
		/// bound is exclusive. With three matches the index is 0, 1 or 2, each equally likely.
		/// </summary>
		public Model.GuildCharacter GetCharacter (string category) {
			var characters = myGuild.characters.Where(v => v.category == category);
			var count = characters.Count();
			return characters.ToArray()[UnityEngine.Random.Range(0, count)];
		}
	}
}
