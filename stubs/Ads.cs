// Stand-ins for the ads services (not rebuilt): Unity Ads and the mobile ads plug-in's sample
// component. They show nothing and report each call with Debug.Log.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) => Debug.Log("Advertisement.Initialize " + gameId);
        public static void Show() => Debug.Log("Advertisement.Show");
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void RequestInterstitial() => Debug.Log("RequestInterstitial");
    public void ShowInterstitial() => Debug.Log("ShowInterstitial");
}
