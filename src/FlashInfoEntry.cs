/*
 * Shows one flash info as an icon and title, and hands the stored info to flashInfoDelegate when
 * onClic runs.
 */
using UnityEngine;

public class FlashInfoEntry : MonoBehaviour
{
	public delegate void FlashInfoDelegate(TallenorFlashInfo info);

	public UISprite icon;

	public UILabel label;

	protected TallenorFlashInfo info;

	public FlashInfoDelegate flashInfoDelegate;

	public void setFlashInfo(TallenorFlashInfo info)
	{
		if (icon != null)
		{
			// The icon always uses the info's prevIcon with the "_OFF" suffix.
			icon.spriteName = info.prevIcon + "_OFF";
		}
		if (label != null)
		{
			label.text = info.title;
		}
		this.info = info;
	}

	public void onClic()
	{
		if (info != null)
		{
			flashInfoDelegate(info);
		}
	}
}
