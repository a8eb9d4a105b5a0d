/*
 * Removes banners, optionally shows or preloads an interstitial, then after fixed waits loads the
 * scene number held in leveltoload.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {
public static int leveltoload = 0;
public float loadingTimer;

IEnumerator Start()
	{
	// WaitForSeconds uses scaled time, so a timeScale of 0 left by a pause would stall the waits
	// below.
	Time.timeScale = 1;
	admob.Admob.Instance().removeAllBanner();
	yield return new WaitForSeconds(1);

	// The else belongs to the inner if, so NextLevelAd being set or ADSUNLOCK equal to 1 skips
	// both showing and loading.
	if(!General.NextLevelAd && PlayerPrefs.GetInt("ADSUNLOCK") != 1)
	if(admob.Admob.Instance().isInterstitialReady())
		{
		admob.Admob.Instance().showInterstitial();
		}
	else
		{
		admob.Admob.Instance().loadInterstitial();
		}

	yield return new WaitForSeconds(loadingTimer);
	if(PlayerPrefs.GetInt("ADSUNLOCK") != 1)
		{
		admob.Admob.Instance().removeBanner("LargeBanner");
		}
	
	yield return new WaitForSeconds(1);
	Application.LoadLevel(leveltoload);
	}
}
