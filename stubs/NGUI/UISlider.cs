// Stand-in for the NGUI plug-in: UISlider, a progress bar the player drags; it holds and reports its value.
public class UISlider : UIProgressBar
{
}
