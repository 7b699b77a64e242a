// Stand-in for the ad SDK's Appodeal class: no ad network is reached; showing an ad logs which ad was asked for.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;

        public static void show(int adTypes, string placement)
        {
            Debug.Log(string.Format("Appodeal: showing {0} ad for page {1}", adTypes == INTERSTITIAL ? "interstitial" : adTypes.ToString(), placement));
        }
    }
}
