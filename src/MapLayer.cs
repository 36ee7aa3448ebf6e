/*
 * Wraps the sibling UITexture of a map layer: it assigns the texture, size and rectangle, shows or
 * hides the layer's GameObject and tints it for a shadowed look. Every setter goes through the
 * cached layer property and does nothing when no UITexture is found.
 */
using UnityEngine;


[RequireComponent(typeof(UITexture))]
public class MapLayer : MonoBehaviour
{
	protected UITexture pLayer;
	
	/// <summary>
	/// Looks the UITexture up once and keeps it in pLayer for later calls.
	/// </summary>
	public UITexture layer { get { if (null == pLayer) { pLayer = GetComponent<UITexture>(); } return pLayer; } }
	/// <summary>
	/// A layer counts as initialized once a texture has been assigned, and each read also logs the
	/// result.
	/// </summary>
	public bool initialized { get { Debugger.Log(">> MapLayer >> name="+this.transform.name+" : initialized="+(layer.mainTexture != null) ); return (layer.mainTexture != null); } }
	public void setLayer(Texture2D texture)
	{
		if (layer == null) { return; }
		
		layer.mainTexture = texture;
		layer.MakePixelPerfect();
	}
	public void setLayerSize(int width, int height)
	{
		if (layer == null) { return; }
		
		layer.width = width;
		layer.height= height;
	}
	public Rect layerRect()
	{
		if (layer == null) { return (new Rect ()); }
		
		return (new Rect(0,0, layer.width, layer.height));
	}
	public void setLayerRect(int left, int top, int width, int height)
	{
		if (layer == null) { return; }
		
		layer.SetRect(left, top, width, height);
	}
	public void setLayerRect(Rect rect)
	{
		setLayerRect((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height);
	}
	public void show(bool show = true)
	{
		Debugger.Log(
			string.Format(">> MapLayer >> show : layer={0}, show={1}",
			this.transform.name, show)
		);
		this.gameObject.SetActive(show);
	}
	public bool visible()
	{
		return (this.gameObject.activeSelf);
	}
	public void setShadowed(bool enable)
	{
		if (layer == null) { return; }
		layer.color = (enable ? Preferences.shadowLayerColor : Color.white);
	}
}
