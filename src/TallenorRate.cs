using UnityEngine;

/*
 * A small rating widget (a row of marks): setRate shows as many marks as levels asked and lights the
 * first ones up to the rate; show hides or shows the whole widget.
 */
public class TallenorRate : MonoBehaviour
{
	public UISprite[] rateSprites;

	public void setRate(int value, int nbDesiredLevels)
	{
		int levels = nbDesiredLevels < 0 ? 0 : nbDesiredLevels;
		int rate = Mathf.Clamp(value, 0, levels);

		int count = rateSprites == null ? 0 : rateSprites.Length;
		for (int i = 0; i < count; i++)
		{
			if (rateSprites[i] == null)
				continue;
			rateSprites[i].gameObject.SetActive(i < levels);
			rateSprites[i].enabled = i < rate;
		}
	}

	public void show(bool visible)
	{
		gameObject.SetActive(visible);
	}
}
