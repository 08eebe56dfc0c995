/*
 * Keeps enemy skills in insertion order and switches them on or off by number.
 */
using System.Collections.Generic;

namespace BattleEngine
{
	public class EnemySkillList
	{
		private List<EnemySkill> list = new List<EnemySkill>();

		public IList<EnemySkill> List
		{
			get
			{
				return this.list;
			}
		}

		public void Add(EnemySkill skill)
		{
			this.list.Add(skill);
		}

		/// <summary>
		/// Sets Active on every entry whose Number equals num, so duplicate numbers all change
		/// together; when nothing matches, the list is left untouched.
		/// </summary>
		public void EnabelSkill(int num, bool flag)
		{
			for (int i = 0; i < this.List.Count; i++)
			{
				if (this.List[i].Number == num)
				{
					this.List[i].Active = flag;
				}
			}
		}
	}
}
