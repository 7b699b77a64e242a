/*
 * Shows an Appodeal interstitial for the given page through the shared mee instance. It skips the
 * ad when PlayerPrefs holds "true" under NoAdsDone, so buying no-ads turns every later call into a
 * no-op.
 */
using AppodealAds.Unity.Api;
using UnityEngine;

public class gameConfigs
{
    public static gameConfigs mee = new gameConfigs();

    public static string MENU_page = "MENU_page";

    public static string INGAME_page = "INGAME_page";

    public static string NoAdsDone = "NoAdsDone";

    public void runActions(string page)
    {
        if (PlayerPrefs.GetString(NoAdsDone) == "true")
        {
            return;
        }
        Appodeal.show(Appodeal.INTERSTITIAL, page);
    }
}
