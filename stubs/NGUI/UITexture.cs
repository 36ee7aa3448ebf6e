// Stand-in for NGUI's UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	protected Texture pMainTexture;

	public Texture mainTexture
	{
		get { return pMainTexture; }
		set { pMainTexture = value; }
	}

	/// <summary>
	/// Takes the size of the texture.
	/// </summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (pMainTexture != null && pMainTexture.width > 0 && pMainTexture.height > 0)
		{
			SetDimensions(pMainTexture.width, pMainTexture.height);
		}
	}
}
