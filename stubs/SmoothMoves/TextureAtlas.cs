// Replacement for the SmoothMoves plug-in: TextureAtlas, the asset that names the textures packed in one material.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public class TextureAtlas : ScriptableObject
	{
		public Material material;
		public Texture2D texture;
		public List<string> textureNames = new List<string>();
		// Each texture's rectangle in the atlas texture, in uv (0 to 1), in the order of textureNames.
		public List<Rect> uvs = new List<Rect>();
	}
}
