/*
 * Displays the current season by copying one of four template sprites onto every target sprite.
 * Start hides the templates so that only the targets are seen. setSeason picks the template that
 * matches the season and copies its atlas, sprite name and size onto each target.
 */
using UnityEngine;

public class HUDSeasons : MonoBehaviour {

    public UISprite[] targets;
    public UISprite spring;
    public UISprite summer;
    public UISprite autumn;
    public UISprite winter;

    // Use this for initialization
    void Start()
    {
        if (spring != null)
            spring.enabled = false;

        if (summer != null)
            summer.enabled = false;

        if (autumn != null)
            autumn.enabled = false;

        if (winter != null)
            winter.enabled = false;
    }

    public void setSeason(SeasonType season)
    {
        if (targets == null) return;

        int targetsCount = targets.Length;

        UISprite seasonSprite = null;

        if (spring != null && season == SeasonType.Spring)
            seasonSprite = spring;

        if (summer != null && season == SeasonType.Summer)
            seasonSprite = summer;

        if (autumn != null && season == SeasonType.Autumn)
            seasonSprite = autumn;

        if (winter != null && season == SeasonType.Winter)
            seasonSprite = winter;

        if (seasonSprite == null) return;

        // Each target is re-enabled and resized to the template's width and height, so the targets
        // do not need to match the template's size beforehand.
        for (int i = 0; i < targetsCount; ++i)
        {
            targets[i].enabled = true;
            targets[i].atlas = seasonSprite.atlas;
            targets[i].spriteName = seasonSprite.spriteName;
            targets[i].SetDimensions(seasonSprite.width, seasonSprite.height);
        }
    }
}
