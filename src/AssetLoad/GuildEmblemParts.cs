/*
 * Loads the GuildEmblemAtlas sprites from the "guild-emblem" file without blocking, returning the
 * iterator for the caller to step.
 */
using Asset;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	public class GuildEmblemParts : PartsLoader
	{
		public override string FileName
		{
			get
			{
				return "guild-emblem";
			}
		}

		public IEnumerator<Sprite[]> LoadSpriteAtlas()
		{
			return this.LoadSubAssetAsync<Sprite>("GuildEmblemAtlas");
		}
	}
}
