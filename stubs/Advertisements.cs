// Stand-in for Unity Ads (UnityEngine.Advertisements; an ad service, not rebuilt here): an ad is
// always ready, and showing one only says so.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show() => Debug.Log("An ad was shown");
    }
}
