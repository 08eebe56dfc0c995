/*
 * Asset loader for the file named "event-venue", with no extra loading logic.
 */
using Asset;
using UnityEngine;

namespace AssetLoad
{
	public class EventVenueParts : PartsLoader
	{
		public override string FileName
		{
			get
			{
				return "event-venue";
			}
		}
	}
}
