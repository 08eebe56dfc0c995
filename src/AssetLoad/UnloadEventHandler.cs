namespace AssetLoad
{
	/// <summary>
	/// バンドルアンロード終了時処理
	/// </summary>
	public delegate void UnloadEventHandler();
}
