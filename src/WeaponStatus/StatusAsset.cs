/*
 * Loads, caches and releases the textures, material and atlas that the weapon status screen draws.
 * Each Load method is a coroutine that creates a bundle object, steps its LoadBundle enumerator
 * one frame at a time, takes the assets it needs, then disposes the bundle object. The matching
 * getter returns the stored result, or null before loading. Weapon textures are cached per weapon
 * id in four dictionaries. Clear unloads everything held and resets every field, so assets must be
 * loaded again afterwards.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections;
using System.Collections.Generic;
using AssetLoad;


namespace WeaponStatus
{
	public partial class StatusAsset
	{
		Material background;
		Texture2D ridyImage;

		/// <summary>
		/// Keyed by weapon id; filled only by LoadWeapon and emptied by Clear, like the other three
		/// dictionaries.
		/// </summary>
		Dictionary<int, Texture2D> faceImages = new Dictionary<int, Texture2D> ();
		Dictionary<int, Texture2D> standLLImages = new Dictionary<int, Texture2D> ();
		Dictionary<int, Texture2D> damageLLImages = new Dictionary<int, Texture2D> ();
		Dictionary<int, Texture2D> cardImages = new Dictionary<int, Texture2D> ();

		Nordatro.AtlasData statusAtlas;

		public IEnumerator LoadBG()
		{
			BackgroundParts asset = new BackgroundParts (0);

			// Each MoveNext advances the bundle load and the yield spreads it over frames, so the
			// caller must drive this coroutine to its end before reading Background.
			IEnumerator load = asset.LoadBundle();
			while (load.MoveNext()) {
				yield return null;
			}

			string assetName = "detail_weapon";
			background = asset.LoadYCgACo(assetName);

			// Runs only after the material has been taken into the field.
			asset.Dispose();
		}

		public Material Background()
		{
			return background;
		}

		public IEnumerator LoadStatusAtlas()
		{
			WeaponDetail asset = new WeaponDetail ();
			IEnumerator load = asset.LoadBundle ();
			while (load.MoveNext ()) {
				yield return null;
			}

			// The result is the enumerator's last Current, read once MoveNext returns false.
			IEnumerator<Nordatro.AtlasData> loadAtlas = asset.LoadStatusAtlas ();
			while (loadAtlas.MoveNext ()) {
				yield return null;
			}
			statusAtlas = loadAtlas.Current;

			asset.Dispose ();
		}

		public Nordatro.AtlasData StatusAtlas()
		{
			return statusAtlas;
		}

		public IEnumerator LoadWeapon(int id)
		{
			WeaponParts asset = new WeaponParts (id);
			IEnumerator load = asset.LoadBundle ();
			while (load.MoveNext ()) {
				yield return null;
			}

			// The bundle is opened even when the id is already cached. Each ContainsKey check
			// skips only its own texture, so a repeated load of one id adds nothing and never hits
			// a duplicate-key Add.
			if (!faceImages.ContainsKey (id)) {
				IEnumerator<Texture2D> loadTex = asset.LoadTextureAsync ("stand_s");
				while (loadTex.MoveNext ()) {
					yield return null;
				}
				faceImages.Add (id, loadTex.Current);
			}

			if (!standLLImages.ContainsKey (id)) {
				IEnumerator<Texture2D> loadTex = asset.LoadTextureAsync ("stand_ll");
				while (loadTex.MoveNext ()) {
					yield return null;
				}
				standLLImages.Add (id, loadTex.Current);
			}

			if (!damageLLImages.ContainsKey (id)) {
				IEnumerator<Texture2D> loadTex = asset.LoadTextureAsync ("damage_ll");
				while (loadTex.MoveNext ()) {
					yield return null;
				}
				damageLLImages.Add (id, loadTex.Current);
			}

			if (!cardImages.ContainsKey (id)) {
				IEnumerator<Texture2D> loadTex = asset.LoadTextureAsync ("card");
				while (loadTex.MoveNext ()) {
					yield return null;
				}
				cardImages.Add (id, loadTex.Current);
			}

			asset.Dispose ();
		}

		public Texture2D WeaponFace(int id)
		{
			// Null when this id has not been loaded or after Clear.
			return (faceImages.ContainsKey(id)) ? faceImages [id] : null;
		}

		public Texture2D WeaponStandLL(int id)
		{
			return (standLLImages.ContainsKey(id)) ? standLLImages [id] : null;
		}

		public Texture2D WeaponDamageLL(int id)
		{
			return (damageLLImages.ContainsKey(id)) ? damageLLImages [id] : null;
		}

		public Texture2D WeaponCard(int id)
		{
			return (cardImages.ContainsKey(id)) ? cardImages [id] : null;
		}



		public IEnumerator LoadRidy(int faceId)
		{
			CharacterParts asset = new CharacterParts (3);
			IEnumerator load = asset.LoadBundle ();
			while (load.MoveNext ()) {
				yield return null;
			}

			// Taken directly once the bundle is ready, with no further frames.
			ridyImage = asset.LoadTextureFace(faceId);

			asset.Dispose ();
		}

		public void UnloadRidy()
		{
			// Releases the image and nulls the field, so Ridy returns null until the next
			// LoadRidy.
			Unloader.Texture (ridyImage);
			ridyImage = null;
		}

		public Texture2D Ridy()
		{
			return ridyImage;
		}

		public void Clear()
		{
			// Textures are unloaded before the dictionaries are cleared, while they can still be
			// reached.
			foreach (var asset in faceImages) {
				Unloader.Texture (asset.Value);
			}
			foreach (var asset in standLLImages) {
				Unloader.Texture (asset.Value);
			}
			foreach (var asset in damageLLImages) {
				Unloader.Texture (asset.Value);
			}
			foreach (var asset in cardImages) {
				Unloader.Texture (asset.Value);
			}

			Unloader.Material (background);
			Unloader.Texture (ridyImage);
			Unloader.AtlasData (statusAtlas);

			faceImages.Clear ();
			standLLImages.Clear ();
			damageLLImages.Clear ();
			cardImages.Clear ();

			background = null;
			ridyImage = null;
			statusAtlas = null;
			ClearMateria();
		}
	}
}
