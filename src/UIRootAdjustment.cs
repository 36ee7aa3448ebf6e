/*
 * Lowers the UIRoot's manual height when the window is wider than the target aspect, so the target
 * width fits. With runOnlyOnce the adjustment runs once in Start; otherwise Update repeats it on
 * every screen size change.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class UIRootAdjustment : MonoBehaviour
{
	public int			targetWidth = 2048;
	public int			targetHeight = 1536;
	public bool			runOnlyOnce = true;

	private int			pLastWidth;
	private int			pLastHeight;
	private float		pTargetRatio;
	private UIRoot		pRoot;
	
	
	void Awake()
	{
		pRoot = GetComponent<UIRoot>();
		pTargetRatio = (float) targetHeight / (float) targetWidth;
	}

	void Start()
	{
		this.adjustRootHeight();
		if (this.runOnlyOnce)
		{
			enabled = false;
		}
	}
	
	void Update()
	{
		this.adjustRootHeight();
	}

	private void adjustRootHeight()
	{
		if (this.pLastWidth != Screen.width || this.pLastHeight != Screen.height)
		{
			float windowAspectRatio = (float)Screen.height / (float)Screen.width;
			if (this.pTargetRatio > windowAspectRatio)
			{
				// E.g. 1920x1080 gives 0.5625, which is below 0.75, so manualHeight = round(2048 *
				// 0.5625) = 1152; taller windows leave it unchanged.
				this.pRoot.manualHeight = Mathf.RoundToInt(this.targetWidth * windowAspectRatio);
				this.pRoot.UpdateScale(true);
			}
			this.pLastWidth = Screen.width;
			this.pLastHeight = Screen.height;
		}
	}
}
