/*
 * Runs a single level: the objective panel, pausing, failure, completion and rewards, and the
 * return to the shared menu scene. The static PlayerPositionManager.currentLevel, counted from 0,
 * selects the objective text, cash reward, saved star key and the next level to unlock. Pausing
 * sets Time.timeScale to 0.01 rather than 0 and raises TimeManager's static pause flag; resuming
 * sets 1 and clears it. Before "AllScenes" loads, the static Scene value tells GameSceneManager
 * which panel to open: 0 for the main menu, 1 for loading, 2 for level selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Slider healthBar;

    public CymeVoStudio mCymeVo;

	public AudioSource mAudioSource;
	public AudioClip bgMusic;
	public AudioClip levelCompleteSound;

    /// <summary>
    /// Stars from the last completion. savingStarsToPrefs writes this field, so it has to be set
    /// first.
    /// </summary>
    int starsRecieved;
    public GameObject[] onStars;
	public TimeManager mTimeManager;

	bool isPlayerReached;
	public PlayerPositionManager mPlayerPosManager;
    public Text cashEarn;
    /// <summary>
    /// Static, so the total outlives scene loads. Start reloads it from PlayerPrefs, which returns
    /// 0 when the key is absent.
    /// </summary>
    public static int PLAYER_CASH;
    public GameObject pauseMenu;
    public GameObject levelFailedMenu;
    public GameObject levelCompleteMenu;
    public GameObject timesUp;

    public static int Scene;
    public static int isBannerCalled = 0;

	public GameObject objectiveMenu;
	public Text objText;


    void Awake()
    {
        // Time.timeScale is global and survives scene loads, so a level entered from a paused or
        // failed state would otherwise start slowed.
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
        levelFailedMenu.SetActive(false);
        levelCompleteMenu.SetActive(false);
		objectiveMenu.SetActive (false);
        timesUp.SetActive(false);
		isPlayerReached = false;
		// Runs in Awake, so currentLevel has to be set before this scene loads. Indices outside 0
		// to 9 leave objText unchanged.
		objectiveSetter(PlayerPositionManager.currentLevel);

    }
    // Use this for initialization
    void Start()
    {
        PLAYER_CASH = PlayerPrefs.GetInt("playerCash");
    
        hideOnStars();
		showObjectives ();

		mAudioSource.clip = bgMusic;
		mAudioSource.Play ();
    }

	public void showObjectives()
	{
		// 0.01 slows the game a hundredfold instead of stopping it, so physics and scaled timers
		// still creep forward while the panel is open.
		Time.timeScale = 0.01F;
		objectiveMenu.SetActive (true);
		TimeManager.isTimerPaused = true;
	}

	public void readForGame()
	{
		Time.timeScale = 1;
		hideObjective ();
	}

	public void hideObjective()
	{
		objectiveMenu.SetActive (false);
		Time.timeScale = 1;
		TimeManager.isTimerPaused = false;
	}

	public void pauseGame()
	{
       AdManagero.instance.fullRewardAd("YOUR_PAUSE_AD_UNIT_ID");
        
        pauseMenu.SetActive(true);
		Time.timeScale = 0.01f;
		TimeManager.isTimerPaused = true;
	}

	public void resumeGame()
	{
        AdManagero.instance.InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        pauseMenu.SetActive(false);
		Time.timeScale = 1;
		TimeManager.isTimerPaused = false;
	}

	public void restartGame()
	{
        AdManagero.instance.InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        // Scene 1 makes GameSceneManager open the loading panel after "AllScenes" loads.
        // currentLevel is left unchanged.
        Scene = 1;
        Application.LoadLevel("AllScenes");
    }

    public void timesUpNow()
    {
        timesUp.SetActive(true);
		Time.timeScale = 0.01f;
    }

    public void levelFailed()
    {
        // The flag on the ad manager lets this body run once; later calls do nothing while the
        // flag stays true.
        if(AdManagero.instance.failed == false)
        {
            AdManagero.instance.failed = true;
            AdManagero.instance.fullRewardAd("YOUR_FAILED_AD_UNIT_ID");
            levelFailedMenu.SetActive(true);
            Time.timeScale = 0.01f;
        }
        
    }

	public void oppnentWon()
	{
		if(isPlayerReached == false)
		{
			// Slows time to 0.3 only while the player has not reached the destination.
			// levelComplete sets the flag and Awake clears it.
			Time.timeScale = 0.3f;
		}
	}

    public void GameFailed()
    {
        // Health at or below 2 schedules the failure menu 2.5 seconds later in scaled time. At a
        // timeScale of 0.01 that wait would take 250 real seconds.
        if (healthBar.value <= 2)
        {
            Invoke("levelFailed", 2.5f);
        }
    }

	public void levelComplete()
	{
        AdManagero.instance.fullRewardAd("YOUR_MISSION_END_AD_UNIT_ID");
        levelCompleteMenu.SetActive(true);
		// Rewards and unlocks share the same zero-based index. At index 2 the player gains 2000
		// cash, the stars go to levelThreeStars and levelFour is unlocked.
		cashEarned (PlayerPositionManager.currentLevel);
		isPlayerReached = true;
        // The star count comes from the time manager and has to be stored before showOnStars and
        // savingStarsToPrefs read it.
        starsRecieved = mTimeManager.givingStars();
        showOnStars(starsRecieved);
        savingStarsToPrefs(PlayerPositionManager.currentLevel);
		unlockLevels (PlayerPositionManager.currentLevel);
	}

	public void playLevelCompleteSounds()
	{
		mAudioSource.clip = levelCompleteSound;
		mAudioSource.Play ();
	}

    void showOnStars(int number)
    {
        // Lights the first number stars, so 3 turns on onStars[0] to onStars[2]. number must not
        // exceed onStars.Length.
        for (int i = 0; i < number; i++)
        {
            onStars[i].SetActive(true);
        }
    }

    void hideOnStars()
    {
        for (int i = 0; i < onStars.Length; i++)
        {
            onStars[i].SetActive(false);
        }
    }

    void savingStarsToPrefs(int number)
    {
        // Key names must match those LevelLockManager reads. Indices past 9 save nothing.
        switch (number)
        {
            case 0:
                PlayerPrefs.SetInt("levelOneStars", starsRecieved);
                break;
            case 1:
                PlayerPrefs.SetInt("levelTwoStars", starsRecieved);
                break;
            case 2:
                PlayerPrefs.SetInt("levelThreeStars", starsRecieved);
                break;
            case 3:
                PlayerPrefs.SetInt("levelFourStars", starsRecieved);
                break;
            case 4:
                PlayerPrefs.SetInt("levelFiveStars", starsRecieved);
                break;
            case 5:
                PlayerPrefs.SetInt("levelSixStars", starsRecieved);
                break;
            case 6:
                PlayerPrefs.SetInt("levelSevenStars", starsRecieved);
                break;
            case 7:
                PlayerPrefs.SetInt("levelEightStars", starsRecieved);
                break;
            case 8:
                PlayerPrefs.SetInt("levelNineStars", starsRecieved);
                break;
            case 9:
                PlayerPrefs.SetInt("levelTenStars", starsRecieved);
                break;
            default:
                break;
        }
    }

	void objectiveSetter(int number)
	{
		// Index n shows levelObjectives[n], so the asset needs at least ten entries to cover
		// levels 0 to 9.
		switch (number)
		{
		case 0:
			objText.text = mCymeVo.levelObjectives [0];
			break;
		case 1:
			objText.text = mCymeVo.levelObjectives [1];
			break;
		case 2:
			objText.text = mCymeVo.levelObjectives [2];
			break;
		case 3:
			objText.text = mCymeVo.levelObjectives [3];
			break;
		case 4:
			objText.text = mCymeVo.levelObjectives [4];
			break;
		case 5:
			objText.text = mCymeVo.levelObjectives [5];
			break;
		case 6:
			objText.text = mCymeVo.levelObjectives [6];
			break;
		case 7:
			objText.text = mCymeVo.levelObjectives [7];
			break;
		case 8:
			objText.text = mCymeVo.levelObjectives [8];
			break;
		case 9:
			objText.text = mCymeVo.levelObjectives [9];
			break;
		default:
			break;
		}
	}

    void unlockLevels(int number)
    {
        // Completing index n sets the flag for the level after it, which LevelLockManager reads to
        // enable that level's button. Index 9 has no later level and sets nothing.
        switch (number)
        {
            case 0:
                PlayerPrefs.SetInt("levelTwo", 1);
                break;
            case 1:
                PlayerPrefs.SetInt("levelThere", 1);
                break;
            case 2:
                PlayerPrefs.SetInt("levelFour", 1);
                break;
            case 3:
                PlayerPrefs.SetInt("levelFive", 1);
                break;
            case 4:
                PlayerPrefs.SetInt("levelSix", 1);
                break;
            case 5:
                PlayerPrefs.SetInt("levelSeven", 1);
                break;
            case 6:
                PlayerPrefs.SetInt("levelEight", 1);
                break;
            case 7:
                PlayerPrefs.SetInt("levelNine", 1);
                break;
            case 8:
                PlayerPrefs.SetInt("levelTen", 1);
                break;
            default:
                break;
        }
    }

    void cashEarned(int number)
    {
        // Every call adds the reward to PLAYER_CASH, saves the total and shows the amount. An
        // index outside 0 to 9 changes nothing, including the label.
        switch (number)
        {
            case 0:
                cashEarn.text = "获得金币 " + 1000;
                PLAYER_CASH += 1000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 1:
                cashEarn.text = "获得金币 " + 1500;
                PLAYER_CASH += 1500;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 2:
                cashEarn.text = "获得金币 " + 2000;
                PLAYER_CASH += 2000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 3:
                cashEarn.text = "获得金币 " + 3000;
                PLAYER_CASH += 3000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 4:
                cashEarn.text = "获得金币 " + 4000;
                PLAYER_CASH += 4000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 5:
                cashEarn.text = "获得金币 " + 5000;
                PLAYER_CASH += 5000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 6:
                cashEarn.text = "获得金币 " + 5500;
                PLAYER_CASH += 5500;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 7:
                cashEarn.text = "获得金币 " + 6000;
                PLAYER_CASH += 6000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 8:
                cashEarn.text = "获得金币 " + 7000;
                PLAYER_CASH += 7000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
            case 9:
                cashEarn.text = "获得金币 " + 10000;
                PLAYER_CASH += 10000;
                PlayerPrefs.SetInt("playerCash", PLAYER_CASH);
                break;
        }
    }

	public void nextLevel()
	{
        // Scene 2 makes GameSceneManager open level selection after "AllScenes" loads.
        Scene = 2;
		mTimeManager.setPlayerCash ();
        
        levelCompleteMenu.SetActive(false);
		Time.timeScale = 1;
		unlockLevels (PlayerPositionManager.currentLevel);
        // unlockLevels writes 1 again, so the flag set in levelComplete stays as it was.
        // currentLevel is raised before the reload, so the next scene's Awake reads the following
        // level.
        PlayerPositionManager.currentLevel++;
        Application.LoadLevel("AllScenes");
    }

	public void backToMain()
	{
        AdManagero.instance.InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
       
        Scene = 0;
        // Scene 0 opens the main menu, and isBannerCalled is reset to 0.
        isBannerCalled = 0;
        Application.LoadLevel("AllScenes");
    }

}
