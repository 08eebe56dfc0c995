/*
 * Drives the popup for using an item on a weapon. Setup or SkillSetup shows the use, cancel,
 * separator and current-count objects and hides OK, and ItemListMaker then fills WeaponName and
 * Count. Execute sends the use request. SetupFinish or SkillSetupFinish then flips the same
 * objects so only OK shows, with the consumed message. The plain path uses titleLabelSprite and
 * the confirm or consume sprites, while the skill path uses the skill sprites.
 */
using UnityEngine;
using Nordatro;

namespace ItemListEngine
{
	public class UIConfirm : MonoBehaviour
	{
		private const string confirmMessage = "text_item_key_confirm"; 
		private const string consumedMessage = "text_item_key_consumed";
		private const string skillConfirmMessage = "text_item_skillkey_confirm"; 
		private const string skillConsumedMessage = "text_item_skillkey_done"; 
		private const string titleLabel = "label_key_reduplicate";
		private const string skillTitleLabel = "label_key_skilllv";

		[SerializeField]
		GameObject OkButtonObject = null;
		[SerializeField]
		GameObject ngButtonObject = null;
		[SerializeField]
		GameObject useButtonObject = null;
		[SerializeField]
		GameObject separatorObject = null;
		[SerializeField]
		GameObject currentCountObject = null;
		[SerializeField]
		UI2DSprite titleSprite = null;
		[SerializeField]
		UILabel count = null;
		[SerializeField]
		UILabel nextCount = null;
		[SerializeField]
		UILabel weaponName = null;
		[SerializeField]
		UI2DSprite messageSprite = null;
		[SerializeField]
		GameObject confirmCamera = null;
		[SerializeField]
		Sprite titleLabelSprite = null;
		[SerializeField]
		Sprite skillLabelSprite = null;
		[SerializeField]
		Sprite confirmMessageSprite = null;
		[SerializeField]
		Sprite consumeMessageSprite = null;
		[SerializeField]
		Sprite skillConfirmMessageSprite = null;
		[SerializeField]
		Sprite skillConsumeMessageSprite = null;

		public string WeaponName { set { weaponName.text = value; } }

		/// <summary>
		/// Shows the current value and the next one: a value of 3 shows "3" and "4".
		/// </summary>
		public int Count 
		{
			set
			{
				count.text = value.ToString();
				nextCount.text = (value + 1).ToString();
			}
		}

		/// <summary>
		/// Always sets the plain title sprite; true picks the confirm message sprite and false the
		/// consumed one.
		/// </summary>
		public bool IsConfirm
		{
			set
			{
				titleSprite.sprite2D = titleLabelSprite;
				if (value)
				{
					messageSprite.sprite2D = confirmMessageSprite;
				}
				else
				{
					messageSprite.sprite2D = consumeMessageSprite;
				}
			}
		}

		public bool IsSkillConfirm
		{
			set
			{
				titleSprite.sprite2D = skillLabelSprite;
				if (value)
				{
					messageSprite.sprite2D = skillConfirmMessageSprite;
				}
				else
				{
					messageSprite.sprite2D = skillConsumeMessageSprite;
				}
			}
		}

		public void CameraEnable(bool value)
		{
			confirmCamera.SetActive(value);
		}

		public void Setup()
		{
			useButtonObject.SetActive(true);
			// Only Setup calls SetTaboo(false) on the use button here; SkillSetup does not touch
			// it.
			useButtonObject.GetComponent<Global.UI.ButtonEvent>().SetTaboo(false);
			ngButtonObject.SetActive(true);
			separatorObject.SetActive(true);
			currentCountObject.SetActive(true);
			OkButtonObject.SetActive(false);
			IsConfirm = true;
		}

		public void SkillSetup()
		{
			useButtonObject.SetActive(true);
			ngButtonObject.SetActive(true);
			separatorObject.SetActive(true);
			currentCountObject.SetActive(true);
			OkButtonObject.SetActive(false);
			IsSkillConfirm = true;
		}

		public void SetupFinish()
		{
			IsConfirm = false;
			useButtonObject.SetActive(false);
			ngButtonObject.SetActive(false);
			separatorObject.SetActive(false);
			currentCountObject.SetActive(false);
			OkButtonObject.SetActive(true);
		}

		public void SkillSetupFinish()
		{
			IsSkillConfirm = false;
			useButtonObject.SetActive(false);
			ngButtonObject.SetActive(false);
			separatorObject.SetActive(false);
			currentCountObject.SetActive(false);
			OkButtonObject.SetActive(true);
		}

		public void Execute(int itemId, int userWeaponId)
		{
			// アイテム使用APIを実行
			useButtonObject.GetComponent<Global.UI.ButtonEvent>().SetTaboo(true);
			// The use button gets SetTaboo(true) before the request. The callback sends Finish,
			// replaces the stored userWeapon for the returned id with the returned user_weapon,
			// and then calls SetTaboo(false).
			ApiCall.UseItem (itemId, userWeaponId, (v) =>
			                 {
				SingletonMonoBehaviour<ItemListSceneManager>.Instance.SendEvent(ItemListSceneManager.SceneSendKey.Finish);
				DeckManager.userWeapons [v.user_weapon.id].userWeapon = v.user_weapon;
				useButtonObject.GetComponent<Global.UI.ButtonEvent>().SetTaboo(false);
			});
		}
	}
}
