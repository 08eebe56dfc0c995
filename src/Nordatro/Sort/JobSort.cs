/*
 * Holds the job list's element and weapon type filters, sort order, view mode, reverse flag and
 * two weapon ids. Clear sets the filters to None, the order to Number, the view to Level, the ids
 * to zero and reverse to true, and Copy duplicates every field.
 */
namespace Nordatro.Sort
{
	public class JobSort
	{
		public enum Order
		{
			Number,
			Level,
			Class,
			Skill,
			Kana,
			Get,
			Good,
		}

		public ElementType element;
		public WeaponType type;
		public Order order;
		public int weaponElementId;
		public int weaponTypeId;
		public JobView view = JobView.Level;
		public bool reverse = true;

		/// <summary>
		/// Only the weapon's element and type ids are kept, not the weapon itself.
		/// </summary>
		public void SetWeapon(Model.Weapon weapon)
		{
			weaponElementId = weapon.element_id;
			weaponTypeId = weapon.weapon_type_id;
		}

		public void Clear()
		{
			element = ElementType.None;
			type = WeaponType.None;
			order = Order.Number;
			view = JobView.Level;
			weaponElementId = 0;
			weaponTypeId = 0;
			reverse = true;
		}

		public JobSort Copy()
		{
			JobSort result = new JobSort();
			result.element = element;
			result.type = type;
			result.order = order;
			result.view = view;
			result.weaponElementId = weaponElementId;
			result.weaponTypeId = weaponTypeId;
			result.reverse = reverse;
			return result;
		}

	}
}
