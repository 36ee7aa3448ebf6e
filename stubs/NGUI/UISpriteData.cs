// Stand-in for NGUI's UISpriteData: one sprite of an atlas, by name, with its size in pixels.
public class UISpriteData
{
	public string name = "Sprite";
	public int width = 0;
	public int height = 0;
}
