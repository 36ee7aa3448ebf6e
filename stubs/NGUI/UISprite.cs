// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas, by name.
public class UISprite : UIBasicSprite
{
	protected UIAtlas pAtlas;
	protected string pSpriteName;

	public UIAtlas atlas
	{
		get { return pAtlas; }
		set { pAtlas = value; }
	}

	public string spriteName
	{
		get { return pSpriteName; }
		set { pSpriteName = value; }
	}

	/// <summary>
	/// Takes the size of the sprite when the atlas knows it.
	/// </summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData data = (pAtlas != null) ? pAtlas.GetSprite(pSpriteName) : null;
		if (data != null && data.width > 0 && data.height > 0)
		{
			SetDimensions(data.width, data.height);
		}
	}
}
