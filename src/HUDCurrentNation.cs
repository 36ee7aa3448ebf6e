/*
 * Shows one flag sprite for the current nation: setSelected enables the sprite whose flag matches
 * and disables the other six. HUDNations drives it, and Start applies the Undefined state before
 * any nation is known.
 */
using UnityEngine;

public class HUDCurrentNation : MonoBehaviour
{
    public UISprite Fr;
    public UISprite De;
    public UISprite Ru;
    public UISprite Jp;
    public UISprite Us;
    public UISprite En;
    public UISprite Un;

    // Use this for initialization
    private void Start()
    {
        setSelected(NationFlagType.Undefined);
    }

    #region Public Functions

    public void setSelected(NationFlagType nationFlag)
    {
        if (Fr != null)
            Fr.enabled = (nationFlag == NationFlagType.Flag_Fr);

        if (De != null)
            De.enabled = (nationFlag == NationFlagType.Flag_De);

        if (En != null)
            En.enabled = (nationFlag == NationFlagType.Flag_En);

        if (Us != null)
            Us.enabled = (nationFlag == NationFlagType.Flag_Us);

        if (Jp != null)
            Jp.enabled = (nationFlag == NationFlagType.Flag_Jp);

        if (Ru != null)
            Ru.enabled = (nationFlag == NationFlagType.Flag_Ru);

        // The sprite in Un is the one left enabled for NationFlagType.Undefined, such as when no
        // player is playing.
        if (Un != null)
            Un.enabled = (nationFlag == NationFlagType.Undefined);
    }

    #endregion
}
