using Asset;
using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// Asset loader for the file named "blacksmith", with no extra loading logic.
	/// </summary>
	public class BlacksmithParts : PartsLoader
	{
		public override string FileName
		{
			get
			{
				return "blacksmith";
			}
		}
	}
}
