/*
 * Fills the status, data, skill and spec tabs for one weapon. SetWeapon writes master data and
 * queues the face image for Update to poll. SetUserWeapon caches the user's four stats and zeroes
 * their texts and gauges. StartTween then counts them up against a shared master maximum.
 * ActionSetup calls the setters before StartTween; Reset clears the face and the data tab.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

namespace WeaponStatus.UI
{
	/// <summary>
	/// パラメーター関連管理.
	/// </summary>
	public class Parameter : MonoBehaviour
	{

		[SerializeField]
		Image	dataBaseImage	= null;

		[SerializeField]
		Image	skillBaseImage	= null;

		[SerializeField]
		Image	specBaseImage	= null;

		/// <summary>
		/// The data tab: gem slots, motion, hits and the weapon's face.
		/// </summary>
		[SerializeField]
		ParameterData	data		= null;

		/// <summary>
		/// ActionSetup fills this directly for a preview weapon that has no user weapon.
		/// </summary>
		public ParameterData Data { get { return data; } }



		[Header("[Status]")]

		[SerializeField]
		Text	levelValue		= null;

		[SerializeField]
		Text	fullhitValue		= null;

		[SerializeField]
		Text	maxhpValue		= null;
		
		[SerializeField]
		Text	attackValue		= null;

		[SerializeField]
		Text	defenseValue	= null;

		[SerializeField]
		Text	breakValue		= null;


		[SerializeField]
		RectTransform	maxhpGauge		= null;
		
		[SerializeField]
		RectTransform	attackGauge		= null;

		[SerializeField]
		RectTransform	defenseGauge	= null;

		[SerializeField]
		RectTransform	breakGauge		= null;
		
		[SerializeField]
		Image			attackRankIcon	= null;

		[SerializeField]
		Image			defenseRankIcon	= null;


		[SerializeField, Header("[Data]")]
		GameObject		faceLoading		= null;

		[SerializeField]
		RawImage	faceIcon		= null;


		[SerializeField]
		Text			maxLevelValue	= null;

		[SerializeField]
		Text			maxMatureValue	= null;

		[SerializeField]
		Text			motionName		= null;

		[SerializeField]
		Text			lpValue			= null;

		[SerializeField]
		Text			mpValue			= null;

		[SerializeField]
		Text			flavorText		= null;

		[SerializeField]
		Text[]			hitValues		= null;


		[SerializeField, Header("[Skill]")]
		Text			blazeCost		= null;

		[SerializeField]
		Text			blazeName		= null;

		[SerializeField]
		Text			blazeLeve		= null;

		[SerializeField]
		Text			blazeDescription	= null;


		[SerializeField]
		Text			skillName		= null;

		[SerializeField]
		Text			skillDescription	= null;



		[SerializeField, Header("[Spec]")]
		Text			ageText		= null;

		[SerializeField]
		Text			heightText	= null;

		[SerializeField]
		Text			weightText	= null;

		[SerializeField]
		Text			visualText	= null;

		[SerializeField]
		Text			favouriteText	= null;

		[SerializeField]
		Text			unfavouriteText	= null;

		[SerializeField]
		Text			voiceText	= null;


		/// <summary>
		/// nextFaceId is the face wanted and currentFaceId the face shown. Update loads the face
		/// whenever the two differ.
		/// </summary>
		int		currentFaceId;
		int		nextFaceId;
		/// <summary>
		/// User stats are kept here, so StartTween, which runs later, animates to these values.
		/// </summary>
		int		weaponMaxhp;
		int		weaponAttack;
		int		weaponDefense;
		int		weaponBreak;

		
		public void SetActive (bool value)
		{
			this.gameObject.SetActive(value);
		}

		void Update ()
		{
			// Polls the asset every frame until the face texture is there, showing faceLoading
			// meanwhile. Only a successful load copies nextFaceId, which ends the polling.
			if (currentFaceId != nextFaceId) {
				faceIcon.enabled = false;
				var faceTex = StatusManager.Asset.WeaponFace(nextFaceId);
				faceIcon.texture = faceTex;
				if (faceIcon.texture != null) {
					faceLoading.SetActive(false);
					faceIcon.enabled = true;
					faceIcon.SetNativeSize();
					currentFaceId = nextFaceId;
				} else {
					faceLoading.SetActive(true);
				}
			}
		}

		public void SetStatusAtlas (Nordatro.AtlasData atlas)
		{
			dataBaseImage.enabled = true;
			dataBaseImage.sprite = atlas.FindSprite("bg_detail_data");
			dataBaseImage.SetNativeSize();

			skillBaseImage.enabled = true;
			skillBaseImage.sprite = atlas.FindSprite("bg_detail_skill");
			skillBaseImage.SetNativeSize();

			specBaseImage.enabled = true;
			specBaseImage.sprite = atlas.FindSprite("bg_detail_spec");
			specBaseImage.SetNativeSize();
		}


		public void SetUserWeapon (Model.UserWeapon userWeapon)
		{
			// 所持数値の代入.

			levelValue.text			= userWeapon.level.ToString();

			int[] hits = userWeapon.weapon.attack_hits.ToIntArray();
			// Full hit is the sum of the hit counts times attack. For example, hits 3 and 2 with
			// attack 100 give 500.
			int fullhit = hits.Sum() * userWeapon.attack;

			fullhitValue.text		= fullhit.ToString();

			weaponMaxhp		= userWeapon.max_hp;
			weaponAttack	= userWeapon.attack;
			weaponDefense 	= userWeapon.defense;
			weaponBreak		= userWeapon.break_value;

            // The texts and gauges start empty and at zero, so StartTween counts up from nothing.
            maxhpValue.text		= string.Empty;
			attackValue.text	= string.Empty;
			defenseValue.text	= string.Empty;
			breakValue.text		= string.Empty;

			SetGauge(maxhpGauge, 0f);
			SetGauge(attackGauge, 0f);
			SetGauge(defenseGauge, 0f);
			SetGauge(breakGauge, 0f);

			attackRankIcon.sprite = Nordatro.UI.IconAtlas.ParameterRank(userWeapon.attack_rank);
			attackRankIcon.SetNativeSize();

			defenseRankIcon.sprite = Nordatro.UI.IconAtlas.ParameterRank(userWeapon.defense_rank);
			defenseRankIcon.SetNativeSize();


			blazeLeve.text	= "Lv." + userWeapon.weapon_arts_level;

			data.SetUserWeapon(userWeapon);
		}

		public void SetWeapon (Model.Weapon weapon)
		{
			// 辞書データの代入.

			nextFaceId		= weapon.id;

			maxLevelValue.text	= weapon.max_max_level.ToString();
			maxMatureValue.text	= weapon.max_mature.ToString();

			var motion = Nordatro.MasterData.GetAttackMotion(weapon.attack_motion_id);
			motionName.text		= motion != null ? motion.name : string.Empty;

			lpValue.text		= weapon.max_lp.ToString();
			mpValue.text		= weapon.mp.ToString();

			flavorText.text		= weapon.flavor_text;

			int[] hits = weapon.attack_hits.ToIntArray();

			// Only as many hit labels are written as both arrays allow. For example, 5 hits with 4
			// labels fill the first 4, and labels beyond the hit count keep their old text.
			int maxHit = Mathf.Min(hits.Length, hitValues.Length);
			for (int i = 0; i < maxHit; i++) {
				hitValues[i].text = hits[i].ToString();
			}


			blazeName.text		= weapon.weapon_arts_suffix	;
			blazeCost.text		= weapon.weapon_arts.cost.ToString();
			blazeDescription.text	= weapon.weapon_arts.description;

			skillName.text		= weapon.weapon_skill.name;
			skillDescription.text= weapon.weapon_skill.description;

			ageText.text		= weapon.age;
			heightText.text		= weapon.height;
			weightText.text		= weapon.weight;
			visualText.text		= weapon.three_size;
			favouriteText.text	= weapon.like;
			unfavouriteText.text= weapon.dislike;
			voiceText.text		= weapon.cv;

			// The weapon is also passed on to the data tab.
			data.UpdateWeapon(weapon);
		}

		public void StartTween ()
		{
			// Every counter and gauge runs for 0.8 seconds.
			float time = 0.8f;

			// The largest of the four master maxima is one scale for all four gauges, so their
			// lengths can be compared. For example, with a largest maximum of 5000, attack 1500
			// fills 0.3 of its gauge.
			float weaponMaxValue = -1f;
			weaponMaxValue = Mathf.Max(weaponMaxValue, Nordatro.MasterData.MaxWeaponHP);
			weaponMaxValue = Mathf.Max(weaponMaxValue, Nordatro.MasterData.MaxWeaponAttack);
			weaponMaxValue = Mathf.Max(weaponMaxValue, Nordatro.MasterData.MaxWeaponDefense);
			weaponMaxValue = Mathf.Max(weaponMaxValue, Nordatro.MasterData.MaxWeaponBreak);

			var tween = LeanTween.value(
				maxhpValue.gameObject, 
				(value) => { maxhpValue.text = Mathf.FloorToInt(value).ToString(); },
				0f,
				weaponMaxhp,
				time
			);
            // The last tweened value, floored, could end below the target, so on completion the
            // exact value is written.
            tween.onComplete = () => maxhpValue.text = weaponMaxhp.ToString();

			tween = LeanTween.value(
				attackValue.gameObject, 
				(value) => { attackValue.text = Mathf.FloorToInt(value).ToString(); },
				0f,
				weaponAttack,
				time
			);
            tween.onComplete = () => attackValue.text = weaponAttack.ToString();

			tween = LeanTween.value(
				defenseValue.gameObject, 
				(value) => { defenseValue.text = Mathf.FloorToInt(value).ToString(); },
				0f,
				weaponDefense,
				time
			);
            tween.onComplete = () => defenseValue.text = weaponDefense.ToString();

			tween = LeanTween.value(
				breakValue.gameObject, 
				(value) => { breakValue.text = Mathf.FloorToInt(value).ToString(); },
				0f,
				weaponBreak,
				time
			);
            tween.onComplete = () => breakValue.text = weaponBreak.ToString();


            tween = LeanTween.value(
				maxhpGauge.gameObject, 
				(value) => { SetGauge(maxhpGauge, value); },
				0f,
				weaponMaxhp / weaponMaxValue,
				time
			);
            tween.setEase(LeanTweenType.easeOutSine);
            
			tween = LeanTween.value(
				attackGauge.gameObject, 
				(value) => { SetGauge(attackGauge, value); },
				0f,
				weaponAttack / weaponMaxValue,
				time
			);
            tween.setEase(LeanTweenType.easeOutSine);

            tween = LeanTween.value(
				defenseGauge.gameObject, 
				(value) => { SetGauge(defenseGauge, value); },
				0f,
				weaponDefense / weaponMaxValue,
				time
			);
            tween.setEase(LeanTweenType.easeOutSine);
			
			tween = LeanTween.value(
				breakGauge.gameObject, 
				(value) => { SetGauge(breakGauge, value); },
				0f,
				weaponBreak / weaponMaxValue,
				time
			);
            tween.setEase(LeanTweenType.easeOutSine);
		}

		void SetGauge (RectTransform gaugeRect, float rate)
		{
			var vec = gaugeRect.sizeDelta;
			// Width is 20 plus 460 times the rate, clamped to 0..1. So 0 gives 20, 1 gives 480,
			// and 0.3 gives 158.
			vec.x = 20f + (440f + 20f) * Mathf.Clamp01(rate);
			gaugeRect.sizeDelta = vec;
		}

		public void Reset ()
		{
			// With both at -1 Update does no polling until SetWeapon sets another id.
			currentFaceId = nextFaceId = -1;
			faceIcon.enabled = false;
			data.Reset();
		}

	}
}
