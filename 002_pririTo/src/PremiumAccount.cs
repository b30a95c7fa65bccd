/*
 * Grants and checks premium status through the "premiumFlag" value in ValueManagerIO. Granting
 * saves the flag, refreshes the map GUI when an object tagged gameMapManager exists, turns off
 * image ads, and fills and then deactivates lives. Only a stored value of exactly 1 counts as
 * premium.
 */
using UnityEngine;

using pririTo;

public class PremiumAccount
{
    public static void GivePremium()
    {
        DebugManager.Log("PremiumAccount","GivePremium");

        ValueManagerIO.instance.SetValue("premiumFlag", 1);

        ValueManagerIO.instance.SaveValues();


        GameObject mapManager = GameObject.FindGameObjectWithTag("gameMapManager");
        if (mapManager != null)
        {
            mapManager.GetComponent<gameMapManager>().SetPremiumGUI();
        }

        AdManager.instance.ImageAdsActivated = false;

        LifeManager.instance.SetLifeCountToMax();
        LifeManager.instance.Deactivate();
    }
    public static bool IsPremiumUser()
    {
        if (ValueManagerIO.instance.GetValue("premiumFlag") == 1)
            return true;

        return false;
    }
}
