/*
 * Holds the job list filter settings: element and type ids (0 disables each), sort key, ownership
 * mode (default Off) and a reverse flag. Copy duplicates every field.
 */
using Model;
using UnityEngine;

namespace CollectionEngine
{
	public class JobFilter
	{
		public enum Select { None = 0, On, Off }
		public enum Sort { Number = 0, Class, Name }
		public int element;
		public int type;
		public Sort sort;
		public Select possess = Select.Off;
		public bool reverse;
		public JobFilter Copy()
		{
			var copy = new JobFilter();
			copy.element = element;
			copy.type = type;
			copy.sort = sort;
			copy.possess = possess;
			copy.reverse = reverse;
			return copy;
		}
	}
}
