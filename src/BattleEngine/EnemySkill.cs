/*
 * Holds one passive enemy skill entry: its number, passive type, value, action number and on/off
 * flag. Each is kept in an obscured type that the constructor fills from plain values through
 * implicit conversion.
 */
using System;

namespace BattleEngine
{
	public class EnemySkill
	{
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Number
		{
			get;
			private set;
		}

		public EnemyAI.PassiveSKill Type
		{
			get;
			private set;
		}

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Value
		{
			get;
			private set;
		}

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ActionNumber
		{
			get;
			private set;
		}

		/// <summary>
		/// This is the only property with a public setter, so it is the one part of the entry that
		/// EnemySkillList.EnabelSkill can change after construction.
		/// </summary>
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool Active
		{
			get;
			set;
		}

		public EnemySkill(int number, EnemyAI.PassiveSKill type, int value, int action, bool active)
		{
			this.Number = number;
			this.Type = type;
			this.Value = value;
			this.ActionNumber = action;
			this.Active = active;
		}
	}
}
