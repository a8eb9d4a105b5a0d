/*
 * Checks each frame whether the player has met the current level's target and reports the result
 * through General's static flags. Update copies near misses, speed, distance and score from an
 * HR_PlayerHandler, then picks the goal by levelNumber: 1–10 distance, 11–20 speed, 21–30 score
 * and 31–40 close calls, with 38–40 also failing the level past a distance cap. Meeting a goal
 * sets General.levelComplete, usually writes a PlayerPrefs key for the next level in that series
 * and sets a LeaderboardManager flag. A second target label is shown first and swapped for the
 * main one after a countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class LevelManager : MonoBehaviour
{
/// <summary>
/// Static and set outside this class; a value with no matching case, including the default 0, never
/// sets a label and can never complete.
/// </summary>
public static int levelNumber;
/// <summary>
/// Seconds that targetLabel2 stays up before targetLabel replaces it.
/// </summary>
public float timer = 3;
public HR_PlayerHandler handler;
/// <summary>
/// Copies of handler values, refreshed each frame; they keep their last values while no handler is
/// found.
/// </summary>
public int targetcloseCalls;
public float targetspeed;
public float targetDistance;
public float targetpoints;
public Text targetLabel;
public Text targetLabel2;

void Start()
	{
	// Hiding targetLabel here leaves targetLabel2 as the only target text during the countdown.
	handler = FindObjectOfType<HR_PlayerHandler>();
	targetLabel.enabled = false;
	// Sent once per scene load under the name "Level N", the same name General uses for its
	// LevelFailed and LevelCompleted events.
	string ev = "Level " + levelNumber;
	var props = new Dictionary<string, object>();
	props.Add("LevelStart", 1);
	Analytics.CustomEvent(ev, props);
	}

void Update()
	{

	// The handler may not exist yet when Start runs, so the search repeats every frame until one
	// is found.
	if(!handler)
		{
		handler = FindObjectOfType<HR_PlayerHandler>();
		}

	if(targetLabel2.enabled)
		{
		// The timer counts down only while targetLabel2 is enabled; after the default 3 s it is
		// hidden and targetLabel shown, and nothing in this class re-enables it, so the swap
		// happens once.
		if(timer >= 0)
			{
			timer -= Time.deltaTime;
			}
		if(timer <= 0)
			{
			targetLabel2.enabled = false;
			targetLabel.enabled = true;
			}
		}

		// Copied before the switch writes this frame's text, so targetLabel2 shows the previous
		// frame's goal and holds the scene's own text on the first frame.
		targetLabel2.text = targetLabel.text;	
	if(handler)
		{
		targetcloseCalls = handler.nearMisses;
		targetspeed = handler.speed;
		targetDistance = handler.distance;
		targetpoints = handler.score;
		}

	switch(levelNumber)
		{

		// Distance goals: the label is rewritten every frame, and once the target is met the flags
		// and key are set again on every later frame while the condition holds.
		case(1):
			{
			targetLabel.text = "TARGET : Run for 5.00 KMs";
			if(targetDistance >= 5)
				{
				General.levelComplete = true;	
				// Unlocks the next level in the series; e.g. meeting level 1 writes DISTANCELV2 =
				// 1.
				PlayerPrefs.SetInt("DISTANCELV2",1);
				LeaderboardManager.ach1 = true;
				}
			break;
			}

		case(2):
			{
			targetLabel.text = "TARGET : Run for 10.00 KMs";
			if(targetDistance >= 10)
				{
				General.levelComplete = true;	
				PlayerPrefs.SetInt("DISTANCELV3",1);
				LeaderboardManager.ach2 = true;
				}
			break;
			}

		case(3):
			{
			targetLabel.text = "TARGET : Run for 15.00 KMs";
			if(targetDistance >= 15)
				{	
				General.levelComplete = true;
				PlayerPrefs.SetInt("DISTANCELV4",1);
				LeaderboardManager.ach3 = true;
				}
			break;
			}

		case(4):
			{
			targetLabel.text = "TARGET : Run for 20.00 KMs";
			if(targetDistance >= 20)
				{	
				General.levelComplete = true;
				PlayerPrefs.SetInt("DISTANCELV5",1);
				LeaderboardManager.ach4 = true;
				}
			break;
			}

		case(5):
			{
			targetLabel.text = "TARGET : Run for 30.00 KMs";
			if(targetDistance >= 30)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("DISTANCELV6",1);
				LeaderboardManager.ach5 = true;
				}
			break;
			}

		case(6):
			{
			targetLabel.text = "TARGET : Run for 50.00 KMs";
			if(targetDistance >= 50)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("DISTANCELV7",1);
				LeaderboardManager.ach6 = true;
				}
			break;
			}

		case(7):
			{
			targetLabel.text = "TARGET : Run for 100.00 KMs";
			if(targetDistance >= 100)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("DISTANCELV8",1);
				LeaderboardManager.ach7 = true;
				}
			break;
			}

		case(8):
			{
			targetLabel.text = "TARGET : Run for 200.00 KMs";
			if(targetDistance >= 200)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("DISTANCELV9",1);
				LeaderboardManager.ach8 = true;
				}
			break;
			}

		case(9):
			{
			targetLabel.text = "TARGET : Run for 400.00 KMs";
			if(targetDistance >= 400)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("DISTANCELV10",1);
				LeaderboardManager.ach9 = true;
				}
			break;
			}
		// Last of the distance series, so no unlock key is written.
		case(10):
			{
			targetLabel.text = "TARGET : Run for 500.00 KMs";
			if(targetDistance >= 500)
				{
				General.levelComplete = true;
				LeaderboardManager.ach10 = true;
				}
			break;
			}

		// Close-call goals compare handler.nearMisses against the target count.
		case(31):
			{
			targetLabel.text = "TARGET : Achieve 5 Close Calls";
			if(targetcloseCalls >= 5)
				{		
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV2",1);
				LeaderboardManager.ach11 = true;
				}
			break;
			}

		case(32):
			{
			targetLabel.text = "TARGET : Achieve 10 Close Calls";
			if(targetcloseCalls >= 10)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV3",1);
				LeaderboardManager.ach12 = true;
				}
			break;
			}

		case(33):
			{
			targetLabel.text = "TARGET : Achieve 15 Close Calls";
			if(targetcloseCalls >= 15)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV4",1);
				LeaderboardManager.ach13 = true;
				}
			break;
			}

		case(34):
			{
			targetLabel.text = "TARGET : Achieve 20 Close Calls";
			if(targetcloseCalls >= 20)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV5",1);
				LeaderboardManager.ach14 = true;
				}
			break;
			}

		case(35):
			{
			targetLabel.text = "TARGET : Achieve 30 Close Calls";
			if(targetcloseCalls >= 30)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV6",1);
				LeaderboardManager.ach15 = true;
				}
			break;
			}

		case(36):
			{
			targetLabel.text = "TARGET : Achieve 50 Close Calls";
			if(targetcloseCalls >= 50)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV7",1);
				LeaderboardManager.ach16 = true;
				}
			break;
			}

		case(37):
			{
			targetLabel.text = "TARGET : Achieve 100 Close Calls";
			if(targetcloseCalls >= 100)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV8",1);
				LeaderboardManager.ach17 = true;
				}
			break;
			}

		// Two independent checks: crossing the distance cap sets gameOver and reaching the count
		// sets levelComplete; if both happen in one frame, both flags end up true.
		case(38):
			{
			targetLabel.text = "TARGET : Achieve 10 Close Calls within 5 KMs";
			if(targetDistance >= 5)
				{
				General.gameOver = true;
				}
			if(targetcloseCalls >= 10)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV9",1);
				LeaderboardManager.ach18 = true;
				}
			break;
			}

		case(39):
			{
			targetLabel.text = "TARGET : Achieve 20 Close Calls within 10 KMs";
			if(targetDistance >= 10)
				{
				General.gameOver = true;
				}
			if(targetcloseCalls >= 20)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("OVERTAKELV10",1);
				LeaderboardManager.ach19 = true;
				}
			break;
			}

		// Last close-call level, so it writes no unlock key.
		case(40):
			{
			targetLabel.text = "TARGET : Achieve 50 Close Calls within 25 KMs";
			if(targetDistance >= 25)
				{
				General.gameOver = true;
				}
			if(targetcloseCalls >= 50)
				{
				General.levelComplete = true;
				LeaderboardManager.ach20 = true;
				}
			break;
			}

		// Score goals compare handler.score against the target.
		case(21):
			{
			targetLabel.text = "TARGET : Score 100 Points";
			if(targetpoints >= 100)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV2",1);
				LeaderboardManager.ach21 = true;
				}
			break;
			}

		case(22):
			{
			targetLabel.text = "TARGET : Score 200 Points";
			if(targetpoints >= 200)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV3",1);
				LeaderboardManager.ach22 = true;
				}
			break;
			}

		case(23):
			{
			targetLabel.text = "TARGET : Score 500 Points";
			if(targetpoints >= 500)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV4",1);
				LeaderboardManager.ach23 = true;
				}
			break;
			}

		case(24):
			{
			targetLabel.text = "TARGET : Score 800 Points";
			if(targetpoints >= 800)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV5",1);
				LeaderboardManager.ach24 = true;
				}
			break;
			}

		case(25):
			{
			targetLabel.text = "TARGET : Score 1000 Points";
			if(targetpoints >= 1000)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV6",1);
				LeaderboardManager.ach25 = true;
				}
			break;
			}

		case(26):
			{
			targetLabel.text = "TARGET : Score 2000 Points";
			if(targetpoints >= 2000)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV7",1);
				LeaderboardManager.ach26 = true;
				}
			break;
			}

		case(27):
			{
			targetLabel.text = "TARGET : Score 5000 Points";
			if(targetpoints >= 5000)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV8",1);
				LeaderboardManager.ach27 = true;
				}
			break;
			}

		case(28):
			{
			targetLabel.text = "TARGET : Score 10000 Points";
			if(targetpoints >= 10000)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV9",1);
				LeaderboardManager.ach28 = true;
				}
			break;
			}

		case(29):
			{

			targetLabel.text = "TARGET : Score 15000 Points";
			if(targetpoints >= 15000)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SCORELV10",1);
				LeaderboardManager.ach29 = true;
				}
			break;
			}

		// Last score level: only the leaderboard flag is set, with no unlock key.
		case(30):
			{
			targetLabel.text = "TARGET : Score 20000 Points";
			if(targetpoints >= 20000)
				{
				General.levelComplete = true;
				LeaderboardManager.ach30 = true;
				}
			break;
			}

		// Speed goals test the speed of the current frame, so a single frame at or above the
		// target completes the level.
		case(11):
			{
			targetLabel.text = "TARGET : Reach 100 KM/H";
			if(targetspeed >= 100)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV2",1);
				LeaderboardManager.ach31 = true;
				}
			break;
			}

		case(12):
			{
			targetLabel.text = "TARGET : Reach 150 KM/H";
			if(targetspeed >= 150)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV3",1);
				LeaderboardManager.ach32 = true;
				}
			break;
			}

		case(13):
			{
			targetLabel.text = "TARGET : Reach 180 KM/H";
			if(targetspeed >= 180)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV4",1);
				LeaderboardManager.ach33 = true;
				}
			break;
			}

		case(14):
			{
			targetLabel.text = "TARGET : Reach 200 KM/H";
			if(targetspeed >= 200)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV5",1);
				LeaderboardManager.ach34 = true;
				}
			break;
			}

		case(15):
			{
			targetLabel.text = "TARGET : Reach 220 KM/H";
			if(targetspeed >= 220)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV6",1);
				LeaderboardManager.ach35 = true;
				}
			break;
			}

		case(16):
			{
			targetLabel.text = "TARGET : Reach 250 KM/H";
			if(targetspeed >= 250)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV7",1);
				LeaderboardManager.ach36 = true;
				}
			break;
			}

		case(17):
			{
			targetLabel.text = "TARGET : Reach 280 KM/H";
			if(targetspeed >= 280)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV8",1);
				LeaderboardManager.ach37 = true;
				}
			break;
			}

		case(18):
			{
			targetLabel.text = "TARGET : Reach 300 KM/H";
			if(targetspeed >= 300)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV9",1);
				LeaderboardManager.ach38 = true;
				}
			break;
			}

		case(19):
			{
			targetLabel.text = "TARGET : Reach 320 KM/H";
			if(targetspeed >= 320)
				{
				General.levelComplete = true;
				PlayerPrefs.SetInt("SPEEDLV10",1);
				LeaderboardManager.ach39 = true;
				}
			break;
			}

		case(20):
			{
			targetLabel.text = "TARGET : Reach 360 KM/H";
			if(targetspeed >= 360)
				{
				General.levelComplete = true;
				// The speed series ends by writing LEVEL17 rather than a SPEEDLV key.
				PlayerPrefs.SetInt("LEVEL17",1);
				LeaderboardManager.ach40 = true;
				}
			break;
			}
		}
	}
}
