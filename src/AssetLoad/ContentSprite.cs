/*
 * Loads a single sprite for a content entry given by a type string and an id, choosing the loader
 * by type. Weapon and job sprites come from retained maken textures, materia icons come from a
 * per-id bundle, and everything else comes from the shared item icon bundle. Load is an iterator
 * that steps the chosen inner loader; MoveNext and MoveNextAsync drive it lazily by creating it on
 * their first call. Unload releases what the load produced and resets state, so the next MoveNext
 * starts a fresh load.
 */
using Asset;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	
	public class ContentSprite
	{
		public const string ItemType = "Item";

		public const string WeaponType = "Weapon";

		public const string JobType = "Job";

		public const string MateriaType = "Material";

		
		/// <summary>
		/// Defaults to StandS. Set WeaponParts before loading, since LoadWeapon reads it when
		/// building the key.
		/// </summary>
		private WeaponLoader.Type weaponParts = WeaponLoader.Type.StandS;

		
		private JobLoader.Type partnerParts;

		
		/// <summary>
		/// Holds the retained texture from a weapon or job load so that Unload can release it.
		/// </summary>
		private IMakenTexture makenTex;

		
		private IEnumerator loadNext;

		
		public ContentSprite(string type, int id)
		{
			this.type = type;
			this.id = id;
		}

		
		public int id { get; private set; }

		
		public string type { get; private set; }

		
		public bool IsItem
		{
			get
			{
				return ContentSprite.ItemType == this.type;
			}
		}

		
		public bool IsWeapon
		{
			get
			{
				return ContentSprite.WeaponType == this.type;
			}
		}

		
		public bool IsJob
		{
			get
			{
				return ContentSprite.JobType == this.type;
			}
		}

		
		public bool IsMateria
		{
			get
			{
				return ContentSprite.MateriaType == this.type;
			}
		}

		
		public WeaponLoader.Type WeaponParts
		{
			get
			{
				return this.weaponParts;
			}
			set
			{
				this.weaponParts = value;
			}
		}

		
		public JobLoader.Type PartnerParts
		{
			get
			{
				return this.partnerParts;
			}
			set
			{
				this.partnerParts = value;
			}
		}

		
		public Sprite Sprite { get; private set; }

		
		public Texture2D Texture
		{
			get
			{
				// Null when no sprite is loaded.
				return (!(this.Sprite != null)) ? null : this.Sprite.texture;
			}
		}

		
		public IEnumerator Load(bool async = false)
		{
			Debug.LogFormat("LoadContent [{0}, {1}]", new object[]
			{
				this.type,
				this.id
			});
			IEnumerator load = null;
			switch (this.type)
			{
			case ContentSprite.WeaponType:
				load = this.LoadWeapon(async);
				break;
			case ContentSprite.JobType:
				load = this.LoadJob(async);
				break;
			case ContentSprite.MateriaType:
				load = this.LoadMateria(async);
				break;
			// Any type that matches none of the three constants, "Item" included, loads from the
			// item icons.
			default:
				load = this.LoadItem(async);
				break;
			}
			// Steps the inner loader to completion, yielding null once per inner step.
			while (load != null && load.MoveNext())
			{
				yield return null;
			}
			yield break;
		}

		
		public bool MoveNext()
		{
			if (this.loadNext == null)
			{
				this.loadNext = this.Load(false);
			}
			// The first call fixes the mode. Once loadNext exists, MoveNextAsync keeps using the
			// synchronous iterator made here (and the reverse) until Unload clears it.
			return this.loadNext.MoveNext();
		}

		
		public bool MoveNextAsync()
		{
			if (this.loadNext == null)
			{
				this.loadNext = this.Load(true);
			}
			return this.loadNext.MoveNext();
		}

		
		private IEnumerator LoadItem(bool async)
		{
			// The item bundle is loaded only while ItemIcon reports it unloaded; otherwise the
			// icon is read at once.
			if (!ItemIcon.loaded)
			{
				ItemIcon item = new ItemIcon();
				IEnumerator bundle = item.LoadBundle();
				while (bundle.MoveNext())
				{
					yield return null;
				}
			}
			this.Sprite = ItemIcon.GetIcon(this.id);
			yield break;
		}

		
		private IEnumerator LoadWeapon(bool async)
		{
			this.makenTex = WeaponLoader.LoadRetainMakenTexture(new WeaponLoader.Key(this.weaponParts, this.id), async);
			while (!this.makenTex.complete)
			{
				yield return null;
			}
			this.Sprite = this.makenTex.sprite;
			yield break;
		}

		
		private IEnumerator LoadJob(bool async)
		{
			this.makenTex = JobLoader.LoadRetainMakenTexture(new JobLoader.Key(this.partnerParts, this.id), async);
			while (!this.makenTex.complete)
			{
				yield return null;
			}
			this.Sprite = this.makenTex.sprite;
			yield break;
		}

		
		private IEnumerator LoadMateria(bool async)
		{
			// The using block disposes the materia asset after the sprite is taken, or when the
			// iterator is disposed early.
			using (MateriaIconParts asset = new MateriaIconParts(this.id))
			{
				IEnumerator bundle = asset.LoadBundle();
				while (bundle.MoveNext())
				{
					yield return null;
				}
				if (async)
				{
					IEnumerator<Sprite> load = asset.FindSubAssetAsync<Sprite>("icon");
					while (load.MoveNext())
					{
						yield return null;
					}
					this.Sprite = load.Current;
				}
				else
				{
					this.Sprite = asset.FindSubAsset<Sprite>("icon");
				}
			}
			yield break;
		}

		
		public void Unload()
		{
			if (this.makenTex != null)
			{
				this.makenTex.Release();
				this.makenTex = null;
			}
			else
			{
				// Reached only when no maken texture is held, so weapon and job sprites are
				// unloaded here. Item sprites are left alone.
				switch (this.type)
				{
				case ContentSprite.WeaponType:
					Unloader.Sprite(this.Sprite);
					break;
				case ContentSprite.JobType:
					Unloader.Sprite(this.Sprite);
					break;
				case ContentSprite.MateriaType:
					Unloader.Sprites(new Sprite[]
					{
						this.Sprite
					});
					break;
				}
			}
			this.Sprite = null;
			// Clearing this lets the next MoveNext call start a new load.
			this.loadNext = null;
		}
	}
}
