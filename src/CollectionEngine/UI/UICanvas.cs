/*
 * The header and overlay controls of the collection screen. It toggles the topic path and buttons,
 * sets the title and change-button sprite per list type, and routes the sort, change and back
 * buttons by the current state. SortButton opens the menu for whichever list state is active, and
 * ChangeButton sends the event that switches to the other list.
 */
using UnityEngine;

namespace CollectionEngine.UI
{
	public class UICanvas : MonoBehaviour
	{
		[SerializeField] WeaponMenu weaponMenu;
		[SerializeField] JobMenu jobMenu;
		[SerializeField] GameObject topicPath;
		[SerializeField] GameObject sortButton;
		[SerializeField] GameObject backButton;
		[SerializeField] UnityEngine.UI.Image changeButton;
		[SerializeField] UnityEngine.UI.Text topicPathName;
		[SerializeField] Sprite weaponChange;
		[SerializeField] Sprite jobChange;
		[SerializeField] CollectionMenu menu;
		[SerializeField] WeaponScroll weaponList;
		[SerializeField] UnityEngine.UI.RawImage background;
		[SerializeField] UnityEngine.UI.Text message;

		public WeaponMenu WeaponMenu { get { return weaponMenu; } }
		public JobMenu JobMenu { get { return jobMenu; } }
		public CollectionMenu Menu { get { return menu; } }
		/// <summary>
		/// The weapon rows of the depot screen.
		/// </summary>
		public WeaponScroll WeaponList { get { return weaponList; } }

		public void EnableBackground(bool value) { background.gameObject.SetActive(value); }

		/// <summary>
		/// Shows the background material with its own texture, as loaded by the asset.
		/// </summary>
		public void SetBackground(Material material)
		{
			background.material = material;
			// A null material clears the texture as well.
			background.texture = material != null ? material.mainTexture : null;
		}

		public void SetMessage(string text) { message.text = text; }

		//--- Public ---
		public void SortButton()
		{
			if (CollectionScene.State.IsWeapon) weaponMenu.SetActive(true);
			if (CollectionScene.State.IsJob) jobMenu.SetActive(true);
		}

		public void SetActive(bool value)
		{
			topicPath.SetActive(value);
			sortButton.SetActive(value);
			backButton.SetActive(value);
			changeButton.gameObject.SetActive(value);
			// The title is cleared on every toggle, so SetButtonType must follow SetActive(true)
			// for the title to show.
			topicPathName.text = string.Empty;
		}

		public void SetButtonType(Task.CollectionType type)
		{
			if(type == Task.CollectionType.Weapon)
			{
				// Each list shows the sprite for switching to the other list, so the weapon list
				// gets jobChange.
				changeButton.sprite = jobChange;
				topicPathName.text = "魔剣図鑑";
			}
			if (type == Task.CollectionType.Job)
			{
				changeButton.sprite = weaponChange;
				topicPathName.text = "ソウル図鑑";
			}
			changeButton.SetNativeSize();
		}

		public void ChangeButton()
		{
			var state = CollectionScene.State;
			if (state.IsWeapon) state.SendEvent(Task.SendKey.JobList);
			if (state.IsJob) state.SendEvent(Task.SendKey.WeaponList);
		}

		/// <summary>
		/// Sends the Home event through the scene manager.
		/// </summary>
		public void BackButton() { Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home); }
	}
}
