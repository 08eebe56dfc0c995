namespace Nordatro
{
	/// <summary>
	/// 武器の体力(HP・LP)の状態. Above half is Normal, half or less Warning, 30% or less Danger
	/// (the damaged look), nothing left Broken; a weapon without a maximum is None.
	/// </summary>
	public static class WeaponHealth
	{
		public enum Status
		{
			None,
			Normal,
			Warning,
			Danger,
			Broken,
		}

		public const float WarningRate = 0.5f;
		public const float DangerRate = 0.3f;

		public static Status HpCheck(int current, int maximum)
		{
			return Check(current, maximum);
		}

		public static Status LpCheck(int current, int maximum)
		{
			return Check(current, maximum);
		}

		/// <summary>
		/// True at Danger and below: the weapon shows its damaged picture.
		/// </summary>
		public static bool HpWarning(float rate)
		{
			return rate <= DangerRate;
		}

		static Status Check(int current, int maximum)
		{
			if (maximum <= 0) return Status.None;
			if (current <= 0) return Status.Broken;
			var rate = (float)current / maximum;
			if (rate <= DangerRate) return Status.Danger;
			if (rate <= WarningRate) return Status.Warning;
			return Status.Normal;
		}
	}
}
