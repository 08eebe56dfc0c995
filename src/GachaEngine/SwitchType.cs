namespace GachaEngine
{
	/// <summary>
	/// The animator state that a gacha panel plays when it changes (GachaSwitch.SwitchMotion).
	/// </summary>
	public enum SwitchType
	{
		Show,
		Hide,
		LeftIn,
		LeftOut,
		RightIn,
		RightOut,
	}
}
