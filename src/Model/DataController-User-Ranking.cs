/*
 * Declares serializable data shapes for server results and the records nested in them. Types that
 * derive from ApiResponse are results; the others are nested records. No type holds logic. The
 * public fields are what a serializer reads and writes, so renaming a field or changing its type
 * changes the data it maps to. Many records keep a foreign id beside the object it names, such as
 * weapon_id beside weapon, and per-user records also carry user_id.
 */
using System;

namespace Model
{
	/// <summary>
	/// Combines PvP flags and a time value with the caller's own PvpUser entry and an Area.
	/// condition_error_message is a text that travels beside the boolean gates.
	/// </summary>
	[Serializable]
	public class MyRanking : ApiResponse
	{
		public bool pvp_open;
		public int pvp_time_left;
		public bool can_battle;
		public bool mp_short;
		public bool in_event;
		public int rule_image_id;
		public Area area;
		public PvpUser pvp_user;
		public string condition_error_message;
	}

	[Serializable]
	public class Notice
	{
		public int icon_id;
		public string title;
		public string body;
		public int sound_id;
		public int voice_id;
	}

	/// <summary>
	/// Returned inside RepairResult. sound and vibrate are strings rather than a flag or an id.
	/// timestamp is a 32-bit int, so it cannot hold a millisecond count since the epoch.
	/// </summary>
	[Serializable]
	public class Notification
	{
		public string title;
		public string body;
		public int gcm_id;
		public int timestamp;
		public bool canceled;
		public string large_icon;
		public string ticker;
		public string sound;
		public string vibrate;
		public string summary;
	}

	/// <summary>
	/// Adds only medal_amount to the ApiResponse members.
	/// </summary>
	[Serializable]
	public class OpenEventAreaResult : ApiResponse
	{
		public int medal_amount;
	}

	/// <summary>
	/// Reached through UserPart.part; UserPart.part_id sits beside that nested object.
	/// </summary>
	[Serializable]
	public class Part
	{
		public int id;
		public string name;
		public string english_name;
		public int sequence;
	}

	/// <summary>
	/// job_id and the nested job sit side by side. UserPartner.partner and UserJob.partner both
	/// hold this type.
	/// </summary>
	[Serializable]
	public class Partner
	{
		public int id;
		public string name;
		public int job_id;
		public int texture_id;
		public string description;
		public Job job;
	}

	[Serializable]
	public class Point
	{
		public string point_type;
		public int quantity;
	}

	[Serializable]
	public class PostMessageResult : ApiResponse
	{
		public Message message;
	}

	/// <summary>
	/// One band of ranks from min_rank to max_rank with its contents. border_score is a long like
	/// PvpUser.score, so the two compare without narrowing.
	/// </summary>
	[Serializable]
	public class PvpRankingReward
	{
		public int min_rank;
		public int max_rank;
		public long border_score;
		public PvpRankingRewardContent[] pvp_ranking_reward_contents;
	}

	[Serializable]
	public class PvpRankingRewardContent
	{
		public string content_type;
		public int content_texture_id;
		public int quantity;
	}

	[Serializable]
	public class PvpRankingRewardList : ApiResponse
	{
		public PvpRankingReward[] pvp_ranking_rewards;
	}

	/// <summary>
	/// estimated_score is an int while PvpUser.score is a long, so arithmetic that mixes them
	/// promotes to long.
	/// </summary>
	[Serializable]
	public class PvpTargetUser : ApiResponse
	{
		public int estimated_score;
		public bool emerged;
		public PvpUser pvp_user;
	}

	/// <summary>
	/// Also nested as MyRanking.pvp_user. The daily counters cover attack wins and losses but only
	/// defense wins.
	/// </summary>
	[Serializable]
	public class PvpUser
	{
		public int user_id;
		public string name;
		public string comment;
		public string title_name;
		public int rank;
		/// <summary>
		/// A long, unlike RankingUser.score, which is an int. Copying this value into that field
		/// needs an explicit cast and can truncate.
		/// </summary>
		public long score;
		public int area_rank;
		public string pvp_class;
		public int pvp_class_id;
		public int daily_attack_win_count;
		public int daily_attack_lose_count;
		public int daily_defense_win_count;
		public int weapon_id;
		public int job_id;
		public int star_count;
		public int max_star_count;
	}

	/// <summary>
	/// Waves come in two arrays, quest_waves and secret_quest_waves, and QuestWave also has its own
	/// secret flag. Divergence data is spread over divergent, divergent_wave_sequence and
	/// quest_wave_divergences.
	/// </summary>
	[Serializable]
	public class Quest
	{
		public int id;
		public string type;
		public int sequence;
		public string name;
		public string description;
		public int wave_count;
		public string prologue;
		public string epilogue;
		/// <summary>
		/// Quest and QuestWave each carry their own time_limit as an int.
		/// </summary>
		public int time_limit;
		public int divergent_wave_sequence;
		public bool divergent;
		public bool allow_solo;
		public ItemQuantity cost;
		public QuestWave[] quest_waves;
		public QuestDifficulty[] quest_difficulties;
		public QuestWave[] secret_quest_waves;
		public QuestWaveDivergence[] quest_wave_divergences;
	}

	/// <summary>
	/// elements is an array of flags read by index.
	/// </summary>
	[Serializable]
	public class QuestDifficulty
	{
		public int id;
		public int difficulty;
		public int level;
		public bool[] elements;
	}

	[Serializable]
	public class QuestReward
	{
		public int item_id;
		public int job_id;
		public int job_texture_id;
		public string content_name;
		public int quantity;
	}

	/// <summary>
	/// player_image_scale is a double, unlike most numbers in these records. Each wave nests its
	/// own enemies and quest_wave_backgrounds arrays.
	/// </summary>
	[Serializable]
	public class QuestWave
	{
		public int id;
		public int sequence;
		public int max_enemy;
		public int bgm_id;
		public int background_id;
		public int time_limit;
		public bool secret;
		public double player_image_scale;
		public Enemy[] enemies;
		public QuestWaveBackground[] quest_wave_backgrounds;
	}

	/// <summary>
	/// The fully qualified System.Serializable is the same attribute the other types use through
	/// the using directive.
	/// </summary>
	[System.Serializable]
	public class QuestWaveBackground
	{
		public int id;
		public string condition_type;
		public int condition_value;
		public string animation;
	}

	/// <summary>
	/// A condition_type string plus two plain integers, param1 and param2, whose use the type
	/// itself does not fix.
	/// </summary>
	[Serializable]
	public class QuestWaveDivergence
	{
		public int id;
		public string condition_type;
		public int param1;
		public int param2;
	}

	/// <summary>
	/// date is a string, not an integer time like created_time elsewhere.
	/// </summary>
	[Serializable]
	public class Ranking : ApiResponse
	{
		public string date;
		public RankingUser[] ranking_users;
		public Area area;
	}

	[Serializable]
	public class RankingUser
	{
		public int user_id;
		public string name;
		public int weapon_id;
		public int job_id;
		public string title_name;
		public int rank;
		public int score;
		public int daily_attack_win_count;
		public int daily_attack_lose_count;
	}

	/// <summary>
	/// Five currency totals arrive side by side with a single reward's name, type, texture_id and
	/// quantity.
	/// </summary>
	[Serializable]
	public class ReceiveGiftResult : ApiResponse
	{
		public int received_count;
		public int ruby_amount;
		public int emerald_amount;
		public int medal_amount;
		public int diamond_amount;
		public int platinum_amount;
		public string name;
		public string type;
		public int texture_id;
		public int quantity;
		public string message;
		public int timestamp;
	}

	/// <summary>
	/// Unlike ReceiveGiftResult and ReceiveMiniMissionRewardResult, this type has no
	/// platinum_amount. Both the received and the next bonus use LoginBonus.
	/// </summary>
	[Serializable]
	public class ReceiveLoginBonusResult : ApiResponse
	{
		public int ruby_amount;
		public int emerald_amount;
		public int medal_amount;
		public int diamond_amount;
		public string next_time_zone;
		public int next_receive_time;
		public LoginBonus received_login_bonus;
		public LoginBonus next_login_bonus;
	}

	/// <summary>
	/// The new_user_mini_missions array comes back together with the currency totals.
	/// </summary>
	[Serializable]
	public class ReceiveMiniMissionRewardResult : ApiResponse
	{
		public int ruby_amount;
		public int emerald_amount;
		public int medal_amount;
		public int diamond_amount;
		public int platinum_amount;
		public UserMiniMission[] new_user_mini_missions;
	}

	/// <summary>
	/// Derives from ApiResponse but is also used as the element type of
	/// UseSerialCodeResult.received_serial_rewards.
	/// </summary>
	[Serializable]
	public class ReceivedSerialReward : ApiResponse
	{
		public string name;
		public string type;
		public int texture_id;
	}

	/// <summary>
	/// Weapon refers to this type both by recovery_rank_id and through the nested recovery_rank.
	/// </summary>
	[Serializable]
	public class RecoveryRank
	{
		public int id;
		public int star;
		public int value;
	}

	/// <summary>
	/// Four unnamed integers, value1 to value4, are stored per level.
	/// </summary>
	[Serializable]
	public class ReinforceCost
	{
		public int level;
		public int value1;
		public int value2;
		public int value3;
		public int value4;
	}

	[Serializable]
	public class ReinforceResult : ApiResponse
	{
		public int ruby_amount;
		public UserWeapon user_weapon;
	}

	[Serializable]
	public class RepairConfirmResult : ApiResponse
	{
		public bool need_repair;
		public int repair_time;
		public int speed_repair_emerald_cost;
	}

	/// <summary>
	/// Nests a Dock, the affected UserWeapon and a Notification next to emerald_amount.
	/// </summary>
	[Serializable]
	public class RepairResult : ApiResponse
	{
		public int emerald_amount;
		public Dock dock;
		public UserWeapon user_weapon;
		public Notification notification;
	}

	/// <summary>
	/// number is a string, separate from the integer id. status is a string here, while
	/// Room_RoomMember.status is an int. The room nests its Quest, Area, owner User and RoomUser
	/// members.
	/// </summary>
	[Serializable]
	public class Room : ApiResponse
	{
		public int id;
		public int quest_id;
		public int difficulty;
		public bool limited;
		public string number;
		public int member_count;
		public string status;
		public int room_reload_interval;
		public bool for_senior;
		public bool forbidden;
		public bool guild_member_hosting;
		public Area area;
		public Quest quest;
		public User owner_user;
		public RoomUser[] members;
	}

	/// <summary>
	/// Holds only room_damages. Room_DamageList is a different type that adds status, member ids,
	/// members and enemy recoveries.
	/// </summary>
	[Serializable]
	public class RoomDamageList : ApiResponse
	{
		public Room_Damage[] room_damages;
	}

	[Serializable]
	public class RoomList : ApiResponse
	{
		public bool limited_area_opened;
		public Room[] rooms;
	}

	/// <summary>
	/// Two integer ids and a value; value is a long, so large totals do not overflow an int.
	/// </summary>
	[Serializable]
	public class Room_Damage
	{
		public int user_id;
		public int quest_wave_enemy_id;
		public long value;
	}

	[Serializable]
	public class Room_DamageList : ApiResponse
	{
		public string room_status;
		public int[] member_ids;
		public Room_Damage[] room_damages;
		public Room_RoomMember[] room_members;
		public Room_EnemyRecovery[] enemy_recoveries;
	}

	[Serializable]
	public class Room_EnemyRecovery
	{
		public int user_id;
		public int quest_wave_enemy_id;
		public int behavior_number;
		public int recovery_id;
	}

	/// <summary>
	/// status is an int, unlike the string status on Room and Room_Status.
	/// </summary>
	[Serializable]
	public class Room_RoomMember
	{
		public int user_id;
		public int status;
	}

	[Serializable]
	public class Room_Status : ApiResponse
	{
		public string status;
	}

	[Serializable]
	public class Scenario
	{
		public int id;
		public int chapter_id;
		public string name_prefix;
		public string name;
		public string sheet_name;
		/// <summary>
		/// True when the scenario is read in the page viewer (Story) instead of the Utage scene.
		/// </summary>
		public bool has_pages;
	}

	/// <summary>
	/// result is a string returned beside an optional Room.
	/// </summary>
	[Serializable]
	public class SearchRoomResult : ApiResponse
	{
		public string result;
		public Room room;
	}

	/// <summary>
	/// status_code is a field of the payload and is separate from the HTTP status that WWWWrapper
	/// compares with 200.
	/// </summary>
	[Serializable]
	public class ServiceStatus : ApiResponse
	{
		public int status_code;
		public string maintenance_message;
	}

	/// <summary>
	/// Each limit number sits beside a flag: buy_limit with has_buy_limit, and time_left with
	/// time_limited. The currency is given both as the currency_type string and as a nested Item.
	/// </summary>
	[Serializable]
	public class ShopItemSet
	{
		public int id;
		public string name;
		public string description;
		public string currency_type;
		public int price;
		public int buy_limit;
		public bool has_buy_limit;
		public int sort_order;
		public int texture_id;
		public int time_left;
		public bool time_limited;
		public Item currency_item;
	}

	/// <summary>
	/// Returns mp with its recovery timing and an updated user_weapons array.
	/// </summary>
	[Serializable]
	public class SupplyResult : ApiResponse
	{
		public int mp;
		public int mp_recovery_unit_time;
		public int next_mp_recovery_time;
		public UserWeapon[] user_weapons;
	}

	[Serializable]
	public class TakeoverResult : ApiResponse
	{
		public bool result;
	}

	[Serializable]
	public class Tip
	{
		public string text;
	}

	[Serializable]
	public class TipList : ApiResponse
	{
		public Tip[] tips;
	}

	[Serializable]
	public class Title
	{
		public int id;
		public int number;
		public string name;
		public string description;
	}

	/// <summary>
	/// Declares no fields of its own and carries only what ApiResponse defines.
	/// </summary>
	[Serializable]
	public class UpdatePurchaseTransactionResult : ApiResponse
	{
	}

	[Serializable]
	public class UpdateUserResult : ApiResponse
	{
		public User user;
	}

	[Serializable]
	public class Url : ApiResponse
	{
		public string url;
	}

	[Serializable]
	public class UseItemResult : ApiResponse
	{
		public UserWeapon user_weapon;
	}

	[Serializable]
	public class UseSerialCodeResult : ApiResponse
	{
		public ReceivedSerialReward[] received_serial_rewards;
	}

	[Serializable]
	public class UsedUserInviteSerial
	{
		public int created_time;
		public InviteSerial invite_serial;
		public UserInviteSerial user_invite_serial;
	}

	[Serializable]
	public class UsedUserInviteSerialList : ApiResponse
	{
		public UsedUserInviteSerial[] used_user_invite_serials;
	}

	/// <summary>
	/// Derives from ApiResponse and is also nested in UpdateUserResult, UserDetail, UserList,
	/// UserInviteSerial and Room.owner_user. title_id, current_job_id and leader_weapon_id sit
	/// beside the nested title, current_job and leader_weapon.
	/// </summary>
	[Serializable]
	public class User : ApiResponse
	{
		public int id;
		public string name;
		public int rank;
		public int title_id;
		public int leader_weapon_id;
		public int current_job_id;
		/// <summary>
		/// accessed_time is an int while last_login is a string, so the two are not directly
		/// comparable.
		/// </summary>
		public int accessed_time;
		public string comment;
		public bool linked;
		public string pvp_class;
		public int pvp_class_id;
		public string last_login;
		public int job_texture_id;
		/// <summary>
		/// Weapon shown on the profile in place of the leader weapon; 0 means the leader weapon.
		/// </summary>
		public int weapon_texture_id;
		public Title title;
		public Job current_job;
		public Weapon leader_weapon;
		public UserWeapon leader_user_weapon;
		public Area current_area;
		public Guild guild;
		/// <summary>
		/// Holds the compact UserDeck_Member form, not full UserDeck records.
		/// </summary>
		public UserDeck_Member[] deck_members;
	}

	[Serializable]
	public class UserAccount : ApiResponse
	{
		public string user_name;
		public string user_code;
		public string password;
	}

	/// <summary>
	/// locked, visited and rest_count are per-user state beside the nested Area. expire_time and
	/// time_left are both ints.
	/// </summary>
	[Serializable]
	public class UserArea
	{
		public int id;
		public int user_id;
		public int area_id;
		public int expire_time;
		public int time_left;
		public bool locked;
		public bool visited;
		public int rest_count;
		public Area area;
	}

	[Serializable]
	public class UserAreaList : ApiResponse
	{
		public UserArea[] user_areas;
	}

	/// <summary>
	/// UserChapter, UserContinent, UserWorld and UserStory share the id, user_id and target-id
	/// shape. Of these four, only UserChapter also nests its target object.
	/// </summary>
	[Serializable]
	public class UserChapter
	{
		public int id;
		public int user_id;
		public int chapter_id;
		public Chapter chapter;
	}

	[Serializable]
	public class UserContinent
	{
		public int id;
		public int user_id;
		public int continent_id;
	}

	[Serializable]
	public class UserContinentList : ApiResponse
	{
		public UserContinent[] user_continents;
	}

	/// <summary>
	/// UserWeapon and UserPartner carry user_deck_type and user_deck_sequence to match deck_type
	/// and sequence here. UserJob instead holds an array, user_deck_sequences, and has no deck
	/// type.
	/// </summary>
	[Serializable]
	public class UserDeck
	{
		public int id;
		public int user_id;
		public int deck_type;
		public int sequence;
		public string name;
		public bool can_quest;
		public bool can_hunt;
		public int mature;
		public UserJob[] user_jobs;
		public UserPartner[] user_partners;
		public UserWeapon[] user_weapons;
	}

	/// <summary>
	/// user_jobs and user_weapons appear at the top level and also inside each UserDeck.
	/// </summary>
	[Serializable]
	public class UserDeckData : ApiResponse
	{
		public UserDeck[] user_decks;
		public UserJob[] user_jobs;
		public UserWeapon[] user_weapons;
	}

	[Serializable]
	public class UserDeckList : ApiResponse
	{
		public UserDeck[] user_decks;
	}

	[Serializable]
	public class UserDeck_Member
	{
		public int weapon_id;
		public int job_texture_id;
		public int element_id;
	}

	/// <summary>
	/// Lifetime and daily win and loss counters for attack and defense. pvp_records pairs each
	/// pvp_class_id with a count.
	/// </summary>
	[Serializable]
	public class UserDetail : ApiResponse
	{
		public int attack_win_count;
		public int attack_lose_count;
		public int defense_win_count;
		public int defense_lose_count;
		public int daily_attack_win_count;
		public int daily_attack_lose_count;
		public int daily_defense_win_count;
		public int daily_defense_lose_count;
		public int title_count;
		public User user;
		public UserDetail_PvpRecord[] pvp_records;
	}

	[Serializable]
	public class UserDetail_PvpRecord
	{
		public int pvp_class_id;
		public int count;
	}

	[Serializable]
	public class UserDungeon
	{
		public int id;
		public int user_id;
		public int dungeon_id;
		public Dungeon dungeon;
	}

	/// <summary>
	/// previous_position, current_position and next_positions are MapPosition values. Separate
	/// double scales apply to the current position and the next positions.
	/// </summary>
	[Serializable]
	public class UserDungeonList : ApiResponse
	{
		public int scenario_version;
		public bool show_map;
		public int map_texture_id;
		public double current_position_scale;
		public double next_positions_scale;
		public UserDungeon[] user_dungeons;
		public MapPosition previous_position;
		public MapPosition current_position;
		public MapPosition[] next_positions;
	}

	/// <summary>
	/// Fields come in parallel pairs: content_id and item_id, content_type and type, name and
	/// content_name. gid is a string beside the integer id.
	/// </summary>
	[Serializable]
	public class UserGift
	{
		public int id;
		public int content_id;
		public string content_type;
		public int quantity;
		public string name;
		public string message;
		public int created_time;
		public int item_id;
		public string type;
		public int texture_id;
		public string content_name;
		public bool important;
		public string gid;
	}

	[Serializable]
	public class UserGiftList : ApiResponse
	{
		public UserGift[] user_gifts;
	}

	[Serializable]
	public class UserHuntQuest
	{
		public int id;
		public int user_id;
		public int hunt_quest_id;
		public int challenge_count;
		public int clear_count;
		public HuntQuest hunt_quest;
	}

	[Serializable]
	public class UserHuntQuestList : ApiResponse
	{
		public UserHuntQuest[] user_hunt_quests;
	}

	/// <summary>
	/// early_used_users is an array of full User records, not ids.
	/// </summary>
	[Serializable]
	public class UserInviteSerial
	{
		public int id;
		public int used_count;
		public string code;
		public User user;
		public InviteSerial invite_serial;
		public User[] early_used_users;
	}

	/// <summary>
	/// message_templates is a plain string array beside the serial records.
	/// </summary>
	[Serializable]
	public class UserInviteSerialData : ApiResponse
	{
		public string[] message_templates;
		public UserInviteSerial[] user_invite_serials;
	}

	[Serializable]
	public class UserItem
	{
		public int id;
		public int user_id;
		public int item_id;
		public int quantity;
		public Item item;
	}

	/// <summary>
	/// Two separate error texts travel with the item list.
	/// </summary>
	[Serializable]
	public class UserItemList : ApiResponse
	{
		public string item_not_usable_error_message;
		public string limit_over_error_message;
		public UserItem[] user_items;
	}

	[Serializable]
	public class UserJob
	{
		public int id;
		public int user_id;
		public int job_id;
		public int level;
		public int exp;
		public int current_level_max_exp;
		public int position;
		public int[] user_deck_sequences;
		public Job job;
		/// <summary>The partner whose parts the job's cell draws (FormationEngine.JobMaker).</summary>
		public Partner partner;
		/// <summary>The weapon designated for the job; none (null) draws the cell's second body too.</summary>
		public Weapon designated_weapon;
	}

	[Serializable]
	public class UserJobList : ApiResponse
	{
		public UserJob[] user_jobs;
	}

	[Serializable]
	public class UserList : ApiResponse
	{
		public User[] users;
	}

	/// <summary>
	/// count and progress_count are raw integers, and progress_percentage is a separate int rather
	/// than being derived from them here.
	/// </summary>
	[Serializable]
	public class UserMiniMission
	{
		public int id;
		public int count;
		public int progress_count;
		public bool cleared;
		public int progress_percentage;
		public MiniMission mini_mission;
	}

	[Serializable]
	public class UserMiniMissionList : ApiResponse
	{
		public UserMiniMission[] user_mini_missions;
	}

	[Serializable]
	public class UserPart
	{
		public int id;
		public int user_id;
		public int part_id;
		public Part part;
	}

	/// <summary>
	/// wait_recovery and hp_recovery are ints. The deck link uses the same type and sequence pair
	/// as UserWeapon.
	/// </summary>
	[Serializable]
	public class UserPartner
	{
		public int id;
		public int user_id;
		public int partner_id;
		public int level;
		public int exp;
		public int position;
		public int wait_recovery;
		public int hp_recovery;
		public int user_deck_type;
		public int user_deck_sequence;
		public Partner partner;
	}

	/// <summary>
	/// Nests the Quest and an array of per-difficulty results.
	/// </summary>
	[Serializable]
	public class UserQuest
	{
		public int id;
		public int user_id;
		public int quest_id;
		public bool cleared;
		public bool is_next;
		public bool show_prologue;
		public bool show_epilogue;
		public Quest quest;
		public UserQuestDifficulty[] user_quest_difficulties;
	}

	/// <summary>
	/// Has no id and is told apart only by its difficulty value; result is a string.
	/// </summary>
	[Serializable]
	public class UserQuestDifficulty
	{
		public int difficulty;
		public string result;
		public int challenge_count;
		public int clear_count;
	}

	/// <summary>
	/// item_quantities is returned beside the quests in the same response.
	/// </summary>
	[Serializable]
	public class UserQuestList : ApiResponse
	{
		public UserQuest[] user_quests;
		public ItemQuantity[] item_quantities;
	}

	[Serializable]
	public class UserScenario
	{
		public int id;
		public int user_id;
		public int scenario_id;
		public Scenario scenario;
	}

	/// <summary>
	/// Returns scenarios, chapters and parts together in one response.
	/// </summary>
	[Serializable]
	public class UserScenarioData : ApiResponse
	{
		public UserScenario[] user_scenarios;
		public UserChapter[] user_chapters;
		public UserPart[] user_parts;
	}

	/// <summary>
	/// rest_count and limit_over are per-user values beside the shared ShopItemSet, which holds
	/// buy_limit.
	/// </summary>
	[Serializable]
	public class UserShopItemSet
	{
		public int rest_count;
		public bool limit_over;
		public ShopItemSet shop_item_set;
	}

	[Serializable]
	public class UserShopItemSetList : ApiResponse
	{
		public UserShopItemSet[] user_shop_item_sets;
	}

	[Serializable]
	public class UserStory
	{
		public int id;
		public int user_id;
		public int story_id;
	}

	[Serializable]
	public class UserTitle
	{
		public int title_id;
		public int created_time;
		public Title title;
	}

	[Serializable]
	public class UserTitleList : ApiResponse
	{
		public UserTitle[] user_titles;
	}

	/// <summary>
	/// Current and cap values come in pairs: level and max_level, hp and max_hp, lp and max_lp, mp
	/// and max_mp, weapon_arts_level and its max, limit_break_count and its max, and mature and
	/// max_mature. weapon_id and weapon_base_id sit beside the nested weapon, which has its own id
	/// and base_id.
	/// </summary>
	[Serializable]
	public class UserWeapon
	{
		public int id;
		public int user_id;
		public int weapon_base_id;
		public int weapon_id;
		public int level;
		public int max_level;
		public int hp;
		public int max_hp;
		public int lp;
		public int max_lp;
		public int mp;
		public int max_mp;
		public int attack;
		/// <summary>
		/// raw_attack and raw_defense sit beside attack and defense, and each of the four has a
		/// string rank field. The hit and evade ranks, by contrast, are ints.
		/// </summary>
		public int raw_attack;
		public int break_value;
		public int defense;
		public int raw_defense;
		public int recovery;
		public int recovery_star;
		public int speed;
		public int resist;
		public int slot;
		public int affection;
		public int best_affection;
		public int affection_level;
		/// <summary>
		/// statuses is a flag array read by index.
		/// </summary>
		public bool[] statuses;
		public int weapon_arts_level;
		public int max_weapon_arts_level;
		public bool favorite;
		public int limit_break_count;
		public bool in_dock;
		public bool hunting;
		/// <summary>
		/// Matches UserDeck.deck_type and UserDeck.sequence to place the weapon in a deck.
		/// </summary>
		public int user_deck_type;
		public int user_deck_sequence;
		public int position;
		public int max_limit_break_count;
		public int max_mature;
		public bool new_arrival;
		public bool auto_limit_break;
		public bool limit_break_max;
		public string weapon_arts_name;
		public int mature;
		public string attack_rank;
		public string defense_rank;
		public string raw_attack_rank;
		public string raw_defense_rank;
		public bool heart;
		public bool burning_heart;
		public int hit_rate_rank;
		public int evade_rate_rank;
		public bool guild_lending;
		public int mature_diff;
		public bool in_depot;
		public UserMaterial[] user_materials;
		public Weapon weapon;
	}

	[Serializable]
	public class UserWeaponList : ApiResponse
	{
		public UserWeapon[] user_weapons;
	}

	[Serializable]
	public class UserWorld
	{
		public int id;
		public int user_id;
		public int world_id;
	}

	[Serializable]
	public class UserWorldList : ApiResponse
	{
		public UserWorld[] user_worlds;
	}

	[Serializable]
	public class VersionCheckResult : ApiResponse
	{
		public bool need_update;
		public bool new_version;
	}

	/// <summary>
	/// Most stats come as initial_ and max_ pairs. The attack and defense ranks are strings, while
	/// hit_rate_rank and evade_rate_rank are ints and also have nested HitRate objects.
	/// </summary>
	[Serializable]
	public class Weapon
	{
		public int id;
		public int base_id;
		public string name;
		public string kana;
		public int rarity;
		public int element_id;
		public int weapon_type_id;
		public int attack_motion_id;
		/// <summary>
		/// Three separate doubles, with no array.
		/// </summary>
		public double motion_speed;
		public double motion_speed2;
		public double motion_speed3;
		public int attack_type_id;
		public int reach_id;
		public int talent_id;
		public int size;
		public string flavor_text;
		public string description;
		public int mp;
		public int mp_cost;
		public int brave_cost;
		public int guard_cost;
		public int initial_hp;
		public int max_hp;
		public int max_lp;
		public int initial_attack;
		public int max_attack;
		public int initial_break;
		public int max_break;
		public int initial_defense;
		public int max_defense;
		public string max_attack_rank;
		public string max_defense_rank;
		public int recovery_rank_id;
		public int initial_speed;
		public int max_speed;
		public int initial_resist;
		public int max_resist;
		public int hit_rate_rank;
		public int evade_rate_rank;
		/// <summary>
		/// height is a string with a parallel int height_value; weight and three_size exist only as
		/// strings.
		/// </summary>
		public string height;
		public int height_value;
		public string weight;
		public string three_size;
		public int bust;
		public int mental_id;
		public int weapon_group_id;
		public int blood_id;
		public int weapon_arts_id;
		public string weapon_arts_suffix;
		public int weapon_skill_id;
		public int initial_slot;
		public int initial_max_level;
		public int max_max_level;
		public int attack_count;
		public string attack_hits;
		public string cv;
		public string age;
		public string like;
		public string dislike;
		public int ridy_face_id;
		public int evolve_count;
		public string intro;
		public int sort_order;
		public int picture_price;
		public double min_damage_rate;
		/// <summary>
		/// A single string, not an array of ids.
		/// </summary>
		public string weapon_tag_ids;
		public int voice_id;
		public bool item_usable;
		public string rarity_code;
		public int max_mature;
		public bool has_event_weapon_skills;
		public bool displayable;
		public HitRate hit_rate;
		public HitRate evade_rate;
		public WeaponArts weapon_arts;
		/// <summary>
		/// Holds one weapon_skill and also a weapon_skills array of the same type.
		/// </summary>
		public WeaponSkill weapon_skill;
		public WeaponSkill[] weapon_skills;
		public RecoveryRank recovery_rank;
	}

	/// <summary>
	/// Each art nests its own array of effects, and value is a double.
	/// </summary>
	[Serializable]
	public class WeaponArts
	{
		public int id;
		public string name;
		public string description;
		public int cost;
		public string range;
		public int hit_count;
		public double value;
		public WeaponArtsEffect[] weapon_arts_effects;
	}

	[Serializable]
	public class WeaponArtsEffect
	{
		public int id;
		public string target;
		public string parameter;
		public double parameter_value;
		public string range;
		public string math_type;
		public string duration;
		public double duration_value;
		public int effect_id;
	}

	/// <summary>
	/// Pairs a category string and a rank string with an integer min and max.
	/// </summary>
	[Serializable]
	public class WeaponParameterRank
	{
		public string category;
		public string rank;
		public int min;
		public int max;
	}

	/// <summary>
	/// target_element_id is an int, and value is a double like WeaponArts.value.
	/// </summary>
	[Serializable]
	public class WeaponSkill
	{
		public int id;
		public string name;
		public int target_element_id;
		public string description;
		public string parameter;
		public string range;
		public string math_type;
		public double value;
	}
}
