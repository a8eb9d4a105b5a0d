/*
 * Shows a full-screen promotion taken from LanteVexADS.interAD. When interIsReady is set, the
 * ShowInter coroutine removes AdMob banners and fills the container with the ad's texture and
 * link. Escape, the close button or the link button hides it; the link button also opens the
 * stored link.
 */
using GoogleMobileAds.Api;
using admob;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-house full-screen promotion drawn from LanteVexADS.interAD.
/// </summary>
public class GambitInter : MonoBehaviour {

    public GameObject adContainer;
    public RawImage interImage;
    private string adLinkToOpen;
    /// <summary>
    /// When interIsReady is false, nothing is shown and the coroutine ends at once.
    /// </summary>
    public IEnumerator ShowInter() {

        if (LanteVexADS.interIsReady) {
            Admob.Instance().removeBanner("defaultBanner");
            Admob.Instance().removeAllBanner();
            adContainer.SetActive(true);
            interImage.texture = LanteVexADS.interAD.ad_Icon;
            adLinkToOpen = LanteVexADS.interAD.ad_link;
            yield return null;
        }
    }

    public void Update() {
        if (adContainer.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape)) {
            adContainer.SetActive(false);
        }
    }

    public void ADLinkOpenButton() {
        // adLinkToOpen is assigned only by ShowInter.
        Application.OpenURL(adLinkToOpen);
        adContainer.SetActive(false);
    }

    public void ADCloseButton() {
        adContainer.SetActive(false);
    }
}
