/*
 * Serializable containers for test result data. A single asset holds rank, ruby, per-job
 * experience and item lists. The result setup loads it by resource name and copies it into its own
 * result types.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

namespace MissionTest
{
	[Serializable]
	public class MissionResultTestData : ScriptableObject
	{
		public ResultRank rank = new ResultRank();
		public ResultRuby ruby = new ResultRuby();
		public List<Resultjob> jobs = new List<Resultjob>();
		public List<ResultItem> items = new List<ResultItem>();
	}
	
	[Serializable]
	public class Resultjob
	{
		public int level;
		public int maxLevel;
		public int current;
		public int addition;
		/// <summary>
		/// Copied into the player's NextExp array by the result setup.
		/// </summary>
		public List<int> nextExp = new List<int>();
	}

	[Serializable]
	public class ResultRank
	{
		public int level;
		public int current;
		public int addition;
		/// <summary>
		/// Copied into the rank's NextExp array by the result setup.
		/// </summary>
		public List<int> nextExp = new List<int>();
	}
	
	[Serializable]
	public class ResultRuby
	{
		public int current;
		public int addition;
	}
	
	[Serializable]
	public class ResultItem
	{
		public int itemID;
		public int count;
	}
}
