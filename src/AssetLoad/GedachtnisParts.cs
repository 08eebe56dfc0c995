/*
 * Loads the "gedachtnis" file and formats sub-asset names with two-digit padding.
 */
using Asset;
using UnityEngine;

namespace AssetLoad
{
	public class GedachtnisParts : PartsLoader
	{
		public override string FileName
		{
			get
			{
				return "gedachtnis";
			}
		}

		
		public static string TypeName(int number)
		{
			// For example, 3 gives "ged_03", and 123 gives "ged_123".
			return string.Format("ged_{0:D2}", number);
		}
	}
}
