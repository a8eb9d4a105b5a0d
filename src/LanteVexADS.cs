using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using admob;

/// <summary>
/// The in-house ad manager: downloads the in-house ad list and its icons for the four placements
/// and the full-screen promotion, and shows the level-end and pause ads.
/// </summary>
public class LanteVexADS : MonoBehaviour {

    [XmlType("ad")]
    public class AD {
        [XmlIgnore]
        public Texture ad_Icon;
        public string ad_heading;
        public string ad_body;
        public string ad_link;
        public string ad_iconURL;
    }

    public static string vunglePlacementID_Static;
    public static string admobNativeID_Static;
    public static string admobRewardedID_Static;
    public static bool adsAreReady;
    public static bool interIsReady;
    public static AD mainMenuAD = new AD();
    public static AD loadingScreenAD = new AD();
    public static AD gameplayAD = new AD();
    public static AD panelsAD = new AD();
    public static AD interAD = new AD();

    /// <summary>
    /// The feed lists the MainMenu, Loading, Gameplay and Panels ads, then the promotion. Icon
    /// addresses are read relative to the feed's address.
    /// </summary>
    public string adsFeedURL;

    IEnumerator Start() {
        WWW feed = new WWW(adsFeedURL);
        yield return feed;
        if (feed.error != null) {
            Debug.Log("LanteVexADS: download failed: " + feed.error);
            yield break;
        }
        var ads = (List<AD>)new XmlSerializer(typeof(List<AD>), new XmlRootAttribute("ads")).Deserialize(new StringReader(feed.text));
        foreach (AD ad in ads) {
            WWW icon = new WWW(new System.Uri(new System.Uri(adsFeedURL), ad.ad_iconURL).AbsoluteUri);
            yield return icon;
            if (icon.error != null) {
                Debug.Log("LanteVexADS: download failed: " + icon.error);
                yield break;
            }
            ad.ad_Icon = icon.texture;
        }
        mainMenuAD = ads[0];
        loadingScreenAD = ads[1];
        gameplayAD = ads[2];
        panelsAD = ads[3];
        interAD = ads[4];
        adsAreReady = true;
        interIsReady = true;
        Debug.Log("LanteVexADS: ads are ready");
    }

    public static void LevelFailedAD() {
        ShowAD();
    }

    public static void LevelCompletedAD() {
        ShowAD();
    }

    public static void PauseGameAD() {
        ShowAD();
    }

    /// <summary>
    /// Unless ads are removed: the AdMob interstitial when one is ready, else a request for one
    /// and the in-house promotion of the scene's GambitInter.
    /// </summary>
    static void ShowAD() {
        if (PlayerPrefs.GetInt("ADSUNLOCK") == 1) {
            return;
        }
        if (Admob.Instance().isInterstitialReady()) {
            Admob.Instance().showInterstitial();
        } else {
            Admob.Instance().loadInterstitial();
            GambitInter inter = FindObjectOfType<GambitInter>();
            if (inter) {
                inter.StartCoroutine(inter.ShowInter());
            }
        }
    }
}
