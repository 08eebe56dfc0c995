/*
 * Loads the room's stamp textures from one fixed "room-stamp" bundle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// ルームで使用するスタンプの読み込み
	/// </summary>
	public class RoomStamp : PartsLoader
	{
		public RoomStamp()
		{
		}

		public override string FileName
		{
			get { return "room-stamp"; }
		}

		public IEnumerator<Texture2D> LoadStampAsync(int id)
		{
			// The id is padded to at least three digits, so stamp 7 reads "stamp_multi_007".
			return LoadTextureAsync("stamp_multi_" + id.ToString("000"));
		}
	}
}
