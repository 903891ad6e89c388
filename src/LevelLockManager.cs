/*
 * Builds the level selection screen from the PlayerPrefs values GameManager writes. Awake reads
 * nine unlock flags and ten star counts. Start copies the flags into levelLocks, disables the
 * button of each locked level, removes the lock child of each unlocked one and lights the earned
 * stars. startLevel stores the chosen level in the static PlayerPositionManager.currentLevel and
 * switches to the loading panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLockManager : MonoBehaviour
{
    public GameObject[] OnStarsLevelOne;
    public GameObject[] OnStarsLevelTwo;
    public GameObject[] OnStarsLevelThree;
    public GameObject[] OnStarsLevelFour;
    public GameObject[] OnStarsLevelFive;
    public GameObject[] OnStarsLevelSix;
    public GameObject[] OnStarsLevelSeven;
    public GameObject[] OnStarsLevelEight;
    public GameObject[] OnStarsLevelNine;
    public GameObject[] OnStarsLevelTen;


    int levelOneStars;
    int levelTwoStars;
    int levelThreeStars;
    int levelFourStars;
    int levelFiveStars;
    int levelSixStars;
    int levelSevenStars;
    int levelEightStars;
    int levelNineStars;
    int levelTenStars;


    int levelTwo;
    int levelThere;
    int levelFour;
    int levelFive;
    int levelSix;
    int levelSeven;
    int levelEight;
    int levelNine;
    int levelTen;


    /// <summary>
    /// Flags for levels two to ten, in order. levelLocks[i] drives buttons[i], so buttons must list
    /// those nine buttons, with no entry for level one.
    /// </summary>
    int[] levelLocks = new int[9];
    public GameObject[] buttons;

	public GameObject loadingScene;
	public GameObject levelSelectionScene;

    void Awake()
    {
        // GetInt returns 0 for a missing key, so a level that was never unlocked reads as locked.
        levelTwo = PlayerPrefs.GetInt("levelTwo");
        levelThere = PlayerPrefs.GetInt("levelThere");
        levelFour = PlayerPrefs.GetInt("levelFour");
        levelFive = PlayerPrefs.GetInt("levelFive");
        levelSix = PlayerPrefs.GetInt("levelSix");
        levelSeven = PlayerPrefs.GetInt("levelSeven");
        levelEight = PlayerPrefs.GetInt("levelEight");
        levelNine = PlayerPrefs.GetInt("levelNine");
        levelTen = PlayerPrefs.GetInt("levelTen");

        // Star counts are read in Awake, so they are ready when Start calls allLevelStars.
        gettingStarValues();
    }

    void Start()
    {
        levelLocks[0] = levelTwo;
        levelLocks[1] = levelThere;
        levelLocks[2] = levelFour;
        levelLocks[3] = levelFive;
        levelLocks[4] = levelSix;
        levelLocks[5] = levelSeven;
        levelLocks[6] = levelEight;
        levelLocks[7] = levelNine;
        levelLocks[8] = levelTen;

        lockUnlock();
        allLevelStars();
    }

    void lockUnlock()
    {
        for (int i = 0; i < levelLocks.Length; i++)
        {
            int num = levelLocks[i];
            // A locked button stays on screen but cannot be pressed. An unlocked one loses child
            // 1, so each button needs at least two children.
            if (num == 0)
            {
                Debug.Log("value of num is now  " + num);
                buttons[i].transform.GetComponent<Button>().interactable = false;
            }
            else
            {
                Destroy(buttons[i].transform.GetChild(1).gameObject);
            }

        }

    }

	public void startLevel(int levelNumber)
	{
		// levelNumber is zero-based, matching GameManager's switches, where 0 is level one.
		PlayerPositionManager.currentLevel = levelNumber;
		loadingScene.SetActive (true);
		levelSelectionScene.SetActive (false);

	}

    public void backToMain()
    {
        // Loads a scene by name, so "startMenu" here and "shop" below must be scenes in the build.
        Application.LoadLevel("startMenu");
    }

    void gettingStarValues()
    {
        levelOneStars = PlayerPrefs.GetInt("levelOneStars");
        Debug.Log(levelOneStars + " This is we get from Prefs for stars");
        levelTwoStars = PlayerPrefs.GetInt("levelTwoStars");
        levelThreeStars = PlayerPrefs.GetInt("levelThreeStars");
        levelFourStars = PlayerPrefs.GetInt("levelFourStars");
        levelFiveStars = PlayerPrefs.GetInt("levelFiveStars");
        levelSixStars = PlayerPrefs.GetInt("levelSixStars");
        levelSevenStars = PlayerPrefs.GetInt("levelSevenStars");
        levelEightStars = PlayerPrefs.GetInt("levelEightStars");
        levelNineStars = PlayerPrefs.GetInt("levelNineStars");
        levelTenStars = PlayerPrefs.GetInt("levelTenStars");
    }

    void allLevelStars()
    {
        starRecieved(OnStarsLevelOne, levelOneStars);
        starRecieved(OnStarsLevelTwo, levelTwoStars);
        starRecieved(OnStarsLevelThree, levelThreeStars);
        starRecieved(OnStarsLevelFour, levelFourStars);
        starRecieved(OnStarsLevelFive, levelFiveStars);
        starRecieved(OnStarsLevelSix, levelSixStars);
        starRecieved(OnStarsLevelSeven, levelSevenStars);
        starRecieved(OnStarsLevelEight, levelEightStars);
        starRecieved(OnStarsLevelNine, levelNineStars);
        starRecieved(OnStarsLevelTen, levelTenStars);
    }

    public void starRecieved(GameObject[] OnStarsArray, int number)
    {
        // Lights the first number entries: 3 stars turns on elements 0 to 2, and 0 turns on none.
        // Stars are never turned off here, and number must not exceed the array length.
        for (int i = 0; i < number; i++)
        {
            OnStarsArray[i].SetActive(true);
        }
    }

    public void backToShop()
    {
        Application.LoadLevel("shop");
    }

}
