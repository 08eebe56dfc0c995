using System.Collections.Generic;
using System.Linq;

using Model;

public static class UserDeckExtensions
{
	/// <summary>
	/// Returns a 1-based position matched by id, or -1 when the weapon is not in the deck.
	/// </summary>
	public static int GetPosition(this UserDeck userDeck, UserWeapon userWeapon)
	{
		foreach (var userWeaponWithIndex in userDeck.user_weapons.Select((v, i) => new { v, i }))
		{
			if (userWeaponWithIndex.v.id == userWeapon.id)
			{
				return userWeaponWithIndex.i + 1;
			}
		}
		
		return -1;
	}

	public static bool IsEmpty(this UserDeck userDeck, int position)
	{
		// Position is 1-based: with 3 weapons, 4 is empty and 3 is not.
		return userDeck.user_weapons.Length < position;
	}

	/// <summary>
	/// A deck holding a weapon away hunting cannot be rewritten: its slots stay locked.
	/// </summary>
	public static bool IsEdit(this UserDeck userDeck)
	{
		return userDeck.user_weapons.All(uw => null == uw || !uw.hunting);
	}
}

public static class UserJobExtensions
{
	/// <summary>ジョブが取得できない場合にマスターデータから取得を試みる</summary>
	public static Job TryGetJob(this UserJob userJob)
	{
		return null != userJob.job ? userJob.job : Nordatro.MasterData.GetJob(userJob.job_id);
	}

	/// <summary>
	/// First throws when no ability matches; equal ranks keep master-data order.
	/// </summary>
	public static JobAbility GetBestElementAbility(this UserJob userJob, int elementId)
	{
		return Nordatro.MasterData.GetJob(userJob.job_id).job_abilities
			.Where(w => w.data_type == "Element" && elementId == w.data_id)
			.OrderByDescending(v => v.ability_rank.rank)
			.First();
	}

	public static JobAbility GetBestWeaponTypeAbility(this UserJob userJob, int typeId)
	{
		return Nordatro.MasterData.GetJob(userJob.job_id).job_abilities
			.Where(w => w.data_type == "WeaponType" && typeId == w.data_id)
			.OrderByDescending(v => v.ability_rank.rank)
			.First();
	}

	/// <summary>
	/// The owned job that suits the weapon best (Job.GoodValue for its element and type, then the
	/// higher level), leaving out the jobs whose job_id is in excludeJobIds (already in the deck);
	/// null when none is left.
	/// </summary>
	public static UserJob FindBestUserJob(this IEnumerable<UserJob> userJobs, Weapon weapon, int[] excludeJobIds)
	{
		var candidates = userJobs.Where(uj => uj != null && uj.TryGetJob() != null && !excludeJobIds.Contains(uj.job_id));
		if (weapon != null)
		{
			candidates = candidates.OrderByDescending(uj => uj.TryGetJob().GoodValue(weapon.element_id, weapon.weapon_type_id)).ThenByDescending(uj => uj.level);
		}
		else
		{
			candidates = candidates.OrderByDescending(uj => uj.level);
		}
		return candidates.FirstOrDefault();
	}
}
