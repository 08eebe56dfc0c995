// Stand-in for the NGUI plug-in: UIDrawCall, here only its clipping modes.
public class UIDrawCall
{
	public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }
}
