// Stand-in for NGUI's UIBasicSprite: the common base of sprites and textures (a widget showing an
// image, which can be flipped).
public class UIBasicSprite : UIWidget
{
	public enum Flip
	{
		Nothing,
		Horizontally,
	}

	protected Flip pFlip = Flip.Nothing;

	public Flip flip
	{
		get { return pFlip; }
		set { pFlip = value; }
	}
}
