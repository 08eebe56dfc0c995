/*
 * Maps an event id to its asset file; for example, id 12 loads "event-12".
 */
using Asset;
using UnityEngine;

namespace AssetLoad
{
	public class EventParts : PartsLoader
	{
		
		private string assetId;

		public EventParts(int id)
		{
			this.assetId = id.ToString();
		}

		public override string FileName
		{
			get
			{
				return "event-" + this.assetId;
			}
		}
	}
}
