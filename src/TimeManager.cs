using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's time down while the timer is not paused, and calls times up once it runs out.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public static bool isTimerPaused;

    public Text timerText;

    private GameManager mGameManager;
    float levelTime;
    float timeLeft;

    void Start()
    {
        mGameManager = FindObjectOfType<GameManager>();
        levelTime = mGameManager.mCymeVo.levelTimes[PlayerPositionManager.currentLevel];
        timeLeft = levelTime;
    }

    void Update()
    {
        if (isTimerPaused == false && timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                timeLeft = 0;
                mGameManager.timesUpNow();
            }
            timerText.text = ((int)timeLeft).ToString();
        }
    }

    /// <summary>
    /// 3 stars while more than two thirds of the time is left, 2 while more than one third, else 1.
    /// </summary>
    public int givingStars()
    {
        if (timeLeft > levelTime * 2 / 3)
        {
            return 3;
        }
        if (timeLeft > levelTime / 3)
        {
            return 2;
        }
        return 1;
    }

    public void setPlayerCash()
    {
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
    }
}
