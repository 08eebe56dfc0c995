/*
 * Queues and reads back textures for deck editing through two loaders. The souls loader is keyed
 * by a job's texture id, and the girls loader is keyed by weapon id and broken state. The Load
 * methods queue faces, stands and icons for a deck, a list pattern or a detail pattern, and they
 * skip null slots. The Get methods read back the same keys, and Clear releases everything both
 * loaders hold.
 */
using UnityEngine;
using Nordatro;
using Nordatro.Sort;
using Model;

namespace Note
{
	public class NoteAsset
	{
		GirlsTexture girls = new GirlsTexture();
		SoulsTexture souls = new SoulsTexture();

		/// <summary>
		/// 編成データの素材読み込み
		/// </summary>
		public void LoadDeckQueue(UserDeck userDeck)
		{
			foreach (var job in userDeck.user_jobs)
			{
				if (job != null)
					souls.LoadFace(job.TryGetJob().texture_id, true, false);
			}

			foreach (var weapon in userDeck.user_weapons)
			{
				if (weapon != null)
					girls.LoadIconInfo(weapon.weapon_id, weapon.IsBreak(), true, false);
			}
		}

		/// <summary>
		/// 編成パターンデータの素材読み込み
		/// </summary>
		public void LoadListPatternQueue(UserDeckPattern deckPattern)
		{
			foreach (var job in deckPattern.user_jobs)
			{
				if (job != null)
					souls.LoadFace(job.TryGetJob().texture_id, true, false);
			}

			foreach (var weapon in deckPattern.user_weapons)
			{
				if (weapon != null)
					girls.LoadIconInfo(weapon.weapon_id, weapon.IsBreak(), true, false);
			}
		}

		/// <summary>
		/// 精霊アイコンの取得
		/// </summary>
		public Texture2D GetJobCircle(UserJob userJob)
		{
			// Reads the face queued by LoadDeckQueue or LoadListPatternQueue under the same
			// texture id; unlike the loading side, a null userJob is not skipped here.
			return souls.GetFace(userJob.TryGetJob().texture_id).TryGetTexture();
		}

		/// <summary>
		/// 武器小アイコンの取得
		/// </summary>
		public Texture2D GetWeaponSmall(UserWeapon userWeapon)
		{
			// Passes the same weapon id and IsBreak pair that LoadIconInfo received, so it reads
			// the icon queued for that weapon.
			return girls.GetIconInfo(userWeapon.weapon_id, userWeapon.IsBreak())
				.TryGetTexture();
		}

		/// <summary>
		/// 編成パターン詳細データの素材読み込み
		/// </summary>
		public void LoadDetailPatternQueue(UserDeckPattern deckPattern)
		{
			// Null slots are passed on to LoadJobStand and LoadGirlsFace, which skip them.
			foreach (var job in deckPattern.user_jobs)
			{
				LoadJobStand(job);
			}

			foreach (var weapon in deckPattern.user_weapons)
			{
				LoadGirlsFace(weapon);
			}
		}

		/// <summary>
		/// 精霊素材の読み込み
		/// </summary>
		public void LoadJobStand(UserJob userJob)
		{
			if (userJob != null)
				souls.LoadStandM(userJob.TryGetJob().texture_id, true, false);
		}

		/// <summary>
		/// 精霊中イラストの取得
		/// </summary>
		public Texture2D GetJobStand(UserJob userJob)
		{
			return souls.GetStandM(userJob.TryGetJob().texture_id).TryGetTexture();
		}

		/// <summary>
		/// 武器素材の読み込み
		/// </summary>
		public void LoadGirlsFace(UserWeapon userWeapon)
		{
			if (userWeapon != null)
				girls.LoadFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak(), true, false);
		}

		/// <summary>
		/// 武器中イラストの取得
		/// </summary>
		public Texture2D GetWeaponM1(UserWeapon userWeapon)
		{
			return girls.GetFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak())
				.TryGetTexture();
		}

		/// <summary>
		/// 素材の全読み込み解除
		/// </summary>
		public void Clear()
		{
			girls.AllRelease();
			souls.AllRelease();
		}
	}
}
