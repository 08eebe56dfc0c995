namespace CollectionEngine.UI
{
	/// <summary>
	/// A row of the weapon book's scroll: shown with one slice of the weapons (CollectionData.SliceWeapons).
	/// </summary>
	public interface IWeaponScrollItem
	{
		void Setup(UnitData data);
	}
}
