/*
 * Shows one weapon card: a face image, rarity and remodel icons, and a dark filter when nothing is
 * left to trade. The weapons slots hold the master variants by evolve_count. UserWeapon, set
 * through Setup or Resetup, drives Init, which also starts a face-image coroutine that Update
 * steps once per frame. On click, SaleCheck picks the first evolution stage whose status flag is
 * false, and that variant goes to ShopManager as the trade target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Model;

namespace ShopEngine.UI
{
	public class GirlParts : MonoBehaviour
	{
		[SerializeField]
		private UIDragCamera dragCamera;
		[SerializeField]
		private RawImage faceImage;
		[SerializeField]
		private GameObject unknownImage;
		[SerializeField]
		private GameObject flameImage;
		[SerializeField]
		private GameObject memoryIcon;
		[SerializeField]
		private GameObject loadingIcon;
		[SerializeField]
		private GameObject blackFilter;
		[SerializeField]
		private Image remodelIcon;
		[SerializeField]
		private Image rarityIcon;
		[SerializeField]
		private Sprite[] remodelSprites;

		/// <summary>
		/// Indexed by evolve_count 0 to 2. SetWeapon drops variants outside that range, and a slot
		/// stays null when no variant exists for it.
		/// </summary>
		private Weapon[] weapons = new Weapon[3];
		private System.Collections.IEnumerator setFaceImage;

		public Weapon[] Weapons { get { return weapons; } }
		public UserWeapon UserWeapon { get; private set; }
		public Weapon Weapon
		{
			get
			{
				if (UserWeapon != null) return UserWeapon.weapon;
				foreach (var weapon in weapons)
				{
					if (weapon != null) return weapon;
				}
				return null;
			}
		}

		public void Setup(UserWeapon userWeapon, UIDraggableCamera draggable)
		{
			UserWeapon = userWeapon;
			dragCamera.draggableCamera = draggable;
			Init();
		}

		public void Resetup(UserWeapon userWeapon)
		{
			UserWeapon = userWeapon;
			Init();
		}

		public void SetWeapon(Weapon weapon)
		{
			if (0 <= weapon.evolve_count && weapon.evolve_count < weapons.Length)
			{
				weapons[weapon.evolve_count] = weapon;
			}
		}

		private void Init()
		{
			faceImage.enabled = false;
			if (UserWeapon == null)
			{
				unknownImage.SetActive(true);
				flameImage.SetActive(false);
				memoryIcon.SetActive(false);
				loadingIcon.SetActive(false);
				blackFilter.SetActive(false);
			}
			else
			{
				unknownImage.SetActive(false);
				flameImage.SetActive(true);
				memoryIcon.SetActive(UserWeapon.heart);
				rarityIcon.sprite = Nordatro.UI.IconAtlas.RarityIcon(UserWeapon.weapon.rarity_code);
				rarityIcon.SetNativeSize();
				loadingIcon.SetActive(true);
				blackFilter.SetActive(SaleCheck() < 0);
				setFaceImage = SetFaceImage();

				// The remodel icon shows from evolve_count 1 upward: count 1 uses
				// remodelSprites[0] and count 2 uses [1], while count 0 gives -1 and hides the
				// icon.
				var ring = UserWeapon.weapon.evolve_count - 1;
				if (0 <= ring && ring < remodelSprites.Length)
				{
					remodelIcon.enabled = true;
					remodelIcon.sprite = remodelSprites[ring];
					remodelIcon.SetNativeSize();
				}
				else remodelIcon.enabled = false;
			}
		}

		/// <summary>
		/// Returns the slot of the first untraded stage, checking statuses[1] for stage 0,
		/// statuses[3] once evolve_count is above 0, and statuses[5] once it is above 1. It returns
		/// -1 without a user weapon and -2 when every checked flag is true. Example: evolve_count 1
		/// with statuses[1] true and statuses[3] false returns 1.
		/// </summary>
		private int SaleCheck()
		{
			if (UserWeapon == null) return -1;
			var statCount = UserWeapon.statuses.Length;
			if (1 < statCount && !UserWeapon.statuses[1]) return 0;
			if (0 < UserWeapon.weapon.evolve_count 
				&& 3 < statCount && !UserWeapon.statuses[3]) return 1;
			if (1 < UserWeapon.weapon.evolve_count
				&& 5 < statCount && !UserWeapon.statuses[5]) return 2;
			return -2;
		}

		private void Update()
		{
			if (setFaceImage != null && !setFaceImage.MoveNext()) setFaceImage = null;
		}

		private void OnClick()
		{
			if (UserWeapon == null) return;
			var saleCheck = SaleCheck();
			if (0 <= saleCheck && saleCheck < weapons.Length)
			{
				ShopManager.Data.TradeWeapon = weapons[saleCheck];
			}
			else ShopManager.Data.TradeWeapon = null;

			// Negative results and empty slots both leave TradeWeapon null; in that case only the
			// KeyOpen sound plays and no Trade event is sent.
			if (ShopManager.Data.TradeWeapon == null)
			{
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
			}
			else
			{
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
				ShopManager.State.SendEvent(Task.SendKey.Trade);
			}
		}

		System.Collections.IEnumerator SetFaceImage()
		{
			if (UserWeapon == null) yield break;
			int weaponId = this.UserWeapon.weapon_id;
			// Polls the asset source every frame until a texture arrives, and the loading icon
			// stays up meanwhile; weaponId is read once at the start.
			while (true)
			{
				faceImage.texture = ShopManager.Asset.GetWeaponImage(weaponId);
				if (faceImage.texture != null) break;
				yield return null;
			}

			loadingIcon.SetActive(false);
			faceImage.enabled = true;
			faceImage.SetNativeSize();
		}
	}
}
