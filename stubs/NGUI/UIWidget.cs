// Stand-in for NGUI's UIWidget: a rectangle on screen with a colour and a size. It holds its state;
// nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		Center,
		Bottom,
	}

	protected Color pColor = Color.white;
	protected int pWidth = 100;
	protected int pHeight = 100;

	public Color color
	{
		get { return pColor; }
		set { pColor = value; }
	}

	public override float alpha
	{
		get { return pColor.a; }
		set { pColor.a = value; }
	}

	/// <summary>
	/// Width in pixels, never under 2 as in the widget kit.
	/// </summary>
	public int width
	{
		get { return pWidth; }
		set { pWidth = Mathf.Max(2, value); }
	}

	public int height
	{
		get { return pHeight; }
		set { pHeight = Mathf.Max(2, value); }
	}

	public Vector2 localSize
	{
		get { return new Vector2(pWidth, pHeight); }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>
	/// Places the widget on the rectangle (x, y, width, height) of its parent: the size is
	/// rounded to whole pixels, and the widget's centre goes to the rectangle's centre.
	/// </summary>
	public virtual void SetRect(float x, float y, float width, float height)
	{
		this.width = Mathf.FloorToInt(width + 0.5f);
		this.height = Mathf.FloorToInt(height + 0.5f);
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, pos.z);
	}

	/// <summary>
	/// Snaps the widget's position to whole pixels. Sprites and textures also take their image's
	/// size.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}
}
