/*
 * Registers its UITooltip with the TooltipManager. On show, it moves the tooltip text and
 * background left of their anchor by the printed text width and resizes the background to fit.
 * Start records the starting x offsets that show relies on.
 */
using UnityEngine;

public class TooltipContainer : MonoBehaviour
{
	UITooltip uiTooltip;
	void Start () 
	{
		uiTooltip = this.GetComponent<UITooltip>(); 

		MonoSingleton<TooltipManager>.Instance.attachTooltipContainer(this);

		text_xInit = uiTooltip.text.transform.localPosition.x;
		uiTooltipBackground_xInit = uiTooltip.background.transform.localPosition.x;
	}
	

	private float text_xInit;
	private float uiTooltipBackground_xInit;
	public void show(bool show)
	{
		if(uiTooltip != null)
		{
			// UpdateNGUIText loads this label's settings into NGUIText, which CalculatePrintedSize
			// then reads.
			uiTooltip.text.UpdateNGUIText();
			
			Vector2 size = NGUIText.CalculatePrintedSize(uiTooltip.text.text);
			
			// E.g. a width of 100, text_xInit of -10 and a finger step of 20 give x = -130 when
			// shown and 10 when hidden. The background then sits at -140 and is at least 120 wide,
			// and it never shrinks.
			uiTooltip.text.transform.localPosition = new Vector3(show ? -size.x - Mathf.Abs(text_xInit) - Preferences.mobileLeftFingerStep
			                                                     : Mathf.Abs(text_xInit) , uiTooltip.text.transform.localPosition.y,uiTooltip.text.transform.localPosition.z);

			uiTooltip.background.transform.localPosition = new Vector3(uiTooltip.text.transform.localPosition.x - Mathf.Abs(text_xInit) , uiTooltip.background.transform.localPosition.y,uiTooltip.background.transform.localPosition.z);

			uiTooltip.background.width = (int) Mathf.Max(uiTooltip.background.width,size.x + 2*Mathf.Abs(text_xInit) );
			uiTooltip.background.height =  Mathf.Max(uiTooltip.background.height,uiTooltip.text.height) ;
		}
	}

}
