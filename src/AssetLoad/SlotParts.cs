/*
 * Points the loader at the slot screen's single fixed bundle, "slot".
 */
namespace AssetLoad
{
	/// <summary>
	/// Slotパーツ（ガチャ）
	/// </summary>
	public class SlotParts : PartsLoader
	{
		public SlotParts()
		{
		}

		public override string FileName
		{
			get { return "slot"; }
		}
	}
}
