/*
 * Signs in a debug session by calling the login, my-data and master-data APIs in turn, each one
 * started only after the previous callback has run, and then opens the item icon bundle. One
 * shared flag is set true before each call and cleared in its callback, and the coroutine yields
 * null every frame until that happens.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Model;


namespace Nordatro
{
	/// <summary>
	/// デバッグモードでの動作で使用する
	/// </summary>
	public class DebugLogin : MonoBehaviour
	{
		public static IEnumerator Session()
		{
			bool isLoad = true;
			ApiCall.Login(
				PersonalData.UUID,
				SystemInfo.deviceModel,
				SystemInfo.operatingSystem,
				AppVersion.VersionName,
				login =>
				{
					// An existing user code is kept; the server's code is stored only when none is
					// saved yet.
					if (string.IsNullOrEmpty(PersonalData.UserCode))
					{
						PersonalData.UserCode = login.user_code;
					}
					GameData.ScenarioVersion = login.scenario_version;
					GameData.ShowSerialCode = login.show_serial;
					{ // チュートリアルのフラグを格納する
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_chat", login.tutorial_popup_chat);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_deck", login.tutorial_popup_deck);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_gacha", login.tutorial_popup_gacha);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_item", login.tutorial_popup_item);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_link", login.tutorial_popup_link);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_login_bonus", login.tutorial_popup_login_bonus);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_multi", login.tutorial_popup_multi);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_reinforce", login.tutorial_popup_reinforce);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_repair", login.tutorial_popup_repair);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_serial", login.tutorial_popup_serial);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_supply", login.tutorial_popup_supply);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_guild", login.tutorial_popup_guild);
						Menu.UserManager.SetPopupTutorialFlag("tutorial_popup_pvp", login.tutorial_popup_pvp);
					}
					// The flag is cleared only after every login field is stored, so later steps
					// see all of them.
					AppToken.TokenSend = true;
					isLoad = false;
				});
			while (isLoad)
			{
				yield return null;
			}
			// Reset before the next call; without it the wait below would end at once.
			isLoad = true;
			ApiCall.GetMyData(mydata =>
			{
				Menu.UserManager.SetMyData(mydata);
				isLoad = false;
			});
			while (isLoad)
			{
				yield return null;
			}
			isLoad = true;
			ApiCall.GetMasterData(data =>
			{
				MasterData.Set(data);
				isLoad = false;
			});
			while (isLoad)
			{
				yield return null;
			}
			var itemIcon = new AssetLoad.ItemIcon();
			var itemBundle = itemIcon.LoadBundle();
			// The bundle enumerator is stepped by hand, one step per frame, so Session ends only
			// when the bundle is open.
			while (itemBundle.MoveNext())
			{
				yield return null;
			}
		}
	}
}
