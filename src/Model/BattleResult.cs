/*
 * Serializable battle result returned by the API. It holds currency and experience changes,
 * achievement flags with matching score bonuses, growth records, drops, rewards and up to four
 * result messages. BattleResult_Message holds the body and heart flag for each message slot.
 */
using System;

namespace Model
{
	[Serializable]
	public class BattleResult : ApiResponse
	{
		public string result;
		/// <summary>
		/// ruby and emerald each come with a before_ value, so both the old amount and the current
		/// amount are in the response.
		/// </summary>
		public int ruby;
		public int before_ruby;
		public int emerald;
		public int before_emerald;
		public int exp;
		public int job_exp;
		/// <summary>
		/// Each of these six achievement flags has a matching *_score_bonus field further down.
		/// </summary>
		public bool blaze_drive_finish;
		public bool no_knock_down;
		public bool no_damage;
		public bool near_death;
		public bool no_guard;
		public bool all_guard;
		public int[] ranks;
		public bool[] lost_flags;
		public bool[] arts_level_up;
		public bool area_opened;
		/// <summary>
		/// The score fields use long, unlike the int currency and experience fields.
		/// </summary>
		public long score_diff;
		public long before_score;
		public long score_bonus;
		public long blaze_drive_finish_score_bonus;
		public long no_knock_down_score_bonus;
		public long no_damage_score_bonus;
		public long near_death_score_bonus;
		public long no_guard_score_bonus;
		public long all_guard_score_bonus;
		/// <summary>
		/// user_growth covers the player, and partner_growths holds one ExpGrowth per partner.
		/// </summary>
		public ExpGrowth user_growth;
		public ExpGrowth[] partner_growths;
		/// <summary>
		/// The brave gauge before and after the battle, and whether the result shows it.
		/// </summary>
		public bool show_brave;
		public int before_brave;
		public int after_brave;
		/// <summary>
		/// Growth of the materia each partner's weapon has equipped, by partner like
		/// partner_growths.
		/// </summary>
		public MaterialGrowth[] material_growths;
		public DropItem[] drop_items;
		public UserWeapon[] drop_user_weapons;
		/// <summary>
		/// Four fixed mature drop slots are used here instead of an array, and message1 to message4
		/// follow the same pattern.
		/// </summary>
		public DropItem mature_drop1;
		public DropItem mature_drop2;
		public DropItem mature_drop3;
		public DropItem mature_drop4;
		public QuestReward[] first_time_rewards;
		public User[] room_members;
		public BattleResult_Message message1;
		public BattleResult_Message message2;
		public BattleResult_Message message3;
		public BattleResult_Message message4;
	}

	/// <summary>
	/// One result message: its body text and whether a heart is shown with it.
	/// </summary>
	[Serializable]
	public class BattleResult_Message
	{
		public string body;
		public bool show_heart;
	}
}
