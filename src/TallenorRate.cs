using UnityEngine;

/*
 * A small rating widget (a row of marks): setRate shows as many marks as levels asked and lights the
 * first ones up to the rate; show hides or shows the whole widget.
 */
public class TallenorRate : MonoBehaviour
{
	public UISprite[] rateSprites;

	protected int pRate = 0;
	protected int pLevels = 0;

	public void setRate(int __v, int nbDesiredLevels)
	{
		pLevels = nbDesiredLevels < 0 ? 0 : nbDesiredLevels;
		pRate = Mathf.Clamp(__v, 0, pLevels);

		int count = rateSprites == null ? 0 : rateSprites.Length;
		for (int i = 0; i < count; i++)
		{
			if (rateSprites[i] == null)
				continue;
			rateSprites[i].gameObject.SetActive(i < pLevels);
			rateSprites[i].enabled = i < pRate;
		}
	}

	public void show(bool p0)
	{
		gameObject.SetActive(p0);
	}
}
