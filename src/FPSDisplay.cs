/*
 * Shows a smoothed frame time and frames-per-second label near the lower right of the screen, only
 * while the showFPS preference is on.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    protected float pDeltaTime;

    void Update()
    {
        // Moves 10% of the way toward each new frame time, so a single slow frame barely shifts
        // the value.
        pDeltaTime += (Time.deltaTime - pDeltaTime) * .1f;
    }

    void OnGUI()
    {
        if (!Preferences.showFPS)
            return;

        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        // The label band starts at 80% of screen height and is 2% tall, matching the font size.
        Rect rect = new Rect(0, h - (h / 5), w, h * 2 / 100);
        style.alignment = TextAnchor.UpperRight;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0f, 0f, 0.5f, 1f);
        float msec = pDeltaTime * 1000f;
        float fps = 1f / pDeltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
