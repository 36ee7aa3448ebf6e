/*
 * Animates a slider sprite across its background from one value to another over a set time,
 * stepping at a fixed refresh rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitMoralSlider : MonoBehaviour
{
    public UISprite background;
    public UISprite slider;

    public IEnumerator SliderAnimate(float fromValue, float toValue, float maxValue, float animationTime, float refreshRate)
    {
        float tick = 1f / (refreshRate * animationTime);
        Vector3 sliderPosition = Vector3.zero;

        // Maps a value to an x position with 0 at the left edge of a centred background; for width
        // 200 and max 100, slice is 2 and value 25 gives -100+50 = -50.
        float slice  = background.width / maxValue;
        float posXFromValue = -0.5f * background.width + fromValue * slice;
        float posXToValue = -0.5f * background.width + toValue * slice;
        for (int i = 1; i <= refreshRate * animationTime; i++)
        {
            float percent = tick * i;
            sliderPosition = Vector3.Lerp(new Vector3(posXFromValue, 0, 0), new Vector3(posXToValue, 0, 0), percent);
            slider.transform.localPosition = sliderPosition;

            // Each of the refreshRate*animationTime steps waits 1/refreshRate seconds, so 10 Hz
            // over 1 second means ten moves.
            yield return new WaitForSeconds(1 / refreshRate);
        }
    }
}
