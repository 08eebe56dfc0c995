/*
 * Drives the remodel/evolution panel for the selected weapon. Setup shows the current stats and,
 * if the weapon's recipe names a result weapon, that weapon's projected stats, level cap and
 * material list. It picks one of two recipe layouts by material count, fills the item slots, and
 * disables submit when rubies, materials, level or karma fall short. It returns the layout chosen
 * so the caller knows which design is shown. OnSubmit stores the recipe's result weapon id in the
 * shared state and activates the front receiver; OnReinforce switches the work type back to
 * reinforcing.
 */
using System.Linq;
using Nordatro.Sort;
using Model;
using Note;
using UnityEngine;
using UnityEngine.UI;

namespace Blacksmith.UI
{
	public class UIRemodel : MonoBehaviour
	{
		/// <summary>
		/// Layout Setup used: None when there is no valid recipe, Type1 for three or fewer
		/// materials, Type2 for more.
		/// </summary>
		public enum Design
		{
			None,
			Type1,
			Type2,
		}

		[SerializeField]
		private Animator animator;
		[SerializeField]
		private RawImage evolveFrameBottom;
		[SerializeField]
		private RawImage evolveFrameTop;
		[SerializeField]
		private RawImage modifyFrame;
		[SerializeField]
		private RawImage weaponIcon;
		[SerializeField]
		private Text currentLevel;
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
		private GameObject karmaLabel;
		[SerializeField]
		private Text karmaText;
		[SerializeField, Space(10)]
		private GameObject recipeType1;
		[SerializeField]
		private RecipeItem[] items1;
		[SerializeField, Space(10)]
		private GameObject recipeType2;
		[SerializeField]
		private RecipeItem[] items2;
		[Space(10), SerializeField]
		private Global.UI.ButtonEvent reinforceButton;
		[SerializeField]
		private Global.UI.ButtonEvent submitButton;
		[SerializeField]
		private Sprite modifySprite;
		[SerializeField]
		private Sprite evolveSprite;
		[SerializeField]
		private Sprite notItemSprite;
		[SerializeField]
		private Sprite notKarmaSprite;
		[SerializeField]
		private Sprite notLevelSprite;

		public bool IsCompleteShow { get { return StateCompleteClip("Show"); } }

		public bool IsCompleteHide { get { return StateCompleteClip("Hide"); } }

		public bool IsCompleteSetup { get { return StateCompleteClip("Setup"); } }

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public Design Setup()
		{
			var _flag = true;

			var asset = BlacksmithManager.Asset;

			var weaponId = BlacksmithManager.State.WeaponId;
			var userWeapon = BlacksmithManager.Data.GetUserWeapon(weaponId);
			var weapon = userWeapon.TryGetWeapon();
			var recipe = weapon.EvolutionRecipe();

			// 下地表示.
			evolveFrameBottom.texture = asset.GetParts("bg_evolve_frame_bottom");
			evolveFrameBottom.SetNativeSize();
			evolveFrameTop.texture = asset.GetParts("bg_evolve_frame_top");
			evolveFrameTop.SetNativeSize();
			modifyFrame.texture = asset.GetParts("bg_modify_frame");
			modifyFrame.SetNativeSize();

			// 武器アイコン.
			weaponIcon.texture = asset.WeaponIcon();
			weaponIcon.SetNativeSize();

			// 現在のレベル.
			currentLevel.text = userWeapon.level + "/" + userWeapon.max_level;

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

			// Going back to reinforce is blocked once the weapon has reached its level cap.
			var isTaboo = userWeapon.IsLvMax();
			reinforceButton.SetTaboo(isTaboo);
			reinforceButton.SetColor(isTaboo ? Color.gray : Color.white);

			// Without a result weapon the panel keeps the small layout, hides submit and karma,
			// blanks every after-value and hides all Type1 slots.
			if (recipe == null || recipe.after_weapon_id == 0) {
				recipeType1.SetActive(true);
				recipeType2.SetActive(false);
				karmaLabel.SetActive(false);

				// 無効時はボタンOFF.
				submitButton.SetActive(false);

				// 未解放に見せる.
				levelAfter.text = string.Empty;
				lpAfter.text = string.Empty;
				hpAfter.text = string.Empty;
				atkAfter.text = string.Empty;
				defAfter.text = string.Empty;
				atkRankAfter.enabled = false;
				defRankAfter.enabled = false;
				foreach (var item in items1)
					item.SetActive(false);
				return Design.None;
			}

			// 進化後のステータス.
			var afterWeapon = recipe.AfterWeapon();
			var hp = afterWeapon.NextStatus(userWeapon.level, afterWeapon.initial_hp, afterWeapon.max_hp);
			var attack = afterWeapon.NextStatus(userWeapon.level, afterWeapon.initial_attack, afterWeapon.max_attack);
			var defense = afterWeapon.NextStatus(userWeapon.level, afterWeapon.initial_defense, afterWeapon.max_defense);
			// The cap is the result weapon's starting cap plus 5 per limit break, capped at its
			// absolute maximum. Example: starting cap 40 with 2 breaks gives 50; with
			// max_max_level 45 the cap shown is 45.
			var max_level = afterWeapon.initial_max_level + userWeapon.limit_break_count * 5;
			max_level = Mathf.Min(max_level, afterWeapon.max_max_level);

			// レベル.
			levelAfter.text = userWeapon.level + "/" + max_level;

			// LP.
			lpAfter.text = afterWeapon.max_lp.ToString();

			// HP.
			hpAfter.text = hp.ToString("#,0");

			// 攻撃力.
			atkAfter.text = attack.ToString("#,0");

			// 守備力.
			defAfter.text = defense.ToString("#,0");

			// カルマ.
			karmaText.text = userWeapon.mature.ToString();

			atkRankAfter.enabled = true;
			defRankAfter.enabled = true;

			// 攻撃力ランク.
			atkRankAfter.sprite = asset.WeaponAttackRank(attack);
			atkRankAfter.SetNativeSize();

			// 守備力ランク.
			defRankAfter.sprite = asset.WeaponDefenseRank(defense);
			defRankAfter.SetNativeSize();

			// ルビーを除外.
			var resource = recipe.item_quantities.FindData(q => q.item_id == 2000);

			// 素材アイテム値の設定.
			var necessaries = recipe.item_quantities.Where(q => q.item_id != 2000);
			var count = necessaries.Count();

			RecipeItem[] items = null;
			var design = Design.None;
			var front = BlacksmithManager.Front;

			var lack = false;

			// A missing entry or a quantity of zero shows -1 on the mascot and adds no ruby check.
			if (resource != null && 0 < resource.quantity) {
				front.Mascot.SetRuby(resource.quantity);
				lack |= Menu.UserManager.Ruby < resource.quantity;
			}
			else
				front.Mascot.SetRuby(-1);

			// Type2 is the only layout that shows the karma label.
			if (count <= 3) {
				items = items1;
				design = Design.Type1;
				recipeType1.SetActive(true);
				recipeType2.SetActive(false);
				karmaLabel.SetActive(false);
			}
			else {
				items = items2;
				design = Design.Type2;
				recipeType1.SetActive(false);
				recipeType2.SetActive(true);
				karmaLabel.SetActive(true);
			}

			var i = 0;
			// Fills as many slots as there are materials, up to the slot count, then hides the
			// rest. Example: 2 materials in 3 slots fills slots 0 and 1 and hides slot 2.
			for (int to = Mathf.Min(count, items.Length); i < to; i++) {
				items[i].SetActive(true);
				items[i].Setup(necessaries.ElementAt(i));
			}
			for (; i < items.Length; i++)
				items[i].SetActive(false);

			// Loops over every material, including any beyond the slot count, so a shortfall
			// blocks submit even when its slot is not shown.
			for (int j = 0; j < count; j++) {
				var item = necessaries.ElementAt(j);
				lack |= BlacksmithManager.Data.ItemQuantity(item.item_id) < item.quantity;
			}

			// 進化条件がそろっているか.
			submitButton.SetActive(true);
			// Each later SetImage replaces the earlier one, so the button shows a karma shortfall
			// over a level shortfall, a level shortfall over missing items or rubies, and the
			// modify or evolve sprite only when nothing is short.
			submitButton.SetImage(!recipe.IsEvolve() ? modifySprite : evolveSprite, true);
			if (lack)
				submitButton.SetImage(notItemSprite, true);
			if (userWeapon.level < recipe.required_level) {
				submitButton.SetImage(notLevelSprite, true);
				// _flag is true, so a level or karma shortfall always makes submit disabled.
				lack |= _flag;
			}
			if (userWeapon.mature < recipe.required_mature) {
				submitButton.SetImage(notKarmaSprite, true);
				lack |= _flag;
			}
			submitButton.SetTaboo(lack);

			return design;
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
		/// cycle; a disabled animator counts as complete.
		/// </summary>
		private bool StateCompleteClip(string clip)
		{
			if (animator.isActiveAndEnabled) {
				var info = animator.GetCurrentAnimatorStateInfo(0);
				return info.IsName(clip) && 1.0f <= info.normalizedTime;
			}
			return true;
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
			var weapon = uWeapon.TryGetWeapon();
			var recipe = weapon.EvolutionRecipe();

			// Checks the recipe again so a weapon with no result weapon never activates the
			// receiver.
			if (recipe != null && 0 < recipe.after_weapon_id) {
				BlacksmithManager.State.RecipeId = recipe.after_weapon_id;
				BlacksmithManager.Front.Receiver.SetActive(true);
			}
		}

		public void OnReinforce()
		{
			BlacksmithManager.State.WorkType = WorkType.Reinforce;
		}
	}
}
