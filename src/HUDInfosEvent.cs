/*
 * Shows one flash info as a clickable HUD event. setInfosEvent stores the info and builds the
 * button and background sprite names from its icon prefixes. OnClick plays a sound and hands this
 * object to onCloseDelegate, and OnTooltip shows the info's title.
 */
using UnityEngine;

public class HUDInfosEvent : MonoBehaviour
{
	public delegate void OnCloseDelegate(HUDInfosEvent e);

	public UIButton eventButton;

	public UISprite eventBackground;

	public OnCloseDelegate onCloseDelegate;

	public TallenorFlashInfo infos { get; protected set; }

	public void setInfosEvent(TallenorFlashInfo fInfo)
	{
		if (fInfo == null)
		{
			return;
		}
		if (eventButton != null)
		{
			// Hover uses the "_ON" sprite, while normal and pressed share the "_OFF" sprite.
			eventButton.normalSprite = fInfo.prevIcon + "_OFF";
			eventButton.hoverSprite = fInfo.prevIcon + "_ON";
			eventButton.pressedSprite = fInfo.prevIcon + "_OFF";
		}
		if (eventBackground != null)
		{
			eventBackground.spriteName = fInfo.prevIconBg + "_OFF";
		}
		infos = fInfo;
	}

	public void OnClick()
	{
		MonoSingleton<SoundManager>.Instance.playSFX(Preferences.GUI_DefaultMenuClic);
		if (onCloseDelegate != null)
		{
			onCloseDelegate(this);
		}
	}

	public void OnTooltip(bool show)
	{
		if (show)
		{
			MonoSingleton<TooltipManager>.Instance.showTooltip(infos.title);
		}
		else
		{
			MonoSingleton<TooltipManager>.Instance.hideTooltip();
		}
	}
}
