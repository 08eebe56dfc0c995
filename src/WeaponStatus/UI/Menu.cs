/*
 * Left menu with favourite, assistant, zoom, Ridy and voice buttons. Favourite and assistant
 * changes run as API request coroutines stored in enumerator. OnFavorite and OnAssistant step each
 * once, and Update steps the rest. SetActive(false) is deferred while a request is pending, and
 * Update then does the hide when the request finishes.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

namespace WeaponStatus.UI
{
	/// <summary>
	/// 左側メニュー.
	/// </summary>
	public class Menu : MonoBehaviour
	{

		[SerializeField]
		Sprite[]				favoriteSprites		= null;

		[SerializeField]
		Sprite[]				assistantSprites	= null;

		[SerializeField]
		Image					favoriteImage		= null;
		
		[SerializeField]
		Image					assistantImage		= null;
		
		[SerializeField]
		Global.UI.ButtonEvent	assistantButton		= null;


		/// <summary>
		/// Holds one request at a time. Starting a new request replaces it, so only the latest one
		/// keeps being stepped.
		/// </summary>
		IEnumerator				enumerator;
		bool					isFavorite;
		/// <summary>
		/// Set by SetActive(false) while a request runs; Update reads it when the request ends.
		/// </summary>
		bool					hidePending;


		/// <summary>
		/// Hiding waits until a pending request coroutine finishes, so its loading overlay and
		/// state update still run.
		/// </summary>
		public void SetActive (bool value)
		{
			// If the object were deactivated now, Update would stop and the request would never be
			// stepped again, leaving the loading overlay shown.
			hidePending = ! value && enumerator != null;
			if (hidePending) {
				return;
			}
			this.gameObject.SetActive(value);
			if (! value) {
				enumerator = null;
			}
		}

		public void SetFavorite (bool value)
		{
			isFavorite = value;
			// Sprite 0 is the favourite look and sprite 1 the plain one. The same layout is used
			// for assistantSprites.
			favoriteImage.sprite = value ? favoriteSprites[0] : favoriteSprites[1];
		}

		public void SetAssistant (bool value)
		{
			assistantButton.SetTaboo(value);
			assistantImage.sprite = value ? assistantSprites[0] : assistantSprites[1];
		}

		public void OnZoom ()
		{
			StatusManager.SendEvent(Task.EventKey.Picture);
		}

		public void OnRidy ()
		{
			StatusManager.SendEvent(Task.EventKey.Ridy);
		}

		public void PlayVoice ()
		{
			var weapon = StatusManager.Data.CurrentWeapon;
			if (weapon != null) {
				int windId = 3;
				// The second argument to WeaponVoice.Play is fixed at 3 for this button.
				Nordatro.WeaponVoice.Play(weapon.id, windId);
			}	
		}

		public void OnFavorite ()
		{
			this.enumerator = SetFavorite(StatusManager.Data.UserWeapon.id, ! isFavorite);
			// The first step runs at once, so the loading overlay and the API call start in the
			// same frame as the tap.
			this.enumerator.MoveNext();
		}

		IEnumerator SetFavorite (int id, bool favorite)
		{
			Nordatro.SceneFront.TryShowLoading(true ,true);

			bool isApi = true;
			ApiCall.FavoriteUserWeapon(id, favorite, (rs) => { isApi = false; });
			while (isApi) { yield return null	; }

			SetFavorite(favorite);
			StatusManager.Data.UserWeapon.favorite = favorite;
			// The deck's cached copy is updated only if it holds this id; otherwise only
			// StatusManager.Data changes.
			if (DeckManager.userWeapons.ContainsKey(id)) {
				DeckManager.userWeapons[id].userWeapon.favorite = favorite;
				DeckManager.UpdateUserWeapon(DeckManager.userWeapons[id].userWeapon);
			}

			Nordatro.SceneFront.TryShowLoading(false ,true);
		}

		public void OnAssistant ()
		{
			var weapon = StatusManager.Data.UserWeapon.weapon;
			string message = string.Format("「{0}」を\n秘書魔剣にしますか？", weapon.name);

			// The request starts only after the player confirms in the dialog. Cancelling leaves
			// everything as it was.
			Nordatro.SceneFront.TryShowSelect(message, (submit) => {
				if (submit) {
					Nordatro.WeaponVoice.Play(weapon.id, 8);
					this.enumerator = SetAssistant(StatusManager.Data.UserWeapon.id);
					this.enumerator.MoveNext();
				}
			});
		}

		IEnumerator SetAssistant (int id)
		{
			Nordatro.SceneFront.TryShowLoading(true ,true);

			bool isApi = true;
			ApiCall.UpdateLeaderUserWeapon(id, (rs) => { isApi = false; });
			while (isApi) { yield return null	; }

			// After the request, this weapon is marked as the assistant both on the button and in
			// GameData.
			SetAssistant(true);
			Nordatro.GameData.SetAssistantUserWeapon(StatusManager.Data.UserWeapon);

			Nordatro.SceneFront.TryShowLoading(false ,true);
		}
		

		/// <summary>
		/// Steps the stored request once per frame. When it finishes, the deferred hide is applied,
		/// if one was asked for.
		/// </summary>
		void Update ()
		{
			if (enumerator != null) {
				if (! enumerator.MoveNext()) {
					enumerator = null;
					if (hidePending) {
						hidePending = false;
						this.gameObject.SetActive(false);
					}
				}
			}
		}

	}
}
