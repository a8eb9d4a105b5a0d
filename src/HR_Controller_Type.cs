/*
 * A settings button picks one of three control schemes and saves it as the "ControllerType" and
 * "AutoRace" PlayerPrefs integers. Start caches the scene's "Gas" button when the "Main Menu"
 * scene is not loaded, and sets a default scheme if none is saved. OnClick writes the chosen
 * values, updates the Gas button in gameplay scenes, then has every HR_Controller_Type run Check
 * so a car controller rereads the setting.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class HR_Controller_Type : MonoBehaviour
{
    public controllerType _controllerType;
    public enum controllerType { keypad, accelerometer, buttons };
    private Button button;
    private Color defCol;
    private Button Gas;

    private void Start()
    {
        button = GetComponent<Button>();

        // Gas is found only when no "Main Menu" scene is loaded, so OnClick repeats this check
        // before using Gas, which otherwise stays null.
        if (!SceneManager.GetSceneByName("Main Menu").isLoaded)
        {
            Gas = GameObject.Find("Gas").GetComponent<Button>();
        }

        // Stores 0 on first run so later reads of ControllerType find a value.
        if (!PlayerPrefs.HasKey("ControllerType"))
        {
            PlayerPrefs.SetInt("ControllerType", 0);
        }

        Check();
    }

    public void OnClick()
    {

        // Keypad saves 1 and 1, and the Gas button is disabled, made transparent and held pressed.
        if (_controllerType == controllerType.keypad)
        {
        
            PlayerPrefs.SetInt("ControllerType", 1);
            PlayerPrefs.SetInt("AutoRace", 1);
            if (!SceneManager.GetSceneByName("Main Menu").isLoaded)
            {
                Gas.interactable = false;
                Gas.GetComponent<Image>().color = Color.clear;
                Gas.GetComponent<RCC_UIController>().pressing = true;
            }
        }

        if (_controllerType == controllerType.accelerometer)
        {
            PlayerPrefs.SetInt("ControllerType", 1);
            PlayerPrefs.SetInt("AutoRace", 0);
            if (!SceneManager.GetSceneByName("Main Menu").isLoaded)
            {
                Gas.interactable = true;
                Gas.GetComponent<Image>().color = Color.white;
                Gas.GetComponent<RCC_UIController>().pressing = false;
            }
        }

        // Buttons is the only scheme that saves ControllerType 0. It and accelerometer both
        // restore Gas to clickable, white and released.
        if (_controllerType == controllerType.buttons)
        {
            PlayerPrefs.SetInt("ControllerType", 0);
            PlayerPrefs.SetInt("AutoRace", 2);
            if (!SceneManager.GetSceneByName("Main Menu").isLoaded)
            {
                Gas.interactable = true;
                Gas.GetComponent<Image>().color = Color.white;
                Gas.GetComponent<RCC_UIController>().pressing = false;
            }
        }


        // Check runs on every instance so any car controller picks up the values just saved.
        HR_Controller_Type[] list = GameObject.FindObjectsOfType<HR_Controller_Type>();
        foreach (HR_Controller_Type contr in list)
        {
            contr.Check();
        }
    }

    private void Check()
    {
        // Only the first RCC_CarControllerV3 found is told to reread; with none, Check does
        // nothing.
        if (FindObjectOfType<RCC_CarControllerV3>())
        {
            FindObjectOfType<RCC_CarControllerV3>().GetControllerType();
        }

    }

}
