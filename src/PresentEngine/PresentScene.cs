/*
 * Root controller of the present list screen. LoadStart requests the user's gifts, and ShowList
 * builds one row per gift, keyed by gift id in presentObjects. ReceiveAction and BulkReceiveAction
 * set receivedUserGift or allReceived before calling the API. ShowReceiveResult then opens the
 * result window, and CloseReceiveResult removes the claimed rows according to those two fields and
 * resets them. SetEnable(false), which BackToHome calls, destroys every row before the scene is
 * left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using Global;
using Global.UI;
using Model;
using Data = Nordatro.Data;

namespace PresentEngine
{
	public class PresentScene : SingletonMonoBehaviour<PresentScene>, ISceneRootEnable
	{
		[SerializeField] private GameObject cameraObject;
		[SerializeField] private UIGrid uiGrid = null;
		[SerializeField] private UIScrollView uiScrollView;
		[SerializeField] private Prefab presentPrefab = null;
		[SerializeField] private ReceiveResultWindow receiveResultWindow = null;
		[SerializeField] private UIButton bulkReceiveButton;
		[SerializeField] private GameObject container = null;

		/// <summary>
		/// Maps gift id to its row object. ShowList uses Add, so a duplicate id in one response
		/// throws, and rows from an earlier load must be cleared first.
		/// </summary>
		private Dictionary<int, GameObject> presentObjects = new Dictionary<int, GameObject>();

		public UserGift receivedUserGift {
			get;
			set;
		}

		/// <summary>
		/// True while a bulk receive is in progress or its result is on screen;
		/// ReceiveResultWindow.Show reads it and DestroyReceivedObjects clears it.
		/// </summary>
		public bool allReceived {
			get;
			set;
		}

		/// <summary>
		/// Counts the listed rows whose gift is not marked important; these are the rows CleanUp
		/// removes after a bulk receive.
		/// </summary>
		public int UnimportantPresentCount {
			get {
				int count = 0;
				foreach (GameObject uiObject in presentObjects.Values)
				{
					if (!uiObject.GetComponent<Present>().UserGift.important) {
						count++;
					}
				}
				return count;
			}
		}

		public bool IsReady {
			get {
				return true;
			}
		}

		/// <summary>
		/// Shows the loading overlay; ShowList hides it again when the gift list arrives.
		/// </summary>
		public void LoadStart()
		{
			Setting.SetFPS(30);
			SceneFront.TryShowLoading(true, true);
			ApiCall.GetUserGifts(ShowList);
		}

		public void SetEnable(bool value)
		{
			if(value) {
				// Hides any result window left open and updates the shared header for this screen.
				Setting.SetFPS(20);
				receiveResultWindow.Hide();
				SingletonMonoBehaviour<Manager>.TryAction((Manager manager) => {
					manager.HeaderButton.ActiveLabel(HeaderLabel.Present);
					manager.HeaderText.SetTips(Data.HeaderTips.Present);
				});
			} else {
				DestroyAllPresents();
			}
			container.SetActive(value);
			cameraObject.SetActive(value);
			// Applies on both enable and disable; ShowList turns the button back on only when at
			// least one gift was listed.
			bulkReceiveButton.isEnabled = false;
		}

		public void ShowList(UserGiftList userGiftList)
		{
			foreach(UserGift userGift in userGiftList.user_gifts) {
				GameObject obj = presentPrefab.CloneAsChildren(uiGrid.transform, CloneMode.FollowParent);
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				// Lets a drag on a row scroll the list.
				obj.GetComponent<UIDragScrollView>().scrollView = uiScrollView;
				presentObjects.Add(userGift.id, obj);
				Present present = obj.GetComponent<Present>();
				present.Setup(userGift);
			}
			// Lays out all the new rows in one pass and resets the scroll position.
			uiGrid.Reposition();
			uiScrollView.ResetPosition();
			// With no gifts, the notice's confirm callback is BackToHome, so the player leaves the
			// scene.
			if(presentObjects.Count > 0) {
				bulkReceiveButton.isEnabled = true;
			} else {
				ShowNoPresentDialogue();
			}
			SceneFront.TryShowLoading(false, true);
		}

		public void ShowReceiveResult(ReceiveGiftResult result)
		{
			receiveResultWindow.Show(result);
		}

		public void CloseReceiveResult()
		{
			DestroyReceivedObjects();
			receiveResultWindow.Hide();
			if(presentObjects.Count == 0) {
				ShowNoPresentDialogue();
			}
		}

		public void DestroyReceivedObjects()
		{
			// After a bulk receive, only non-important rows are removed. After a single receive,
			// only the row whose id matches receivedUserGift is removed, if it is still listed, so
			// receivedUserGift must be non-null on that path.
			if (allReceived) {
				CleanUp();
			} else if (presentObjects.ContainsKey(receivedUserGift.id)) {
				int id = receivedUserGift.id;
				GameObject uiObject = presentObjects[id];
				presentObjects.Remove(id);
				uiGrid.RemoveChild(uiObject.transform);
				Destroy(uiObject);
			}
			// Both markers are reset so the next receive starts with no leftover state.
			allReceived = false;
			receivedUserGift = null;
			if(presentObjects.Count == 0) {
				bulkReceiveButton.isEnabled = false;
			}
		}

		private void ShowNoPresentDialogue()
		{
			// Shows the dialog only when the SceneFront singleton exists.
			if(SingletonMonoBehaviour<SceneFront>.Instance != null) {
				SceneFront.TryShowConfirm("受け取れるプレゼントがありません", BackToHome);
			}
		}

		public void BackToHome()
		{
			// Disabling destroys all rows, so the next visit rebuilds the list from the API.
			SingletonMonoBehaviour<PresentScene>.Instance.SetEnable(false);
			SingletonMonoBehaviour<SceneManager>.Instance.SendEvent(SceneSendKey.Home);
		}

		private void CleanUp()
		{
			// Keys are collected and removed after the loop, because removing from a Dictionary
			// while enumerating its Values throws.
			List<int> destroyKeys = new List<int>();
			foreach (GameObject uiObject in presentObjects.Values) {
				Present present = uiObject.GetComponent<Present>();
				if (present != null && !present.UserGift.important) {
					DestroyPresent(uiObject);
					destroyKeys.Add(present.UserGift.id);
				}
			}
			foreach(int key in destroyKeys) {
				presentObjects.Remove(key);
			}
			destroyKeys.Clear();
			StartCoroutine(Reposition());
		}

		IEnumerator Reposition()
		{
			// Destroy takes effect at the end of the frame, so the layout runs after a short
			// delay, once the removed rows are gone.
			yield return new WaitForSeconds(0.1f);
			uiScrollView.ResetPosition();
			uiGrid.Reposition();
		}

		private void DestroyAllPresents()
		{
			foreach (GameObject uiObject in presentObjects.Values) {
				DestroyPresent(uiObject);
			}
			// Cleared after the loop, because the loop only destroys objects and leaves the
			// dictionary unchanged.
			presentObjects.Clear();
		}

		private void DestroyPresent(GameObject obj)
		{
			uiGrid.RemoveChild(obj.transform);
			Destroy(obj);
		}
	}
}
