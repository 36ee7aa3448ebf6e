/*
 * Represents one nation's flag with three sprites. The selected and unselected sprites are always
 * switched as a pair, one on and one off, while the disabled sprite is toggled on its own as an
 * overlay. The read-only properties report state from which sprite GameObjects are active, and
 * setUserInteraction switches their click colliders.
 */
using UnityEngine;

public class HUDNation : MonoBehaviour
{
    public UISprite selectedSprite;
    public UISprite disabledSprite;
    public UISprite unselectedSprite;

    // Use this for initialization
    void Start()
    {
    }

    public void setSelected(bool selected = true)
    {
        if (selectedSprite != null)
            selectedSprite.gameObject.SetActive(selected);

        if (unselectedSprite != null)
            unselectedSprite.gameObject.SetActive(!selected);
    }

    public void setDisabled(bool disabled = true)
    {
        if (disabledSprite != null)
            disabledSprite.gameObject.SetActive(disabled);
    }


    public bool selected
    {
        // activeSelf ignores parent objects, so this reports the flag's own state even while the
        // whole HUD is hidden.
        get { return selectedSprite == null ? false : selectedSprite.gameObject.activeSelf; }
    }

    public bool disabled
    {
        get { return disabledSprite == null ? false : disabledSprite.gameObject.activeSelf; }
    }

    /// <summary>
    /// Only the colliders on the selected and unselected sprites are switched; the disabled
    /// sprite's collider, if it has one, is left as it is.
    /// </summary>
    public void setUserInteraction(bool allowed)
    {
        BoxCollider box = null;
        // Selected sprite
        if (selectedSprite != null)
        {
            box = selectedSprite.GetComponent<BoxCollider>();

            if (box != null)
            {
                box.enabled = allowed;
            }
        }

        // Unselected sprite
        if (unselectedSprite != null)
        {
            box = unselectedSprite.GetComponent<BoxCollider>();

            if (box != null)
            {
                box.enabled = allowed;
            }
        }
    }
}
