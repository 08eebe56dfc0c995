namespace CollectionEngine.Task
{
	/// <summary>
	/// 図鑑の種類: the weapon book or the soul (job) book.
	/// </summary>
	public enum CollectionType
	{
		Weapon,
		Job,
	}
}
