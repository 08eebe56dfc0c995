using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// バンドル読み込み終了時処理; the bundle is null when it could not be created.
	/// </summary>
	public delegate void LoadEventHandler( AssetBundle bundle );
}
