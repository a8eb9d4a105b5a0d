/*
 * Starts the ad SDKs a single time per process, guarded by the static once flag. Awake destroys
 * any later copy of this object once the flag is set. Start copies the Vungle and AdMob placement
 * IDs into LanteVexADS statics, initializes each SDK, preloads interstitials and the Vungle
 * placement, then sets the flag.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
using admob;
using GoogleMobileAds.Api;
using StartApp;
using UnityEngine.Advertisements;

/// <summary>
/// Bootstraps every ad network once per process and copies placement IDs into static fields on
/// LanteVexADS.
/// </summary>
public class GambitAdsInitialization : MonoBehaviour {

    public string admobBannerID;
    public string admobInterID;
    public string admobNativeID;
    public string admobRewardedID;
    public string unityID;
    public string heyzapId;
    public string vungleAppID;
    public string vunglePlacementID;

    public static bool once;
    private void Awake() {
        if (once) {
            Destroy(this.gameObject);
        }
    }

    private void Start() {
        if (once == false) {
            LanteVexADS.vunglePlacementID_Static = vunglePlacementID;
            LanteVexADS.admobNativeID_Static = admobNativeID;
            LanteVexADS.admobRewardedID_Static = admobRewardedID;
            Admob.Instance().initAdmob(admobBannerID, admobInterID);
            Admob.Instance().loadInterstitial();
            Advertisement.Initialize(unityID);
            HeyzapAds.Start(heyzapId, HeyzapAds.FLAG_NO_OPTIONS);
            HZInterstitialAd.Fetch();
            StartAppWrapper.init();
            StartAppWrapper.loadAd();
            Vungle.init(vungleAppID, new string[] { vunglePlacementID });
            Vungle.loadAd(vunglePlacementID);
            // Set last, so if any SDK call above throws, the flag stays false and a later instance
            // retries the whole setup.
            once = true;
        }
    }
}
