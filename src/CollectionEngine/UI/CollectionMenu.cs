/*
 * Drives the collection screen's top menu. It picks the header image by sprite name and sets the
 * change and storage button sprites from the list type and state. Its handlers send events to the
 * scene state or open the weapon or job sort menu, and they treat the storage state like the
 * weapon list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CollectionEngine.UI
{
	public class CollectionMenu : MonoBehaviour
	{
		[SerializeField]
		private Image headerImage;
		[SerializeField]
		private Image changeButton;
		[SerializeField]
		private Image storageButton;
		[SerializeField, Space(10)]
		private Sprite weaponChange;
		[SerializeField]
		private Sprite jobChange;
		[SerializeField]
		private Sprite[] storageSprites;
		[SerializeField]
		private Sprite[] headerSprites;

		public void SetActive(bool value) { gameObject.SetActive(value); }

		public void SetHeader(string name)
		{
			// If no sprite has the given name, the header is hidden instead of showing an empty
			// image.
			headerImage.sprite = System.Array.Find(headerSprites, s => s.name == name);
			if (headerImage.sprite != null)
			{
				headerImage.enabled = true;
				headerImage.SetNativeSize();
			}
			else headerImage.enabled = false;
		}

		public void EnableStorageButton(bool value)
		{
			storageButton.gameObject.SetActive(value);
			if (value)
			{
				// Sprite index 1 shows in the storage state and index 0 otherwise, so
				// storageSprites needs at least two entries.
				if (CollectionScene.State.IsStorage) storageButton.sprite = storageSprites[1];
				else storageButton.sprite = storageSprites[0];
				storageButton.SetNativeSize();
			}
		}

		public void SortButton()
		{
			if (CollectionScene.State.IsWeapon || CollectionScene.State.IsStorage)
				CollectionScene.Front.WeaponMenu.Show();
			if (CollectionScene.State.IsJob)
				CollectionScene.Front.JobMenu.Show();
		}

		public void SetButtonType(Task.CollectionType type)
		{
			// The button shows the list it switches to: the weapon list gets the job sprite and
			// the job list gets the weapon sprite.
			if (type == Task.CollectionType.Weapon) changeButton.sprite = jobChange;
			if (type == Task.CollectionType.Job) changeButton.sprite = weaponChange;
			changeButton.SetNativeSize();
		}

		public void ChangeButton()
		{
			var state = CollectionScene.State;
			if (state.IsWeapon || state.IsStorage) state.SendEvent(Task.SendKey.JobList);
			if (state.IsJob) state.SendEvent(Task.SendKey.WeaponList);
		}

		public void StorageButton()
		{
			var state = CollectionScene.State;
			// In the storage state the same button submits; in any other state it enters storage.
			if (state.IsStorage) state.SendEvent(Task.SendKey.Submit);
			else state.SendEvent(Task.SendKey.Storage);
		}

		public void BackButton()
		{
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
		}
	}
}
