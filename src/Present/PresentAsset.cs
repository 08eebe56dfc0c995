/*
 * Holds the four textures the present scene draws: the flare effect, the background and two
 * character images. Each Load method is a coroutine that the caller steps frame by frame. It
 * returns at once if its texture is already set; otherwise it loads the asset bundle, then the
 * texture, and stores it. Clear unloads and nulls every texture, so the next loads fetch again.
 */
using System.Collections;
using UnityEngine;

namespace Present
{
	public class PresentAsset
	{
		public Texture2D Background { get; private set; }
		public Texture2D EffectFlare { get; private set; }
		public Texture2D CharacterRidy { get; private set; }
		public Texture2D CharacterPresenter { get; private set; }

		public IEnumerator LoadEffectFlare()
		{
			if (EffectFlare != null)
			{
				yield break;
			}

			// The loader is disposed when the using block ends, after the texture has been taken
			// from it.
			using (var asset = new AssetLoad.SpellParts())
			{
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) { yield return null; }

				var load = asset.LoadTextureAsync("effect_flare");
				while (load.MoveNext()) { yield return null; }

				EffectFlare = load.Current;
			}
		}

		public IEnumerator LoadBackground(int id)
		{
			// The check ignores the id: once set, the texture stays until Clear, even if a later
			// call passes another id.
			if (Background != null)
			{
				yield break;
			}

			using (var asset = new AssetLoad.PresentBGParts(id))
			{
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) { yield return null; }

				var load = asset.LoadBGTextureAsync();
				while (load.MoveNext()) { yield return null; }

				Background = load.Current;
			}
		}

		public IEnumerator LoadCharacterRidy(int id)
		{
			if (CharacterRidy != null)
			{
				yield break;
			}

			using (var asset = new AssetLoad.PresentCharaParts(id))
			{
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) { yield return null; }

				var load = asset.LoadCharaTextureAsync();
				while (load.MoveNext()) { yield return null; }

				CharacterRidy = load.Current;
			}
		}

		public IEnumerator LoadCharacterCharacterPresenter(int id)
		{
			if (CharacterPresenter != null)
			{
				yield break;
			}

			// Same loader type as the Ridy image, with its own id and its own property.
			using (var asset = new AssetLoad.PresentCharaParts(id))
			{
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) { yield return null; }

				var load = asset.LoadCharaTextureAsync();
				while (load.MoveNext()) { yield return null; }

				CharacterPresenter = load.Current;
			}
		}

		public void Clear()
		{
			AssetLoad.Unloader.Texture(Background);
			Background = null;

			AssetLoad.Unloader.Texture(EffectFlare);
			EffectFlare = null;

			AssetLoad.Unloader.Texture(CharacterRidy);
			CharacterRidy = null;

			AssetLoad.Unloader.Texture(CharacterPresenter);
			CharacterPresenter = null;
		}
	}
}
