/*
 * Refreshes the weapon and job collections in DeckManager: each loader empties its collection,
 * lowers its FlagManager loaded flag and requests the list through ApiCall, and the callback fills
 * the collection keyed by record id before raising the flag again, so code polling the flag sees
 * only a complete set.
 */
using Common;
using Maken = Nordatro;
using ReinforceEngine;
using Menu;
using Model;
using Debug = FileLog.Debug;

/// <summary>
/// データロードを行う
/// </summary>
public class DataLoad
{
	/// <summary>
	/// 魔剣一覧データ取得
	/// </summary>
	public static void LoadUserWeapons()
	{
		DeckManager.userWeapons.Clear();
		FlagManager.IsUserWeaponLoaded = false;
		
		if (DeckManager.userWeapons.Count == 0)
		{
			ApiCall.GetUserWeapons(UserWeaponApi);
		}
	}

	/// <summary>
	/// 勇者一覧データ取得
	/// </summary>
	public static void LoadUserJobs()
	{
		DeckManager.userJobs.Clear();
		FlagManager.IsUserJobLoaded = false;
	
		ApiCall.GetUserJobs(UserJobApi);
	}

	/// <summary>
	/// 魔剣情報API通信
	/// </summary>
	static void UserWeaponApi(UserWeaponList weapons)
	{
		foreach (UserWeapon userWeapon in weapons.user_weapons)
		{
			var clientUserWeapon = new ClientWeapon(userWeapon);

			DeckManager.userWeapons.Add(userWeapon.id, clientUserWeapon);
		}

		// Weapon textures are loaded only when a reinforce scene manager exists and is in its
		// "DataLoad" state, and only after the new weapons are in the collection.
		Maken.SingletonMonoBehaviour<ReinforceSceneManager>.TryAction(manager =>
		{
			if(manager.CurrentStatus == "DataLoad")
			{
				Maken.SingletonMonoBehaviour<ReinforceMaker>.Instance.LoadWeaponTextures ();
			}
		});

		FlagManager.IsUserWeaponLoaded = true;
	}

	/// <summary>
	/// 勇者情報API通信
	/// </summary>
	static void UserJobApi(UserJobList jobs)
	{
		foreach (UserJob userJob in jobs.user_jobs)
		{
			var clientUserJob = new ClientJob(userJob);

			DeckManager.userJobs.Add(userJob.id, clientUserJob);
		}

		FlagManager.IsUserJobLoaded = true;
	}
}
