// Stand-in for NGUI's UISlider: a progress bar the user drags; the value and its events are the bar's.
public class UISlider : UIProgressBar
{
}
