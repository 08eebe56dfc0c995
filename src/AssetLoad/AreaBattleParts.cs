/*
 * Loads the AreaBattle texture without blocking, yielding null each step, then yields the Sprite
 * sub-assets of the area-battle file.
 */
using Asset;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	public class AreaBattleParts : PartsLoader
	{
		public override string FileName
		{
			get
			{
				return "area-battle";
			}
		}

		public IEnumerator<Sprite[]> LoadSprites()
		{
			IEnumerator<Texture2D> load = base.LoadTextureAsync("AreaBattle");
			while (load.MoveNext())
			{
				yield return null;
			}
			// Sprites are read only after the texture load has run to completion.
			yield return this.LoadSubAsset<Sprite>("AreaBattle");
		}
	}
}
