/*
 * Points the base parts loader at the "home" file and loads its "HomeAtlas" atlas data.
 */
using Nordatro;
using UnityEngine;

namespace AssetLoad
{
	public class HomeParts : PartsLoader
	{
		public HomeParts(){}

		public override string FileName 
		{
			get
			{
				return "home";
			}
		}

		public AtlasData LoadHomeAtlas()
		{
			return LoadAtlasData( "HomeAtlas" );
		}
	}
}
