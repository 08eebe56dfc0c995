/// <summary>
/// An image that its holder gives back with Release when done with it.
/// </summary>
public interface INordatroImage
{
	void Release();
}
