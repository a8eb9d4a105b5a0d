/*
 * Fills one UI ad panel from one of four ad records held in static fields of LanteVexADS, picked
 * by the placement set in the inspector. Start runs as a coroutine: unless the PlayerPrefs key
 * "ADSUNLOCK" is 1 (which ProcessPurchase sets for the remove-ads and full-game products), it
 * hides the container and polls LanteVexADS.adsAreReady once a second. Once the flag is true it
 * shows the container and copies the icon, heading, body and link. ADLinkOpenButton then opens the
 * link Start stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GambitWebAD : MonoBehaviour
{
    /// <summary>
    /// Chooses which LanteVexADS record this panel shows; each member maps to one case in Start.
    /// </summary>
    public enum placements
    {
        MainMenu,
        Loading,
        Gameplay,
        Panels
    }

    public placements thisAdPlacement = placements.MainMenu;

    public GameObject adContainer;
    public RawImage icon_quad;
    public Text heading;
    public Text body;
    /// <summary>
    /// Set only by Start after ads are ready; it stays null if ads are unlocked or still loading.
    /// </summary>
    string adLinkToOpen;

    IEnumerator Start()
    {
        // A missing key reads as 0, so ads show by default; when the key is 1 the container's
        // active state is left as it was.
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            adContainer.SetActive(false);
            
            // The container stays hidden while polling, and the one-second wait can add up to a
            // second of delay after the data becomes ready.
            while (!LanteVexADS.adsAreReady)
            {
                yield return new WaitForSeconds(1);
            }

            adContainer.SetActive(true);
            switch (thisAdPlacement)
            {
                case placements.MainMenu:
                    icon_quad.texture = LanteVexADS.mainMenuAD.ad_Icon;
                    heading.text = LanteVexADS.mainMenuAD.ad_heading;
                    body.text = LanteVexADS.mainMenuAD.ad_body;
                    adLinkToOpen = LanteVexADS.mainMenuAD.ad_link;
                    break;
                case placements.Loading:
                    icon_quad.texture = LanteVexADS.loadingScreenAD.ad_Icon;
                    heading.text = LanteVexADS.loadingScreenAD.ad_heading;
                    body.text = LanteVexADS.loadingScreenAD.ad_body;
                    adLinkToOpen = LanteVexADS.loadingScreenAD.ad_link;
                    break;
                case placements.Gameplay:
                    icon_quad.texture = LanteVexADS.gameplayAD.ad_Icon;
                    heading.text = LanteVexADS.gameplayAD.ad_heading;
                    body.text = LanteVexADS.gameplayAD.ad_body;
                    adLinkToOpen = LanteVexADS.gameplayAD.ad_link;
                    break;
                case placements.Panels:
                    icon_quad.texture = LanteVexADS.panelsAD.ad_Icon;
                    heading.text = LanteVexADS.panelsAD.ad_heading;
                    body.text = LanteVexADS.panelsAD.ad_body;
                    adLinkToOpen = LanteVexADS.panelsAD.ad_link;
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Opens whatever link Start stored for this placement.
    /// </summary>
    public void ADLinkOpenButton()
    {
        Application.OpenURL(adLinkToOpen);
    }
}
