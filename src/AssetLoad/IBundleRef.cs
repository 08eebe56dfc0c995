using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// 読み込み済み、または読み込み中のアセットバンドル参照
	/// </summary>
	public interface IBundleRef
	{
		string FileName { get; }

		bool IsLoading { get; }

		float Progress { get; }

		/// <summary>
		/// null while loading or marked for unload.
		/// </summary>
		AssetBundle AssetBundle { get; }
	}
}
