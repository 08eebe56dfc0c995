// Cuts a part out of a tile texture (the job cells' partner parts, JobMaker).
using UnityEngine;

namespace FormationEngine
{
	public static class TextureCut
	{
		/// <summary>A new texture of the rectangle's size holding the tile's pixels in it; null when there is no tile.</summary>
		public static Texture2D TextureCutter(Texture2D tile, AssetLoad.PartnerParts.Coordinate coord)
		{
			if (tile == null) return null;
			var texture = new Texture2D(coord.width, coord.height);
			texture.SetPixels(tile.GetPixels(coord.x, coord.y, coord.width, coord.height));
			texture.Apply();
			texture.name = tile.name;
			return texture;
		}
	}
}
