using UnityEngine;
using System;

namespace Utage
{
    /// <summary>
	/// ファイルアクセス開始時のフラグ
	/// </summary>
	[System.Flags]
	public enum AssetFileLoadFlags
	{
		/// <summary>
		/// Each value is one bit, so flags combine with |; Streaming | Tsv is 0x09.
		/// </summary>
		None = 0x00,
		Streaming = 0x01,
		Audio3D = 0x02,
		TextureMipmap = 0x04,
		/// <summary>
		/// テキストの場合、ロード完了時にTSVに自動で変換します
		/// </summary>
		Tsv = 0x08,

	}

	/// <summary>
	/// ファイルタイプ
	/// </summary>
	public enum AssetFileType
	{
		/// <summary>
		/// Text is 0, so an unset file type reads as Text.
		/// </summary>
		Text,
		Bytes,
		Texture,
		Sound,
		Csv,
		ASSET_BUNDLE,
	}

	/// <summary>
	/// アセットファイルの保存先
	/// </summary>
	public enum AssetFileStrageType
	{
		/// <summary>
		/// Web上のキャッシュバージョン
		/// </summary>
		Web,
		/// <summary>
		/// Web上のキャッシュなしのバージョン
		/// </summary>
		WebNocache,
		/// <summary>
		/// StreamingAssets上のアセットバンドル
		/// </summary>
		StreamingAssets,
		/// <summary>
		/// リソースファイル	
		/// </summary>
		Resources,
	}

	/// <summary>
	/// アセットファイルの暗号化の種類
	/// </summary>
	public enum AssetFileCryptType
	{
		/// <summary>
		/// None is 0, so an unset crypt type reads as None.
		/// </summary>
		None,
		Utage,
		Custom,
	}

	/// <summary>
	/// CSVの種類
	/// </summary>
	public enum CsvType
	{
		Csv,
		Tsv,
	}
}
