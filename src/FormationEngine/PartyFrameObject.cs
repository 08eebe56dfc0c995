/*
 * Draws one slot of a party deck: a weapon with its job, gauges, status icons and portraits, or
 * else an empty slot. SetupVoid is the entry point. It stores the deck and key in fields that the
 * other methods read, so it must run before them. A filled slot gets its labels and sprites here,
 * while both portraits load through PartyMaker.SetupTexture. An empty slot goes through
 * BlankSetup, which hides the detail objects and uses the deck's weapon count to decide whether
 * the slot still offers a pick.
 */
using Nordatro;
using Menu;
using UnityEngine;

namespace FormationEngine
{
	public class PartyFrameObject : MonoBehaviour
	{
		// parameters
		[SerializeField] private UI2DSprite bg;
		[SerializeField] private UITexture jobFace;
		[SerializeField] private UI2DSprite jobClass;
		[SerializeField] private UILabel jobLevel;
		[SerializeField] private UISprite weaponRarity;
		[SerializeField] private UILabel weaponName;
		[SerializeField] private UILabel weaponLevel;
		[SerializeField] private UITexture weaponFace;
		[SerializeField] private UI2DSprite hpGauge;
		[SerializeField] private UI2DSprite mpGauge;
		[SerializeField] private UISprite attackIcon;
		[SerializeField] private UISprite defenseIcon;
		[SerializeField] private UISprite plasterStatus;
		[SerializeField] private UISprite supplyStatus;
		[SerializeField] private UISprite hpStatus;
		[SerializeField] private UISprite lpStatus;
		[SerializeField] private UISprite labelStatus;
		[SerializeField] private JobSelect jobSelect;
		[SerializeField] private WeaponSelect weaponSelect;
		[SerializeField] private UISprite memory;
		[SerializeField] private GameObject hpParent;
		[SerializeField] private GameObject mpParent;
		[SerializeField] private GameObject miniBg;
		[SerializeField] private GameObject attackParent;
		[SerializeField] private GameObject defenseParent;
		[SerializeField] private GameObject face;
		[SerializeField] private GameObject weaponTitleParent;
		[SerializeField] private GameObject jobLvLabel;
		[SerializeField] private GameObject jobEmpty;
		[SerializeField] private GameObject weaponEmpty;
		[SerializeField] private GameObject damagedEffectObject;
		[SerializeField, Space (5.0f)] private Sprite partyFrame;
		[SerializeField] private Sprite partyFrameEmpty;
		[SerializeField] private Sprite jobClass1;
		[SerializeField] private Sprite jobClass2;
		[SerializeField] private Sprite jobClass3;
		[SerializeField] private Sprite jobClass4;
		[SerializeField] private Sprite jobClass5;

		// stains
		private ClientWeapon weapon;
		private ClientJob job;
		private ClientDeck deck;
		private PositionKey key;
		/// <summary>
		/// Base local y of the memory icon; the burning variant sits 11 above it.
		/// </summary>
		private float heartDefaultY = 10.0f;

		void BlankSetup ()
		{
			bg.sprite2D = partyFrameEmpty;
			jobEmpty.SetActive (true);
			weaponEmpty.SetActive (true);
			hpParent.SetActive (false);
			mpParent.SetActive (false);
			miniBg.SetActive (false);
			attackParent.SetActive (false);
			defenseParent.SetActive (false);
			face.SetActive (false);
			weaponTitleParent.SetActive (false);
			jobLvLabel.SetActive (false);
			weaponRarity.gameObject.SetActive (false);
			weaponName.gameObject.SetActive (false);
			weaponLevel.gameObject.SetActive (false);
			jobLevel.gameObject.SetActive (false);
			jobClass.gameObject.SetActive (false);
			jobFace.gameObject.SetActive (false);
			weaponFace.gameObject.SetActive (false);
			plasterStatus.gameObject.SetActive (false);
			supplyStatus.gameObject.SetActive (false);
			hpStatus.gameObject.SetActive (false);
			lpStatus.gameObject.SetActive (false);
			labelStatus.gameObject.SetActive (false);
			// Which blank slots stay open for picking depends on the deck's weapon count. With no
			// weapons, only position 1 keeps its empty markers and collider. With one weapon, only
			// position 2 does. Any other count leaves each blank slot open.
			switch (deck.WeaponCount) {
				case 0 :
					if (key.position == 2 || key.position == 3) {
						EmptyDisable ();
					}
					break;
				case 1 :

					if (key.position == 1 || key.position == 3) {
						EmptyDisable ();
					}
					break;
			}
		}

		/// <summary>
		/// Turns a blank slot into a plain framed slot that cannot be tapped, because its weapon
		/// select collider is switched off.
		/// </summary>
		void EmptyDisable ()
		{
			jobEmpty.SetActive (false);
			weaponEmpty.SetActive (false);
			bg.sprite2D = partyFrame;
			weaponSelect.GetComponent<BoxCollider> ().enabled = false;
		}

		public void SetupVoid (ClientDeck deck, PositionKey key)
		{
			this.deck = deck;
			this.key = key;

			gameObject.SetActive (true);
			// Weapons and jobs are read with the same key, so a deck that holds a weapon at a slot
			// has to hold a job there too.
			if (deck.weapons.ContainsKey (key)) {
				weapon = deck.weapons [key];
				job = deck.jobs [key];
				WeaponSelectSetup (weapon, key);
				JobSelectSetup (job, key);

				jobEmpty.SetActive (false);
				weaponEmpty.SetActive (false);
				SetupWeapon ();
				SetupStatus ();
				SetupJob ();
				// Textures load asynchronously, so the portraits appear after the rest of the
				// frame.
				SingletonMonoBehaviour<PartyMaker>.Instance.SetupTexture (weapon, job, weaponFace, jobFace);
			} else {
				WeaponSelectSetup (weapon, key);
				JobSelectSetup (job, key);
				BlankSetup ();
			}
		}

		void SetupWeapon ()
		{
			SetupSprite (weaponRarity, weapon.RarityLabel);
			SetupSprite (attackIcon, weapon.AttackRank);
			SetupSprite (defenseIcon, weapon.DefenseRank);

			weaponName.text = weapon.userWeapon.weapon.name;
			weaponLevel.text = weapon.userWeapon.level.ToString ();
			hpGauge.fillAmount = weapon.HpRate;
			mpGauge.fillAmount = weapon.MpRate;
		}

		void SetupJob ()
		{
			Setup2DSprite (jobClass, job.userJob.job.rarity);
			jobLevel.text = job.userJob.level.ToString ();
		}

		void SetupStatus ()
		{
			SetupHeartSprite (memory);
			SetupSprite (plasterStatus, weapon.DamageStatusLabel);
			SetupSprite (labelStatus, weapon.LabelStatus);
			SetupSprite (supplyStatus, weapon.SupplyStatusLabel);
			SetupSprite (lpStatus, weapon.LpStatusLabel);
			SetupSprite (hpStatus, weapon.HpStatusLabel);
			DamagedEffect ();
		}

		/// <summary>
		/// Warning is checked before danger, so a weapon flagged for both gets the warning
		/// settings: count 2, span 0.4, total 1.7. Danger gives count 3 with a total of 1. A weapon
		/// under repair shows no effect, and a lost one shows an effect only when in danger.
		/// </summary>
		void DamagedEffect ()
		{
			if (weapon.HpWarning && !weapon.IsLost && !weapon.isRepair) {
				var effect = damagedEffectObject.GetComponent<DamagedEffect> ();
				effect.effectCount = 2;
				effect.effectSpan = 0.4f;
				effect.totalSpan = 1.7f;
				damagedEffectObject.SetActive (true);
				return;
			}
			if (weapon.HpDanger && !weapon.isRepair) {
				var effect = damagedEffectObject.GetComponent<DamagedEffect> ();
				effect.effectCount = 3;
				effect.effectSpan = 0.4f;
				effect.totalSpan = 1;
				damagedEffectObject.SetActive (true);
				return;
			}
			damagedEffectObject.SetActive (false);
		}

		/// <summary>
		/// An empty string hides the sprite. A non-empty value does not re-enable it, so a sprite
		/// hidden by an earlier setup stays hidden.
		/// </summary>
		void SetupSprite (UISprite sprite, string value)
		{
			if (value != string.Empty) {
				sprite.spriteName = value;
				sprite.MakePixelPerfect ();
			} else {
				sprite.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Rarity values 1 to 5 pick jobClass1 to jobClass5; any other value, such as 6, hides the
		/// sprite.
		/// </summary>
		void Setup2DSprite (UI2DSprite sprite, int value)
		{
			switch (value) {
				case 1 :
					sprite.sprite2D = jobClass1;
					break;
				case 2 :
					sprite.sprite2D = jobClass2;
					break;
				case 3 :
					sprite.sprite2D = jobClass3;
					break;
				case 4 :
					sprite.sprite2D = jobClass4;
					break;
				case 5 :
					sprite.sprite2D = jobClass5;
					break;
				default:
					sprite.gameObject.SetActive (false);
					break;
			}
		}

		/// <summary>
		/// The key is always assigned, but uniqueId keeps its earlier value when weapon is null.
		/// </summary>
		void WeaponSelectSetup (ClientWeapon weapon, PositionKey key)
		{
			weaponSelect.SelectedKey = key;
			if (weapon != null) {
				weaponSelect.uniqueId = weapon.userWeapon.id;
			}
		}

		/// <summary>
		/// The same rule applies to the job: the key is always set, and uniqueId is kept when job
		/// is null.
		/// </summary>
		void JobSelectSetup (ClientJob job, PositionKey key)
		{
			jobSelect.key = key;
			if (job != null) {
				jobSelect.uniqueId = job.userJob.id;
			}
		}

		/// <summary>
		/// burning_heart takes precedence over heart. The burning icon sits at heartDefaultY + 11,
		/// which is 21 with the default of 10, while heart and empty sit at 10. The x and z
		/// positions are kept.
		/// </summary>
		void SetupHeartSprite (UISprite sprite)
		{
			sprite.gameObject.SetActive (true);
			if (weapon.userWeapon.burning_heart == true) {
				sprite.spriteName = "icon_memory_burning";
				sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, heartDefaultY + 11f, sprite.transform.localPosition.z);
			} else if (weapon.userWeapon.heart == true) {
				sprite.spriteName = "icon_memory_heart";
				sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, heartDefaultY, sprite.transform.localPosition.z);
			} else {
				sprite.spriteName = "icon_memory_empty";
				sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, heartDefaultY, sprite.transform.localPosition.z);
			}
			sprite.MakePixelPerfect ();
		}
	}
}
