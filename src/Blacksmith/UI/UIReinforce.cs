/*
 * Drives the reinforce (level-up) panel for the weapon whose id is in
 * BlacksmithManager.State.WeaponId. Setup shows the weapon's current stats and works out the
 * highest target level the player's rubies allow, then calls Refresh. Refresh clamps the chosen
 * target level into range, shows the ruby cost and the projected stats, and enables or greys out
 * the buttons. The plus, minus and max handlers change nextLevel and call Refresh again. OnSubmit
 * passes the level gain to the shared state and activates the front receiver. The animation
 * helpers play named clips on layer 0 and report when a clip has finished.
 */
using DG.Tweening;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Blacksmith.UI
{
	public class UIReinforce : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private RawImage baseFlame;
		[SerializeField]
		private RawImage weaponIcon;
		[SerializeField]
		private Text levelBefore;
		[SerializeField]
		private Text levelAfter;
		[SerializeField]
		private Text lpBefore;
		[SerializeField]
		private Text lpAfter;
		[SerializeField]
		private Text hpBefore;
		[SerializeField]
		private Text hpAfter;
		[SerializeField]
		private Text atkBefore;
		[SerializeField]
		private Text atkAfter;
		[SerializeField]
		private Text defBefore;
		[SerializeField]
		private Text defAfter;
		[SerializeField]
		private Image atkRankBefore;
		[SerializeField]
		private Image atkRankAfter;
		[SerializeField]
		private Image defRankBefore;
		[SerializeField]
		private Image defRankAfter;
		[SerializeField]
		private Global.UI.ButtonEvent remodelButton;
		[SerializeField]
		private Global.UI.ButtonEvent plusButton;
		[SerializeField]
		private Global.UI.ButtonEvent minusButton;
		[SerializeField]
		private Global.UI.ButtonEvent allButton;
		[SerializeField]
		private Global.UI.ButtonEvent submitButton;
		[SerializeField]
		private UnityEngine.Material grayscale;
		/// <summary>
		/// Target level the player has picked; Refresh keeps it between the weapon's current level
		/// and limitLevel.
		/// </summary>
		private int nextLevel;
		/// <summary>
		/// Highest level the current rubies can pay for, found in Setup; it starts at the current
		/// level and never drops below it.
		/// </summary>
		private int limitLevel;

		public bool IsCompleteShow { get { return StateCompleteClip("Show"); } }

		public bool IsCompleteHide { get { return StateCompleteClip("Hide"); } }

		public bool IsCompleteSetup { get { return StateCompleteClip("Setup"); } }

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup()
		{
			var asset = BlacksmithManager.Asset;

			var weaponId = BlacksmithManager.State.WeaponId;
			var userWeapon = BlacksmithManager.Data.GetUserWeapon(weaponId);
			var weapon = userWeapon.TryGetWeapon();
			var recipe = weapon.EvolutionRecipe();

			// 下地表示.
			baseFlame.texture = asset.GetParts("bg_enhance_frame");
			baseFlame.SetNativeSize();

			// 武器アイコン.
			weaponIcon.texture = asset.WeaponIcon();
			weaponIcon.SetNativeSize();

			// レベル.
			levelBefore.text = userWeapon.level.ToString();

			// LP.
			lpBefore.text = userWeapon.max_lp.ToString();

			// HP.
			hpBefore.text = userWeapon.max_hp.ToString("#,0");

			// 攻撃力.
			atkBefore.text = userWeapon.raw_attack.ToString("#,0");

			// 守備力.
			defBefore.text = userWeapon.raw_defense.ToString("#,0");

			// 攻撃力ランク.
			atkRankBefore.sprite = asset.WeaponAttackRank(userWeapon.raw_attack);
			atkRankBefore.SetNativeSize();

			// 守備力ランク.
			defRankBefore.sprite = asset.WeaponDefenseRank(userWeapon.raw_defense);
			defRankBefore.SetNativeSize();

			// 目標レベルの設定.
			nextLevel = userWeapon.level;
			limitLevel = userWeapon.level;

			// 消費可能な限界.
			while (limitLevel < userWeapon.max_level)
			{
				// Steps up one level at a time and checks ReinforceCost against the ruby balance,
				// stepping back and stopping at the first level it cannot afford. Example: level
				// 10, max 15, cost for 13 above the balance gives 11, 12, then 13 fails, so
				// limitLevel is 12. A weapon already at max_level keeps limitLevel equal to its
				// level.
				limitLevel++;
				var quantity = userWeapon.ReinforceCost(limitLevel);

				// ルビーの消費.
				if (Menu.UserManager.Ruby < quantity) {
					limitLevel--;
					break;
				}
			}

			// Remodel is blocked when the weapon has no evolution recipe or the recipe names no
			// result weapon.
			var isTaboo = recipe == null || recipe.after_weapon_id == 0;
			remodelButton.SetTaboo(isTaboo);
			remodelButton.SetColor(isTaboo ? Color.gray : Color.white);

			Refresh();
		}

		public void Refresh()
		{
			// モデル取得.
			var asset = BlacksmithManager.Asset;
			var weaponId = BlacksmithManager.State.WeaponId;
			var uWeapon = BlacksmithManager.Data.GetUserWeapon(weaponId);
			var weapon = uWeapon.TryGetWeapon();

			// This clamp is the only bound on the plus and minus handlers. Example: level 10,
			// limit 12, nextLevel 13 becomes 12, and 9 becomes 10.
			nextLevel = Mathf.Clamp(nextLevel, uWeapon.level, limitLevel);

			// ルビーの消費.
			var quantity = uWeapon.ReinforceCost(nextLevel);
			var front = BlacksmithManager.Front;
			front.Mascot.SetRuby(quantity);

			// レベル後.
			levelAfter.text = nextLevel.ToString();

			// LP.
			lpAfter.text = uWeapon.max_lp.ToString();

			// 変更後の能力値.
			var hp = weapon.NextStatus(nextLevel, weapon.initial_hp, weapon.max_hp);
			var attack = weapon.NextStatus(nextLevel, weapon.initial_attack, weapon.max_attack);
			var defense = weapon.NextStatus(nextLevel, weapon.initial_defense, weapon.max_defense);

			// HP.
			hpAfter.text = hp.ToString("#,0");

			// 攻撃力.
			atkAfter.text = attack.ToString("#,0");

			// 守備力.
			defAfter.text = defense.ToString("#,0");

			// 攻撃力ランク.
			atkRankAfter.sprite = asset.WeaponAttackRank(attack);
			atkRankAfter.SetNativeSize();

			// 守備力ランク.
			defRankAfter.sprite = asset.WeaponDefenseRank(defense);
			defRankAfter.SetNativeSize();

			// Submit and minus are disabled while the target equals the current level, so OnSubmit
			// can only see a positive gain from here.
			var isTaboo = uWeapon.level == nextLevel;
			submitButton.SetTaboo(isTaboo);
			submitButton.SetMaterial(isTaboo ? grayscale : null);

			minusButton.SetTaboo(isTaboo);
			minusButton.SetColor(isTaboo ? Color.gray : Color.white);

			// Plus and max are disabled once the target reaches the affordable limit.
			isTaboo = nextLevel == limitLevel;
			plusButton.SetTaboo(isTaboo);
			plusButton.SetColor(isTaboo ? Color.gray : Color.white);

			allButton.SetTaboo(isTaboo);
			allButton.SetColor(isTaboo ? Color.gray : Color.white);
		}

		public void PlayShow()
		{
			if (animator.isActiveAndEnabled)
				animator.Play("Show", 0);
		}

		public void PlayHide()
		{
			if (animator.isActiveAndEnabled)
				animator.Play("Hide", 0);
		}

		public void PlayStandby()
		{
			if (animator.isActiveAndEnabled)
				animator.Play("Standby", 0);
		}

		public void PlaySetup()
		{
			if (animator.isActiveAndEnabled)
				animator.Play("Setup", 0);
		}

		/// <summary>
		/// Returns true only when layer 0 is in the named state and has played at least one full
		/// cycle. A disabled animator counts as complete, so callers polling IsComplete* never wait
		/// on it.
		/// </summary>
		private bool StateCompleteClip(string clip)
		{
			if (animator.isActiveAndEnabled) {
				var info = animator.GetCurrentAnimatorStateInfo(0);
				return info.IsName(clip) && 1.0f <= info.normalizedTime;
			}
			return true;
		}

		public void OnIncrement()
		{
			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.Kyokamaseki);
			this.nextLevel++;
			Refresh();

			UpEffect();
		}

		/// <summary>
		/// During a long press, each repeat taps plus until plus becomes disabled, then cancels the
		/// repeat.
		/// </summary>
		public void OnBarrageIncrement(int count, Global.UI.ILongBarrage barrage)
		{
			if (plusButton.IsTaboo)
				barrage.Cancel();
			else
				plusButton.TapAction();
		}

		private void UpEffect()
		{
			var mascot = BlacksmithManager.Front.Mascot;
			mascot.SpawnBuffEffect();
			mascot.SpawnHeartEffect();
		}

		public void OnDecrement()
		{
			// Can go below the current level here; Refresh clamps it back.
			this.nextLevel--;
			Refresh();
		}

		public void OnBarrageDecrement(int count, Global.UI.ILongBarrage barrage)
		{
			if (minusButton.IsTaboo)
				barrage.Cancel();
			else
				minusButton.TapAction();
		}

		public void OnMaximum()
		{
			Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.Kyokamaseki);
			nextLevel = limitLevel;
			Refresh();

			UpEffect();
		}

		public void OnChange()
		{
			// 員数合わせの副作用を利用して武器選択に遷移させる.
			BlacksmithManager.State.WeaponId = 0;
		}

		public void OnSubmit()
		{
			var weaponId = BlacksmithManager.State.WeaponId;
			var uWeapon = BlacksmithManager.Data.GetUserWeapon(weaponId);

			// Example: level 10 with nextLevel 12 stores UpLevel 2; a gain of zero or less does
			// nothing.
			var upLevel = nextLevel - uWeapon.level;
			if (0 < upLevel) {
				BlacksmithManager.State.UpLevel = upLevel;
				BlacksmithManager.Front.Receiver.SetActive(true);
			}
		}

		public void OnRemodel()
		{
			BlacksmithManager.State.WorkType = WorkType.Remodel;
		}
	}
}
