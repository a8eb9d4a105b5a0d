/*
 * Drives the in-level pause, quit and end-of-level UI by polling static flags that other scripts
 * set, such as the levelComplete and gameOver flags set by LevelManager. When a flag turns on,
 * Update relabels the menu texts in scene 13, sends one Unity Analytics event and makes one ad
 * call. The button handlers pause or resume through Time.timeScale and route scene changes through
 * LoadingScript.leveltoload.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class General : MonoBehaviour {
public GameObject adContainerGameplay;
public GameObject adContainerPause;
public GameObject adContainerPanel;
public GameObject quitPanel;
public GameObject optionsPanel;
public static bool gameOver;
public static bool levelComplete;
public Text mainMenuLabel;
public Text levelcompleteLabel;
/// <summary>
/// Shared by both end states, so only the first block to run makes an ad call; if both flags are
/// set in the same frame, only LevelFailedAD fires.
/// </summary>
bool once;
public static bool ISPaused;
public static bool nextlevel;
public bool sendEventOnce;
public static bool NextLevelAd;

void Start () 
	{
		// These flags are static, so they keep their values across scene loads; clearing them here
		// stops a finished level's state from carrying over.
		nextlevel = false;
		gameOver = false;
		levelComplete = false;
		ISPaused = false;
		NextLevelAd = false;
	}

void Update ()
{
	if(Input.GetKeyDown(KeyCode.Escape))
		{
		Time.timeScale = 0;
		quitPanel.SetActive(true);
		}

	// Read every frame, so a volume changed elsewhere applies at once; with no saved SOUND the
	// volume is 0.
	AudioListener.volume = PlayerPrefs.GetFloat("SOUND");

	if(gameOver)
		{
		if(Application.loadedLevel == 13)
			{
		    mainMenuLabel.text = "GARAGE";
		    levelcompleteLabel.text = "GAMEOVER";
			if(!sendEventOnce)
				{
				sendEventOnce = true;
				string ev = "Level " + LevelManager.levelNumber;
		        var props = new Dictionary<string, object>();
		        props.Add("LevelFailed", 1);
		        Analytics.CustomEvent(ev, props);
				}
			}

		if(!once)
			{
			LanteVexADS.LevelFailedAD();
			once = true;
			}

		}

	if(levelComplete)
		{
		if(Application.loadedLevel == 13)
			{
			if(Scriptt.levelDone == false)
				{
			    mainMenuLabel.text = "NEXT LEVEL";
				}
		    levelcompleteLabel.text = "LEVEL COMPLETE";
		    MenuScript.check = true;
			
			if(!sendEventOnce)
				{
				sendEventOnce = true;
				string ev = "Level " + LevelManager.levelNumber;
		        var props = new Dictionary<string, object>();
		        props.Add("LevelCompleted", 1);
		        Analytics.CustomEvent(ev, props);
				}
			}
		
		if(!once)
			{
			LanteVexADS.LevelCompletedAD();
			once = true;
			}
		}
	}

public void PauseGame()
	{
	ISPaused = true;
	Time.timeScale = 0;
	LanteVexADS.PauseGameAD();
	}

public void RestartGame()
	{
	LoadingScript.leveltoload = 13;
	Application.LoadLevel(12);
	}

public void MainMenu()
	{
	LoadingScript.leveltoload = 0;
	// Makes LoadingScript skip its interstitial on this load.
	NextLevelAd = true;
	Application.LoadLevel(12);
	}

public void Resume()
	{
	ISPaused = false;
	Time.timeScale = 1;
	}

public void QuitGameYes()
	{
	Application.Quit();	
	}

public void QuitGameNo()
	{
	Time.timeScale = 1;
	quitPanel.SetActive(false);	
	}

public void OptionsButton()
	{
	optionsPanel.SetActive(true);
	}

public void OptionsBackButton()
	{
	optionsPanel.SetActive(false);
	}
}
