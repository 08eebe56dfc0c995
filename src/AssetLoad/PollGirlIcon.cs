/*
 * Points the loader at one fixed bundle, "poll-girl-icon", for the poll screen.
 */
namespace AssetLoad
{
	/// <summary>
	/// アンケート時の女の子アイコンのロード
	/// </summary>
	public class PollGirlIcon : PartsLoader
	{
		public PollGirlIcon()
		{
		}

		public override string FileName
		{
			get { return "poll-girl-icon"; }
		}
	}
}
