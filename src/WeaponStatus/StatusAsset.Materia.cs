using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssetLoad;
using SmoothMoves;
using UnityEngine;

namespace WeaponStatus
{
	/// <summary>
	/// The gem icons and labels (loaded as on the materia screen), the attack motion with its
	/// character and weapon atlases, and the background of the new weapon presentation.
	/// </summary>
	public partial class StatusAsset
	{
		Materia.MateriaAsset materia = new Materia.MateriaAsset();

		GameObject motionObject;
		TextureAtlas partnerAtlas;
		TextureAtlas weaponAtlas;

		Material newGirlBG;

		public IEnumerator LoadMateriaAsset() { return materia.LoadMateriaAsset(); }
		public Sprite GetEffectLabel(string param) { return materia.GetEffectLabel(param); }

		/// <summary>
		/// Runs the gem icon loads queued by LoadMateriaIconEnqueue; called every frame.
		/// </summary>
		public void UpdateLoadMateriaIcon() { materia.UpdateLoadMateriaIcon(); }
		public void LoadMateriaIconEnqueue(int id) { materia.LoadMateriaIconEnqueue(id); }
		public Sprite GetMateriaIcon(int id) { return materia.GetMateriaIcon(id); }
		public void LoadGirlIconEnqueue(int id) { materia.LoadGirlIconEnqueue(id); }
		public Texture2D GetGirlIcon(int id) { return materia.GetGirlIcon(id); }

		/// <summary>
		/// Loads the attack motion, the weapon's atlas and the atlas of the character that wields it:
		/// the job beside the weapon in its deck, else the first job of the first deck.
		/// </summary>
		public IEnumerator LoadMotion(int attackMotionId, int weaponId)
		{
			var motion = new BoneMotion(attackMotionId);
			var load = motion.LoadBundle();
			while (load.MoveNext()) yield return null;
			var loadMotion = motion.LoadMotionAsync();
			while (loadMotion.MoveNext()) yield return null;
			motionObject = loadMotion.Current;

			using (var asset = new WeaponParts(weaponId))
			{
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) yield return null;
				var atlas = asset.LoadAtlasAsync();
				while (atlas.MoveNext()) yield return null;
				weaponAtlas = atlas.Current;
			}

			int partnerId = WielderTextureId(weaponId);
			if (0 < partnerId)
			{
				using (var asset = new PartnerParts(partnerId))
				{
					var bundle = asset.LoadBundle();
					while (bundle.MoveNext()) yield return null;
					var atlas = asset.LoadAtlasAsync();
					while (atlas.MoveNext()) yield return null;
					partnerAtlas = atlas.Current;
				}
			}
		}

		/// <summary>
		/// Texture id of the job that stands at the weapon's position in its deck, or of the first
		/// deck's first job when the weapon is in no deck; 0 when there is none.
		/// </summary>
		static int WielderTextureId(int weaponId)
		{
			var userWeapon = Nordatro.DeckData.UserWeapon(weaponId);
			Model.UserJob job = null;
			if (userWeapon != null && 0 < userWeapon.user_deck_sequence)
			{
				var deck = Nordatro.DeckData.UserDeck(userWeapon.user_deck_sequence);
				if (deck != null && deck.user_jobs != null)
				{
					job = deck.user_jobs.FirstOrDefault(uj => uj != null && uj.position == userWeapon.position);
				}
			}
			if (job == null)
			{
				var first = Nordatro.DeckData.UserDeck(1);
				if (first != null && first.user_jobs != null)
				{
					job = first.user_jobs.FirstOrDefault(uj => uj != null);
				}
			}
			if (job == null) return 0;
			var master = job.job ?? Nordatro.MasterData.GetJob(job.job_id);
			return master != null ? master.texture_id : 0;
		}

		public GameObject MotionObject() { return motionObject; }
		public TextureAtlas PartnerAtlas() { return partnerAtlas; }
		public TextureAtlas WeaponAtlas() { return weaponAtlas; }

		/// <summary>
		/// Releases what LoadMotion loaded, one step a frame.
		/// </summary>
		public IEnumerator UnloadMotion()
		{
			Unloader.TextureAtlas(partnerAtlas);
			partnerAtlas = null;
			yield return null;
			Unloader.TextureAtlas(weaponAtlas);
			weaponAtlas = null;
			yield return null;
			motionObject = null;
		}

		/// <summary>
		/// The background of the new weapon presentation, as behind a gacha result.
		/// </summary>
		public IEnumerator LoadNewGirlBG()
		{
			if (newGirlBG == null)
			{
				using (var asset = new HomebaseParts(0))
				{
					var load = asset.LoadBundle();
					while (load.MoveNext()) yield return null;
					newGirlBG = asset.LoadYCgACo("ordinary");
				}
			}
		}

		public Material GetNewGirlBG() { return newGirlBG; }

		/// <summary>
		/// Releases the gem assets, the motion and the presentation background.
		/// </summary>
		void ClearMateria()
		{
			materia.Clear();
			Unloader.TextureAtlas(partnerAtlas);
			Unloader.TextureAtlas(weaponAtlas);
			partnerAtlas = null;
			weaponAtlas = null;
			motionObject = null;
			Unloader.Material(newGirlBG);
			newGirlBG = null;
		}
	}
}
