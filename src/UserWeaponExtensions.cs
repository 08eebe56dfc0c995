using Model;
using Nordatro;

public static class UserWeaponExtensions
{
	/// <summary>武器が取得できない場合にマスターデータから取得を試みる</summary>
	public static Weapon TryGetWeapon(this UserWeapon userWeapon)
	{
		return null != userWeapon.weapon ? userWeapon.weapon : MasterData.GetWeapon(userWeapon.weapon_id);
	}

	/// <summary>HPの割合 (0 to 1); 0 when there is no maximum.</summary>
	public static float HpRate(this UserWeapon userWeapon)
	{
		return 0 < userWeapon.max_hp ? (float)userWeapon.hp / userWeapon.max_hp : 0f;
	}

	/// <summary>MPの割合 (0 to 1); 0 when there is no maximum.</summary>
	public static float MpRate(this UserWeapon userWeapon)
	{
		return 0 < userWeapon.max_mp ? (float)userWeapon.mp / userWeapon.max_mp : 0f;
	}

	/// <summary>破損表示か (see WeaponHealth.HpWarning)</summary>
	public static bool IsBreak(this UserWeapon userWeapon)
	{
		return WeaponHealth.HpWarning(userWeapon.HpRate());
	}

	/// <summary>補給で回復するMP; 0 when the MP is full.</summary>
	public static int SupplyCost(this UserWeapon userWeapon)
	{
		return System.Math.Max(0, userWeapon.max_mp - userWeapon.mp);
	}

	/// <summary>素材を装着: into the first empty slot, else added after the others.</summary>
	public static void EquipUserMaterial(this UserWeapon userWeapon, UserMaterial material)
	{
		var list = new System.Collections.Generic.List<UserMaterial>(userWeapon.user_materials ?? new UserMaterial[0]);
		var index = list.FindIndex(m => m == null);
		if (index < 0) list.Add(material);
		else list[index] = material;
		userWeapon.user_materials = list.ToArray();
	}

	/// <summary>素材を外す: the material with that user material id leaves the weapon.</summary>
	public static void RemoveUserMaterial(this UserWeapon userWeapon, int userMaterialId)
	{
		if (userWeapon.user_materials == null) return;
		userWeapon.user_materials = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(userWeapon.user_materials, m => m == null || m.id != userMaterialId));
	}
}
