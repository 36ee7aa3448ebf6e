/*
 * Updates the row of six nation flags and the current-nation indicator from the current nation's
 * flag and the eliminated nations passed in by HUD.updateHUDNationFlags. Each flag is first marked
 * disabled or not. It is then marked selected only if it belongs to the current nation and is
 * still enabled. setUserInteractions passes the same allowed value to every assigned nation, so
 * flag clicks can be blocked while input is locked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HUDNations : MonoBehaviour
{

    public HUDNation nationEn;
    public HUDNation nationDe;
    public HUDNation nationFr;
    public HUDNation nationUs;
    public HUDNation nationJp;
    public HUDNation nationRu;

    public HUDCurrentNation currentNation;

    public void setNation(NationFlagType currentNationFlag, NationFlagType[] eliminatedNationFlag)
    {
        if (currentNation != null)
            currentNation.setSelected(currentNationFlag);

        // Copying the array into a List allows Contains lookups, and a null array becomes an empty
        // list, so no nation is disabled.
        List<NationFlagType> eliminatedNationsFlags = eliminatedNationFlag == null ? new List<NationFlagType>() : new List<NationFlagType>(eliminatedNationFlag);

        if (nationEn != null)
        {
            // setDisabled must run before setSelected, because the selection check reads
            // nationEn.disabled back. For example, if Flag_En is current but also eliminated, the
            // flag shows the disabled overlay with the unselected sprite.
            nationEn.setDisabled(eliminatedNationsFlags.Contains(NationFlagType.Flag_En));
            nationEn.setSelected(currentNationFlag == NationFlagType.Flag_En && !nationEn.disabled);
        }

        if (nationDe != null)
        {
            nationDe.setDisabled(eliminatedNationsFlags.Contains(NationFlagType.Flag_De));
            nationDe.setSelected(currentNationFlag == NationFlagType.Flag_De && !nationDe.disabled);
        }

        if (nationFr != null)
        {
            nationFr.setDisabled(eliminatedNationsFlags.Contains(NationFlagType.Flag_Fr));
            nationFr.setSelected(currentNationFlag == NationFlagType.Flag_Fr && !nationFr.disabled);
        }

        if (nationUs != null)
        {
            nationUs.setDisabled(eliminatedNationsFlags.Contains(NationFlagType.Flag_Us));
            nationUs.setSelected(currentNationFlag == NationFlagType.Flag_Us && !nationUs.disabled);
        }

        if (nationJp != null)
        {
            nationJp.setDisabled(eliminatedNationsFlags.Contains(NationFlagType.Flag_Jp));
            nationJp.setSelected(currentNationFlag == NationFlagType.Flag_Jp && !nationJp.disabled);
        }

        if (nationRu != null)
        {
            nationRu.setDisabled(eliminatedNationsFlags.Contains(NationFlagType.Flag_Ru));
            nationRu.setSelected(currentNationFlag == NationFlagType.Flag_Ru && !nationRu.disabled);
        }
    }

    /// <summary>
    /// Nation fields that are not assigned are skipped.
    /// </summary>
    public void setUserInteractions(bool allowed)
    {
        if(nationEn != null)
        {
            nationEn.setUserInteraction(allowed);
        }
        if(nationDe != null)
        {
            nationDe.setUserInteraction(allowed);
        }
        if(nationFr != null)
        {
            nationFr.setUserInteraction(allowed);
        }
        if(nationUs != null)
        {
            nationUs.setUserInteraction(allowed);
        }
        if(nationJp != null)
        {
            nationJp.setUserInteraction(allowed);
        }
        if(nationRu != null)
        {
            nationRu.setUserInteraction(allowed);
        }
    }
}
