/// <summary>
/// An image fetched from a URL, held until Release.
/// </summary>
public interface IMakenImage : RMakenImage, INordatroImage
{
}
