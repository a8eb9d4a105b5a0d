// Stand-ins for the ad networks' SDKs (AdMob, Heyzap, StartApp, Vungle and the Google Mobile Ads
// namespace): each call is logged and no ad is fetched or shown. An AdMob interstitial counts as
// ready from a load until it is shown.
namespace admob
{
    public class Admob
    {
        static Admob instance;
        bool interstitialReady;

        public static Admob Instance() => instance ??= new Admob();
        public void initAdmob(string bannerID, string fullID) => UnityEngine.Debug.Log($"Admob.initAdmob {bannerID} {fullID}");
        public void loadInterstitial() { interstitialReady = true; UnityEngine.Debug.Log("Admob.loadInterstitial"); }
        public bool isInterstitialReady() => interstitialReady;
        public void showInterstitial() { interstitialReady = false; UnityEngine.Debug.Log("Admob.showInterstitial"); }
        public void removeBanner(string adName) => UnityEngine.Debug.Log("Admob.removeBanner " + adName);
        public void removeAllBanner() => UnityEngine.Debug.Log("Admob.removeAllBanner");
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherID, int options) => UnityEngine.Debug.Log($"HeyzapAds.Start {publisherID} {options}");
    }

    public static class HZInterstitialAd
    {
        public static void Fetch() => UnityEngine.Debug.Log("HZInterstitialAd.Fetch");
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() => UnityEngine.Debug.Log("StartAppWrapper.init");
        public static void loadAd() => UnityEngine.Debug.Log("StartAppWrapper.loadAd");
    }
}

namespace GoogleMobileAds.Api { }

public static class Vungle
{
    public static void init(string appId, string[] placements) => UnityEngine.Debug.Log($"Vungle.init {appId} [{string.Join(", ", placements)}]");
    public static void loadAd(string placementID) => UnityEngine.Debug.Log("Vungle.loadAd " + placementID);
}
