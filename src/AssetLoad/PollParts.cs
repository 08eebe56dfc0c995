/*
 * Points the loader at the poll screen's single fixed bundle, "poll".
 */
namespace AssetLoad
{
	/// <summary>
	/// アンケートパーツ
	/// </summary>
	public class PollParts : PartsLoader
	{
		public PollParts()
		{
		}

		public override string FileName
		{
			get { return "poll"; }
		}
	}
}
