/*
 * One weapon tile for the list. It shows an owned weapon with its frame, rarity, memory and
 * remodel icons and a face image, or the unknown image when no owned weapon is set. Setup and Init
 * mirror the job tile, and Update steps SetFaceImage until GetWeaponImage returns the texture
 * cached by weapon_id. SetWeapon records master weapons by evolve_count, so Weapon can still
 * answer for tiles the player does not own.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Model;

namespace CollectionEngine.UI
{
	public class ListParts : MonoBehaviour
	{
		[SerializeField] UIDragCamera dragCamera;
		[SerializeField] RawImage faceImage;
		[SerializeField] GameObject unknownImage;
		[SerializeField] GameObject flameImage;
		[SerializeField] GameObject memoryIcon;
		[SerializeField] GameObject loadingIcon;
		[SerializeField] Image remodelIcon;
		[SerializeField] Image rarityIcon;
		[SerializeField] Sprite[] remodelSprites;

		public Weapon NormalWeapon { get; private set; }
		public Weapon EvolveWeapon { get; private set; }
		//--- User ---
		public UserWeapon UserWeapon { get; private set; }
		//--- Access ---
		public Weapon Weapon
		{
			get
			{
				// Priority goes to the owned weapon, then the unevolved master weapon, then the
				// evolved one.
				if (UserWeapon != null) return UserWeapon.weapon;
				else if (NormalWeapon != null) return NormalWeapon;
				else if (EvolveWeapon != null) return EvolveWeapon;
				return null;
			}
		}

		//――フレーム分割コルーチン
		IEnumerator setFaceImage;

		//--- Public ---
		public void Setup(UserWeapon userWeapon, UIDraggableCamera draggable)
		{
			UserWeapon = userWeapon;
			dragCamera.draggableCamera = draggable;
			Init();
		}

		public void SetWeapon(Weapon weapon)
		{
			// Any evolve_count above zero goes to the evolved slot, and a later call for the same
			// slot replaces it.
			if (0 < weapon.evolve_count) EvolveWeapon = weapon;
			else NormalWeapon = weapon;
		}

		//--- Private ---
		void Init()
		{
			faceImage.enabled = false;
			if (UserWeapon == null)
			{
				// UnKnownパーツ
				unknownImage.SetActive(true);
				flameImage.SetActive(false);
				memoryIcon.SetActive(false);
				loadingIcon.SetActive(false);
			}
			else
			{
				// Normalパーツ
				unknownImage.SetActive(false);
				flameImage.SetActive(true);
				memoryIcon.SetActive(UserWeapon.heart);
				rarityIcon.sprite = Nordatro.UI.IconAtlas.RarityIcon(UserWeapon.weapon.rarity_code);
				rarityIcon.SetNativeSize();
				loadingIcon.SetActive(true);

				setFaceImage = SetFaceImage();

				// evolve_count 1 uses the first remodel sprite. A count of 0 gives -1, which hides
				// the icon, as does a count past the array, e.g. 4 with three sprites.
				int index = UserWeapon.weapon.evolve_count - 1;
				if (0 <= index && index < remodelSprites.Length)
				{
					remodelIcon.enabled = true;
					remodelIcon.sprite = remodelSprites[index];
					remodelIcon.SetNativeSize();
				}
				else
				{
					remodelIcon.enabled = false;
				}
			}
		}

		void Update()
		{
			if (setFaceImage != null)
			{
				if (!setFaceImage.MoveNext()) setFaceImage = null;
			}
		}

		void OnClick()
		{
			if (UserWeapon != null)
			{
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
				WeaponStatus.StatusManager.Show(UserWeapon);
			}
		}

		IEnumerator SetFaceImage()
		{
			if (UserWeapon == null) yield break;
			var weaponId = UserWeapon.weapon_id;
			while (true)
			{
				faceImage.texture = CollectionScene.Manager.GetWeaponImage(weaponId);
				if (faceImage.texture != null) break;
				yield return null;
			}
			loadingIcon.SetActive(false);
			faceImage.enabled = true;
			faceImage.SetNativeSize();
		}
	}
}
