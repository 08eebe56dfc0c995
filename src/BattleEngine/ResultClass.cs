/*
 * Plain result records. ResultBrave holds a before/after pair and a show flag, all fixed at
 * construction. ResultMateria holds a materia's id, level, level cap, experience and
 * next-experience table, all freely settable.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
	public class ResultBrave
	{
		public bool IsShow
		{
			get;
			private set;
		}

		public int Before
		{
			get;
			private set;
		}

		public int After
		{
			get;
			private set;
		}

		public ResultBrave(bool isShow, int before, int after)
		{
			this.IsShow = isShow;
			this.Before = before;
			this.After = after;
		}
	}

	public class ResultMateria
	{
		public int MateriaId
		{
			get;
			set;
		}

		public int Level
		{
			get;
			set;
		}

		public int MaxLevel
		{
			get;
			set;
		}

		public int Exp
		{
			get;
			set;
		}

		public int[] NextExp
		{
			get;
			set;
		}
	}
}
