/// <summary>
/// A shared texture held by reference count: each holder retains it once and releases it once.
/// </summary>
public interface IMakenTexture : RMakenTexture
{
	void Retain();
	void Release();
}
