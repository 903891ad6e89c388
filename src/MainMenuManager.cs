/*
 * Main menu button handlers. Start resets the global time scale that a level may have left slowed.
 * The others open a link, load a scene by name, save the typed name, or show an ad and quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    public InputField nameField;

    void Start()
    {
        Time.timeScale = 1;
    }

    void Update()
    {

    }

    public void openThisLink(string link)
    {
        Application.OpenURL(link);
    }

    public void gotoLevel(string levelName)
    {
        Application.LoadLevel(levelName);
    }

    public void getUserName()
    {
        PlayerPrefs.SetString("playerName", nameField.text);
    }


    public void quitGame()
    {
        AdManagero.instance.InterstitialAd("YOUR_QUIT_AD_UNIT_ID");
        Application.Quit();
    }

}
