/*
 * Points the loader at the signboard screen's single fixed bundle, "signboard".
 */
namespace AssetLoad
{
	/// <summary>
	/// 看板画面のロード
	/// </summary>
	public class SignboardParts : PartsLoader
	{
		public SignboardParts()
		{
		}

		public override string FileName
		{
			get { return "signboard"; }
		}
	}
}
