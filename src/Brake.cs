/*
 * Each frame, reads the AutoRace preference and shows and enables this object's button, image and
 * RCC_UIController only when it equals 1; otherwise hides and disables them.
 */
using UnityEngine;
using UnityEngine.UI;
public class Brake : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // GetInt returns 0 for a missing key, so the control stays hidden until AutoRace is set to
        // 1.
        if (PlayerPrefs.GetInt("AutoRace") == 1){
            GetComponent<Button>().interactable = true;
            GetComponent<Image>().color = Color.white;
            GetComponent<RCC_UIController>().enabled = true;
        }
        else{
            GetComponent<Button>().interactable = false;
            GetComponent<Image>().color = Color.clear;
            GetComponent<RCC_UIController>().enabled = false;
        }
    }
}
