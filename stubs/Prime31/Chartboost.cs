// Stand-in for Prime31's Chartboost plug-in: no ad network here, an interstitial request is only logged.
using UnityEngine;

namespace Prime31
{
    public enum CBLocation
    {
        Default,
    }

    public static class ChartboostAndroid
    {
        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: interstitial ad requested (location " + (int)location + ")");
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(obj);
        }
    }
}
