/*
 * パートナーの状態表示用
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.UI
{
	/// <summary>
	/// Draws one weapon slot's gauges, icons and warning labels, and loops three damage animations
	/// while HP is not Normal.
	/// </summary>
	public class PartnerStatus : MonoBehaviour
	{
		[SerializeField]Prefab damageEffect			= null;
		[SerializeField]RectTransform	effectParent= null;
		[SerializeField]Image			hpBar		= null;
		[SerializeField]Image			mpBar		= null;
		[SerializeField]Image			element		= null;
		[SerializeField]Image			weaponType	= null;
		[SerializeField]Text			lpCurrent	= null;
		[SerializeField]Text			lpMaximum	= null;
		[SerializeField]GameObject		maskFast	= null;
		[SerializeField]GameObject		maskSecond	= null;
		[SerializeField]GameObject		lostIcon	= null;
		[SerializeField]GameObject		breakIcon	= null;
		[SerializeField]GameObject		mpEmpty		= null;
		[SerializeField]GameObject		lpWarning	= null;
		[SerializeField]GameObject		lpDanger	= null;
		[SerializeField]GameObject		hpWarning	= null;
		[SerializeField]GameObject		hpDanger	= null;
		[SerializeField]GameObject		repairLabel	= null;
		[SerializeField]GameObject		lostLabel	= null;
		[SerializeField]GameObject		downLabel	= null;
		[SerializeField]GameObject		memoryEmpty	= null;
		[SerializeField]GameObject		memoryFull	= null;
		[SerializeField]GameObject		memoryBurning= null;
		
		/// <summary>
		/// Update does nothing until SetDamageEffect first fills these slots.
		/// </summary>
		Animator[] effects	= new Animator[3];
		float[] timers		= new float[3];
		
		/// <summary>
		/// Resets every element through InActive, then shows only what the weapon's state calls
		/// for, so a null weapon leaves the slot blank. isFirstFlame picks which of the two masks a
		/// broken weapon shows.
		/// </summary>
		public void Setup(Model.UserWeapon userWeapon, bool isFirstFlame)
		{
			InActive();
			if(userWeapon == null){ return; }
			hpBar.fillAmount = userWeapon.HpRate();
			mpBar.fillAmount = userWeapon.MpRate();
			
			int eId = userWeapon.weapon.element_id;
			element.gameObject.SetActive(true);
			element.sprite = IconAtlas.ElementIcon(eId);
			element.SetNativeSize();
			
			int wId = userWeapon.weapon.weapon_type_id;
			weaponType.gameObject.SetActive(true);
			weaponType.sprite = IconAtlas.WeaponTypeIcon(wId);
			weaponType.SetNativeSize();
			
			lpCurrent.text = userWeapon.lp.ToString();
			lpMaximum.text = userWeapon.max_lp.ToString();
			
			// Exactly one memory indicator is shown, with burning_heart taking priority over
			// heart.
			if(userWeapon.burning_heart){ memoryBurning.SetActive(true); }
			else if(userWeapon.heart)	{ memoryFull.SetActive(true); }
			else						{ memoryEmpty.SetActive(true); }
			
			repairLabel.SetActive(userWeapon.in_dock);
			// Shown whenever mp is below max_mp, not only when it reaches zero.
			mpEmpty.SetActive(userWeapon.mp < userWeapon.max_mp);
			var lpState = WeaponHealth.LpCheck(userWeapon.lp, userWeapon.max_lp);
			if(lpState == WeaponHealth.Status.Broken)
			{
				maskFast.SetActive(isFirstFlame);
				maskSecond.SetActive(!isFirstFlame);
				lostIcon.SetActive(true);
				// repairLabel was set above, so a weapon in dock shows the repair label instead of
				// the lost label.
				if(!repairLabel.activeSelf){ lostLabel.SetActive(true); }
			}
			else if(lpState == WeaponHealth.Status.Danger)
			{
				lpDanger.SetActive(true);
			}
			else if(lpState == WeaponHealth.Status.Warning)
			{
				lpWarning.SetActive(true);
			}
			var hpState = WeaponHealth.HpCheck(userWeapon.hp, userWeapon.max_hp);
			// Any HP state other than Normal shows the break icon unless the lost icon is already
			// on, and rebuilds the damage effects.
			if(hpState != WeaponHealth.Status.Normal)
			{
				if(!lostIcon.activeSelf){ breakIcon.SetActive(true); }
				SetDamageEffect();
			}
			if(hpState == WeaponHealth.Status.Broken)
			{
				// The down label is held back while the repair or lost label shows; both are
				// decided above, so this block must stay after the LP block.
				if(!repairLabel.activeSelf && !lostLabel.activeSelf){ downLabel.SetActive(true); }
			}
			else if(hpState == WeaponHealth.Status.Danger)
			{
				hpDanger.SetActive(true);
			}
			else if(hpState == WeaponHealth.Status.Warning)
			{
				hpWarning.SetActive(true);
			}
		}
		
		/// <summary>
		/// Hides and blanks every element so Setup starts from a known state; hiding effectParent
		/// also hides any running damage effects.
		/// </summary>
		void InActive()
		{
			hpBar.fillAmount= 0f;
			mpBar.fillAmount= 0f;
			effectParent	.gameObject.SetActive(false);
			element			.gameObject.SetActive(false);
			weaponType		.gameObject.SetActive(false);
			lpCurrent		.text = string.Empty;
			lpMaximum		.text = string.Empty;
			maskFast		.SetActive(false);
			maskSecond		.SetActive(false);
			lostIcon		.SetActive(false);
			breakIcon		.SetActive(false);
			mpEmpty			.SetActive(false);
			lpWarning		.SetActive(false);
			lpDanger		.SetActive(false);
			hpWarning		.SetActive(false);
			hpDanger		.SetActive(false);
			repairLabel		.SetActive(false);
			lostLabel		.SetActive(false);
			downLabel		.SetActive(false);
			memoryEmpty		.SetActive(false);
			memoryFull		.SetActive(false);
			memoryBurning	.SetActive(false);
		}
		
		/// <summary>
		/// Replaces the three clones under effectParent, destroying earlier ones first, so repeated
		/// Setup calls keep three. Each clone starts inactive at 0.8 scale, sorted one above the
		/// parent canvas, or at order 5 when no canvas is found.
		/// </summary>
		void SetDamageEffect()
		{
			Canvas canvas = GetComponentInParent<Canvas>();
			
			effectParent.gameObject.SetActive(true);
			for(int i = 0; i < effects.Length; i++)
			{
				if(effects[i] != null){ Destroy(effects[i].gameObject); }
				GameObject go = damageEffect.CloneAsChildren(effectParent, CloneMode.FollowParent);
				go.transform.localScale = Vector3.one * 0.8f;
				go.layer = gameObject.layer; go.SetActive(false);
				
				var renderer = go.GetComponent<SpriteRenderer>();
				if(canvas != null)
				{
					renderer.sortingLayerID = canvas.sortingLayerID;
					renderer.sortingOrder	= canvas.sortingOrder + 1;
				}
				else
				{
					renderer.sortingOrder	= 5;
				}
				
				effects[i] = go.GetComponent<Animator>();
				// Start delays of 0, 0.5 and 1 second stagger the three effects.
				timers[i] = 0.5f*i;
			}
		}
		
		/// <summary>
		/// Each effect cycles: wait out its timer, appear at a random local position, and once its
		/// animation reaches normalizedTime 1, hide and wait again.
		/// </summary>
		void Update()
		{
			if(effects[0] == null)	{ return; }
			for(int i = 0; i < effects.Length; i++)
			{
				if(timers[i] <= 0f)
				{
					if(effects[i].gameObject.activeSelf)
					{
						var state = effects[i].GetCurrentAnimatorStateInfo(0);
						if( 1f <= state.normalizedTime )
						{
							effects[i].gameObject.SetActive(false);
							// The timer is at or below zero here, so this gives about one second
							// of wait, e.g. -0.02 becomes 0.98.
							timers[i]++;
						}
					}
					else
					{
						effects[i].gameObject.SetActive(true);
						Vector3 pos = effects[i].transform.localPosition;
						// The random offset covers x from -60 to 30 and y from -20 to 60.
						pos.x = Random.Range(-60f, 30f);
						pos.y = Random.Range(-20f, 60f);
						effects[i].transform.localPosition = pos;
					}
				}
				else
				{
					timers[i] -= Time.deltaTime;
				}
			}
		}
		
		/// <summary>
		/// Restores the staggered delays, so the effects restart in the same order when the object
		/// is enabled again.
		/// </summary>
		void OnDisable()
		{
			for(int i = 0; i < effects.Length; i++)
			{
				if(effects[i] != null)
				{
					effects[i].gameObject.SetActive(false);
					timers[i] = 0.5f*i;
				}
			}
		}
	}
}
