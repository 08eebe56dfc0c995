/*
 * Builds textures from TextAsset entries of a named file. Each entry goes through CreateTexture
 * and is then unloaded. The readable flag is inverted into the makeNoLongerReadable argument.
 */
using Asset;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	public class BinaryLoader : PartsLoader
	{
		
		private string fileName;

		
		private bool readable;

		public BinaryLoader(string name)
		{
			this.fileName = name;
			// Not readable by default, so textures are created with makeNoLongerReadable true.
			this.readable = false;
		}

		public BinaryLoader(string name, bool readable)
		{
			this.fileName = name;
			this.readable = readable;
		}

		public override string FileName
		{
			get
			{
				return this.fileName;
			}
		}

		public override Texture2D LoadTexture(string name)
		{
			return this.LoadReadableTexture(name, !this.readable);
		}

		public Texture2D LoadReadableTexture(string name, bool makeNoLongerReadable)
		{
			Texture2D result = null;
			TextAsset textAsset = base.LoadText(name);
			if (textAsset != null)
			{
				result = textAsset.CreateTexture(name, makeNoLongerReadable);
				Resources.UnloadAsset(textAsset);
			}
			return result;
		}

		public override IEnumerator<Texture2D> LoadTextureAsync(string name)
		{
			return this.LoadReadableTextureAsync(name, !this.readable);
		}

		public IEnumerator<Texture2D> LoadReadableTextureAsync(string name, bool makeNoLongerReadable)
		{
			Texture2D texture = null;
			IEnumerator<TextAsset> load = base.LoadTextAsync(name);
			while (load.MoveNext())
			{
				// Yields a null texture on each loading step, so callers must use only the last
				// Current.
				yield return texture;
			}
			if (load.Current != null)
			{
				texture = load.Current.CreateTexture(name, makeNoLongerReadable);
				// The TextAsset is unloaded once the texture is built from it. A missing asset
				// makes the final yielded value null.
				Resources.UnloadAsset(load.Current);
			}
			yield return texture;
			yield break;
		}
	}
}
