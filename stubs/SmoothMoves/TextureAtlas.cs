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
	}
}
