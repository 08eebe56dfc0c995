/*
 * Coroutine that logs in and loads the data a session needs, one request at a time. Each ApiCall
 * gets a callback that clears the local isLoad flag, and the coroutine yields every frame until
 * the flag drops. This fixes the order: login, own data, master data and the item icon bundle,
 * then the optional user items, jobs and weapons. The login callback also stores the scenario
 * version, serial visibility and tutorial popup flags.
 */
using UnityEngine;
using System.Collections;
using Common;

namespace Menu
{
public class DebugLogin :MonoBehaviour{
	public static IEnumerator Session(bool itemLoad = false,bool weaponLoad = false,bool jobLoad = false)
	{
		bool isLoad = true;

		ApiCall.Login (Nordatro.PersonalData.UUID, "iPhone", "7.0.0", (login) => {
			// A saved user code is kept; the code from the server is stored only when none has
			// been saved yet.
			if (string.IsNullOrEmpty (Nordatro.PersonalData.UserCode)) {
				Nordatro.PersonalData.UserCode = login.user_code;
			}
			Nordatro.GameData.ScenarioVersion = login.scenario_version;
			Nordatro.GameData.ShowSerialCode = login.show_serial;

			UserManager.SetPopupTutorialFlag ("tutorial_popup_chat", login.tutorial_popup_chat);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_deck", login.tutorial_popup_deck);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_gacha", login.tutorial_popup_gacha);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_item", login.tutorial_popup_item);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_link", login.tutorial_popup_link);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_login_bonus", login.tutorial_popup_login_bonus);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_multi", login.tutorial_popup_multi);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_reinforce", login.tutorial_popup_reinforce);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_repair", login.tutorial_popup_repair);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_serial", login.tutorial_popup_serial);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_supply", login.tutorial_popup_supply);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_guild", login.tutorial_popup_guild);
			UserManager.SetPopupTutorialFlag ("tutorial_popup_pvp", login.tutorial_popup_pvp);

			Nordatro.AppToken.TokenSend = true;
			isLoad = false;
		});
		while (isLoad) {
			yield return null;
		}

		isLoad = true;
		ApiCall.GetMyData ((mydata) => {
			UserManager.SetMyData (mydata);
			isLoad = false;
		});
		while (isLoad) {
			yield return null;
		}

		isLoad = true;
		ApiCall.GetMasterData ((data) => {
			Nordatro.MasterData.Set (data);
			isLoad = false;
		});
		while (isLoad) {
			yield return null;
		}

		AssetLoad.ItemIcon itemIcon = new AssetLoad.ItemIcon();
		var itemBundle = itemIcon.LoadBundle();
		// The bundle enumerator is advanced by hand, with one frame yielded per step, so any
		// values it yields are not waited on.
		while(itemBundle.MoveNext())
		{
			yield return null;
		}

		if(itemLoad)
		{
			isLoad = true;
			ApiCall.GetUserItems ((results) => {
				foreach (var item in results.user_items) {
					UserManager.SetItem (item.item_id, item.quantity);
				}

				isLoad = false;

				FileLog.Debug.Log ("item data download finished!");
			});

			while(isLoad)
			{
				yield return null;
			}
		}

		if(jobLoad)
		{
			isLoad = true;
			ApiCall.GetUserJobs((results) => {

				foreach(var job in results.user_jobs)
				{
					// Entries are assigned by id instead of added, and the collection is not
					// cleared first.
					DeckManager.userJobs[job.id] = new ClientJob(job);
				}

				isLoad = false;

				FileLog.Debug.Log ("job data download finished!");
			});

			while(isLoad)
			{
				yield return null;
			}
		}

		if(weaponLoad)
		{
			isLoad = true;
			ApiCall.GetUserWeapons((results) => {
				foreach(var weapon in results.user_weapons)
				{
					DeckManager.userWeapons[weapon.id] = new ClientWeapon(weapon);
				}

				isLoad = false;
				
				FileLog.Debug.Log ("weapon data download finished!");
			});

			while(isLoad)
			{
				yield return null;
			}
		}
	}
}
}
