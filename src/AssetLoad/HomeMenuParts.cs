/*
 * Loads the HomeMenuAtlas atlas data from the "home-menu" file, returning the base loader's
 * iterator for the caller to step.
 */
using Asset;
using Nordatro;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	public class HomeMenuParts : PartsLoader
	{
		public override string FileName
		{
			get
			{
				return "home-menu";
			}
		}

		public IEnumerator<AtlasData> LoadAtlasDataAsync()
		{
			return base.LoadAtlasDataAsync("HomeMenuAtlas");
		}
	}
}
