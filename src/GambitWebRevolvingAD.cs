/*
 * Cycles one ad panel through the four LanteVexADS ad records, switching every switch_Timer
 * seconds. Start saves the configured period in tempTimer and, unless ADSUNLOCK is 1, hides the
 * container until adsAreReady. Update runs apart from Start's wait. It counts the timer down and,
 * when it expires, writes the record at index counter and advances counter 0→1→2→3→0. The click
 * handler opens the link of the record shown last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GambitWebRevolvingAD : MonoBehaviour
{
    public GameObject adContainer;
    public RawImage icon_quad;
    public Text heading;
    public Text body;
    string adLinkToOpen;
    /// <summary>
    /// Copy of the configured period, used to reload switch_Timer after each switch because
    /// switch_Timer itself is counted down.
    /// </summary>
    float tempTimer;
    /// <summary>
    /// Index of the next record to show, kept within 0..3.
    /// </summary>
    int counter = 0;
    public float switch_Timer = 2f;
    IEnumerator Start()
    {
        tempTimer = switch_Timer;
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            adContainer.SetActive(false);

            while (!LanteVexADS.adsAreReady)
            {
                yield return new WaitForSeconds(1);
            }

            adContainer.SetActive(true);
        }
    }

    /// <summary>
    /// Example: with a period of 2, the timer counts from 2 to 0 over about two seconds, then
    /// resets to 2 and shows record counter. The first record appears only after one full period.
    /// </summary>
    public void Update()
    {
        if (switch_Timer >= 0)
        {
            switch_Timer -= Time.deltaTime;
        }


        // This test is separate from the decrement, so a timer that crosses zero in this frame
        // switches at once. Resetting to tempTimer drops any overshoot below zero.
        if (switch_Timer <= 0)
        {
            switch_Timer = tempTimer;
            switch (counter)
            {
                case 0:
                    icon_quad.texture = LanteVexADS.mainMenuAD.ad_Icon;
                    heading.text = LanteVexADS.mainMenuAD.ad_heading;
                    body.text = LanteVexADS.mainMenuAD.ad_body;
                    adLinkToOpen = LanteVexADS.mainMenuAD.ad_link;
                    break;
                case 1:
                    icon_quad.texture = LanteVexADS.loadingScreenAD.ad_Icon;
                    heading.text = LanteVexADS.loadingScreenAD.ad_heading;
                    body.text = LanteVexADS.loadingScreenAD.ad_body;
                    adLinkToOpen = LanteVexADS.loadingScreenAD.ad_link;
                    break;
                case 2:
                    icon_quad.texture = LanteVexADS.gameplayAD.ad_Icon;
                    heading.text = LanteVexADS.gameplayAD.ad_heading;
                    body.text = LanteVexADS.gameplayAD.ad_body;
                    adLinkToOpen = LanteVexADS.gameplayAD.ad_link;
                    break;
                case 3:
                    icon_quad.texture = LanteVexADS.panelsAD.ad_Icon;
                    heading.text = LanteVexADS.panelsAD.ad_heading;
                    body.text = LanteVexADS.panelsAD.ad_body;
                    adLinkToOpen = LanteVexADS.panelsAD.ad_link;
                    break;
                default:
                    break;
            }

            // Wraps after index 3, so the order is main menu, loading, gameplay, panels,
            // repeating. A new case needs this limit raised.
            if (counter < 3)
            {
                counter++;
            }
            else
            {
                counter = 0;
            }
        }

    }
    /// <summary>
    /// Opens the link of the most recently shown record; it is null before the first switch.
    /// </summary>
    public void ADLinkOpenButton()
    {
        Application.OpenURL(adLinkToOpen);
    }
}
