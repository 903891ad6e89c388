/*
 * Each test drives a fresh Game through typed commands and waits, then reads objects, components,
 * PlayerPrefs and the shared log to check one behaviour of the scenes. Scene 0 opens the start
 * menu and scene 2 opens level selection. AtLevel enters a level that has its objective already
 * read, so the timer is running from the first step. Because every Game resets the static engine,
 * a test can make several Game objects in sequence and check each one after the one before it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// One test a job of ../shared/jobs.md, through the scenes the example builds and the commands it takes.
/// </summary>
public class JobTests
{
    /// <summary>
    /// ShownOf keeps this order, so each expected array checks both which panels are active and
    /// that no other panel is.
    /// </summary>
    static readonly string[] panels = { "StartMenu", "Shop", "LevelSelection", "Loading" };

    [Fact]
    public void MenuPanels()
    {
        new Game(2);
        Assert.Equal(new[] { "LevelSelection" }, ShownOf(panels));
        new Game(0).Run("GameSceneManager.goToShop");
        Assert.Equal(new[] { "Shop" }, ShownOf(panels));
        new Game(0).Run("GameSceneManager.goToShop", "GameSceneManager.MainMenu");
        Assert.Equal(new[] { "StartMenu" }, ShownOf(panels));
    }

    [Fact]
    public void MainMenu()
    {
        var game = new Game(2);
        // The time scale is slowed first, so the later check of 1 shows that one of the menu
        // commands restores it.
        Time.timeScale = 0.01f;
        game.Run("GameSceneManager.MainMenu", "set NameField Ann Lee", "MainMenuManager.getUserName", "MainMenuManager.openThisLink https://example.com");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("PlayerPrefs playerName = Ann Lee", game.log);
        Assert.Contains("OpenURL https://example.com", game.log);
        game.Run("MainMenuManager.quitGame");
        Assert.Contains("Ad: interstitial ad YOUR_QUIT_AD_UNIT_ID", game.log);
        Assert.True(Engine.quit);
        new Game().Run("MainMenuManager.gotoLevel Level");
        Assert.Equal("Level", Engine.loadedScene);
    }

    [Fact]
    public void LevelSelectionUnlocksSavedLevelsOnly()
    {
        // Level 2 is unlocked by its saved flag. Level 3 stays locked, but it still shows the two
        // stars saved for it. Level 2 shows no star because no star count was saved for it.
        new Game(2, ("levelTwo", 1), ("levelThreeStars", 2));
        Assert.True(Get<Button>("Level2Button").interactable);
        Assert.Null(Find("Level2Lock"));
        Assert.False(Get<Button>("Level3Button").interactable);
        Assert.NotNull(Find("Level3Lock"));
        Assert.Equal(new[] { "Level3Star1", "Level3Star2" }, ShownOf("Level2Star1", "Level3Star1", "Level3Star2", "Level3Star3"));
        // The number given is stored unchanged as the current level index.
        new Game(2).Run("LevelLockManager.startLevel 4");
        Assert.Equal(4, PlayerPositionManager.currentLevel);
        Assert.Equal(new[] { "Loading" }, ShownOf(panels));
        new Game(2).Run("LevelLockManager.backToMain");
        Assert.Equal("startMenu", Engine.loadedScene);
        new Game(2).Run("LevelLockManager.backToShop");
        Assert.Equal("shop", Engine.loadedScene);
    }

    [Fact]
    public void LoadingFollowsProgressThenOpensLevel()
    {
        new Game(2).Run("LevelLockManager.startLevel 0");
        Assert.Null(Find("Music"));
        var progress = new List<float>();
        // Samples the slider once per 1/60 s step while the loading scene is still open. The cap
        // of 20 samples ends the loop if the level never loads, and the scene check below then
        // fails.
        while (Engine.loadedScene == "AllScenes" && progress.Count < 20)
        {
            progress.Add(Get<Slider>("LoadingSlider").value);
            // The label reads "Almost Ready" only when the progress is above 0.8, and it is empty
            // otherwise.
            Assert.Equal(progress.Last() > 0.8f ? "Almost Ready" : "", Get<Text>("LoadingText").text);
            Engine.Step(1 / 60f);
        }
        // The progress never decreases, and it stops at 0.9 rather than 1.
        Assert.Equal(progress.OrderBy(p => p), progress);
        Assert.Equal(0.9f, progress.Last());
        Assert.Equal("Level", Engine.loadedScene);
    }

    [Fact]
    public void MusicSurvivesMenusOnlyAndStaysSingle()
    {
        var game = new Game().Run("wait 0.1");
        var music = Find("Music");
        // Loading AllScenes keeps the same Music object. There is still exactly one, and the
        // static instance points to it.
        game.Run("MainMenuManager.gotoLevel AllScenes", "wait 0.1");
        Assert.Equal(music, Engine.Objects.Single(o => o.name == "Music"));
        Assert.True(music && MusicManager.instance.gameObject == music);
        game.Run("MainMenuManager.gotoLevel Level", "wait 0.02");
        // Loading Level destroys the music, so the object tests false.
        Assert.False(music);
    }

    [Fact]
    public void LevelStartsWithItsObjective()
    {
        var game = new Game(2, ("playerCash", 500)).Run("LevelLockManager.startLevel 3", "wait 0.2");
        // Index 3 is shown as "Level 4" in the objective text.
        Assert.Equal("Level 4: reach the destination in 90 seconds", Get<Text>("objText").text);
        // Until readForGame runs, only the objective menu is up, time runs at 0.01 and the level
        // timer is paused.
        Assert.Equal(new[] { "objectiveMenu" }, ShownOf("objectiveMenu", "pauseMenu", "levelFailedMenu", "levelCompleteMenu", "timesUp", "Star1", "Star2", "Star3"));
        Assert.Equal(500, GameManager.PLAYER_CASH);
        Assert.Equal(0.01f, Time.timeScale);
        Assert.True(TimeManager.isTimerPaused);
        Assert.Contains("mAudioSource plays bgMusic", game.log);
        game.Run("GameManager.readForGame");
        Assert.False(Shown("objectiveMenu"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(TimeManager.isTimerPaused);
    }

    [Fact]
    public void TimerCountsDownUnlessPausedThenTimesUp()
    {
        var game = AtLevel(0).Run("wait 10");
        // The timer shows 50 after 10 s of play, so level 0 starts at 60 s.
        Assert.Equal("50", Get<Text>("timerText").text);
        TimeManager.isTimerPaused = true;
        game.Run("wait 10");
        Assert.Equal("50", Get<Text>("timerText").text);
        TimeManager.isTimerPaused = false;
        // Splitting the last stretch into 49.9 s and 0.2 s brackets the moment the timer reaches
        // zero. Times up shows only after it does.
        game.Run("wait 49.9");
        Assert.False(Shown("timesUp"));
        game.Run("wait 0.2");
        Assert.True(Shown("timesUp"));
        Assert.Equal(0.01f, Time.timeScale);
    }

    [Fact]
    public void PauseAndResume()
    {
        var game = AtLevel(0).Run("GameManager.pauseGame");
        Assert.Contains("Ad: full reward ad YOUR_PAUSE_AD_UNIT_ID", game.log);
        Assert.True(Shown("pauseMenu"));
        Assert.Equal(0.01f, Time.timeScale);
        Assert.True(TimeManager.isTimerPaused);
        game.Run("GameManager.resumeGame");
        Assert.Contains("Ad: interstitial ad YOUR_INTERSTITIAL_AD_UNIT_ID", game.log);
        Assert.False(Shown("pauseMenu"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(TimeManager.isTimerPaused);
    }

    [Fact]
    public void FailingShowsTheMenuOncePerLevelLoad()
    {
        // A health of 2 counts as low enough to fail. The menu appears between 2.4 s and 2.6 s
        // after the first call.
        var game = AtLevel(0).Run("set healthBar 2", "GameManager.GameFailed", "GameManager.GameFailed", "wait 2.4");
        Assert.False(Shown("levelFailedMenu"));
        game.Run("wait 0.2");
        Assert.True(Shown("levelFailedMenu"));
        Assert.Equal(0.01f, Time.timeScale);
        // Only one failed ad is logged, so the second GameFailed call is ignored.
        Assert.Single(game.log, "Ad: full reward ad YOUR_FAILED_AD_UNIT_ID");
        // After a restart, failing works again, so the once-only guard resets on each level load.
        game.Run("GameManager.restartGame", "wait 0.2", "GameManager.readForGame", "set healthBar 1", "GameManager.GameFailed", "wait 2.6");
        Assert.True(Shown("levelFailedMenu"));
    }

    [Fact]
    public void DestinationCollisionCompletesAtOnce()
    {
        AtLevel(0).Run("collide Destination Player");
        Assert.True(Shown("levelCompleteMenu"));
    }

    [Fact]
    public void DestinationTriggerCelebratesThenCompletes()
    {
        var game = AtLevel(0);
        Find("CarCamera").SetActive(true);
        game.Run("trigger Destination Player");
        // The trigger switches from the car camera to the destination camera and starts the
        // fireworks.
        Assert.Equal(new[] { "DestinationCamra", "fireWorks" }, ShownOf("DestinationCamra", "CarCamera", "fireWorks"));
        Assert.Contains("mAudioSource plays levelCompleteSound", game.log);
        game.Run("wait 0.9");
        // The player is still non-kinematic at 0.9 s, and it is kinematic by 6.9 s.
        Assert.False(Get<Rigidbody>("Player").isKinematic);
        game.Run("wait 0.2", "wait 5.8");
        Assert.True(Get<Rigidbody>("Player").isKinematic);
        // The complete menu appears between 6.9 s and 7.1 s after the trigger.
        Assert.False(Shown("levelCompleteMenu"));
        game.Run("wait 0.2");
        Assert.True(Shown("levelCompleteMenu"));
    }

    [Fact]
    public void LevelCompleteRewardsCashStarsAndUnlock()
    {
        // Completing after 30 s of the 60 s timer gives two stars. The level earns 1000, which
        // raises the saved cash from 500 to 1500, and it unlocks level 2.
        var game = AtLevel(0, ("playerCash", 500)).Run("wait 30", "GameManager.levelComplete");
        Assert.Contains("Ad: full reward ad YOUR_MISSION_END_AD_UNIT_ID", game.log);
        Assert.True(Shown("levelCompleteMenu"));
        Assert.Equal("获得金币 1000", Get<Text>("cashEarn").text);
        Assert.Equal(1500, PlayerPrefs.GetInt("playerCash"));
        Assert.Equal(new[] { "Star1", "Star2" }, ShownOf("Star1", "Star2", "Star3"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelOneStars"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelTwo"));
    }

    [Fact]
    public void AfterTheLevel()
    {
        // nextLevel moves the index to 1 without paying the reward again and returns to level
        // selection.
        AtLevel(0, ("playerCash", 500)).Run("GameManager.levelComplete", "GameManager.nextLevel");
        Assert.Equal(1, PlayerPositionManager.currentLevel);
        Assert.Equal(1500, PlayerPrefs.GetInt("playerCash"));
        Assert.Equal(new[] { "LevelSelection" }, ShownOf(panels));
        Assert.True(Get<Button>("Level2Button").interactable);

        var game = AtLevel(5).Run("GameManager.restartGame");
        Assert.Contains("Ad: interstitial ad YOUR_INTERSTITIAL_AD_UNIT_ID", game.log);
        Assert.Equal(new[] { "Loading" }, ShownOf(panels));
        game.Run("wait 0.2");
        // Restarting index 5 reloads the level, whose objective reads "Level 6" with 110 s.
        Assert.Equal("Level 6: reach the destination in 110 seconds", Get<Text>("objText").text);

        game.Run("GameManager.backToMain");
        // Restart and backToMain each log one interstitial ad.
        Assert.Equal(2, game.log.Count(l => l == "Ad: interstitial ad YOUR_INTERSTITIAL_AD_UNIT_ID"));
        Assert.Equal(new[] { "StartMenu" }, ShownOf(panels));
    }

    [Fact]
    public void RobotAndVehicleSwapOnTheirTimes()
    {
        var game = AtLevel(0).Run("GamePlayController.OnClickRoboToVehical");
        Assert.Contains("RobotAnimator trigger change", game.log);
        // At the start of the change, the robot, its aim, health and power are hidden. The
        // transform effect is shown and is detached from any parent.
        Assert.Equal(new[] { "RobotToVehical", "carPwr", "RobotPhaseChanging" }, ShownOf("AimCanvas", "Robot", "RobotToVehical", "Health", "carPwr", "roboPwr", "RobotPhaseChanging"));
        Assert.Null(Find("RobotToVehical").transform.parent);
        // The phase-change marker is gone by 1.8 s, and the vehicle setup is in place by 3.05 s.
        game.Run("wait 1.8");
        Assert.False(Shown("RobotPhaseChanging"));
        game.Run("wait 1.25");
        Assert.Equal(new[] { "Vehical", "CarCamera", "VehicalsControls", "Health" }, ShownOf("Vehical", "CarCamera", "RobotCamera", "VehicalsControls", "RobotControls", "MobileUI", "RobotToVehical", "Health"));
        // The map follows whichever body is active, and the inactive body is parented under the
        // other body's reference point.
        Assert.Equal(Find("Vehical").transform, Get<MapCanvasController>("map").playerTransform);
        Assert.Equal(Find("VehicalParentReff").transform, Find("Robot").transform.parent);
        game.Run("wait 0.75");
        // The robot phase-change marker returns by 3.8 s.
        Assert.True(Shown("RobotPhaseChanging"));

        game.Run("GamePlayController.OnclickVehicleToRobot", "wait 1.55");
        Assert.Contains("CarAnimator trigger change", game.log);
        // In the reverse change, the vehicle and health are hidden, and only the transform effect
        // and the robot power are shown.
        Assert.Equal(new[] { "VehicalToRobot", "roboPwr" }, ShownOf("Vehical", "VehicalToRobot", "VehicalPhaseChanging", "Health", "carPwr", "roboPwr"));
        game.Run("wait 1.5");
        Assert.Equal(new[] { "Robot", "RobotCamera", "RobotControls", "MobileUI", "AimCanvas", "Health" }, ShownOf("Robot", "VehicalToRobot", "RobotCamera", "CarCamera", "VehicalsControls", "RobotControls", "MobileUI", "AimCanvas", "Health"));
        Assert.Equal(Find("Robot").transform, Get<MapCanvasController>("map").playerTransform);
        Assert.Equal(Find("RobotParentReff").transform, Find("Vehical").transform.parent);
    }

    [Fact]
    public void FireBulletPushesOneBulletPerGun()
    {
        var game = AtLevel(0);
        // Turning Gun2 along x separates the two force lines, which makes it possible to see that
        // each bullet is pushed along its own gun's forward.
        Find("Gun2").transform.forward = new Vector3(1, 0, 0);
        game.Run("GamePlayController.FireBullet");
        var bullets = Engine.Objects.Where(o => o.name == "Bullet(Clone)").Select(o => o.transform.position.ToString());
        // The two bullets are listed in the same order as the force lines in the log, one per gun.
        Assert.Equal(new[] { "(1, 1, 0)", "(-1, 1, 0)" }, bullets);
        Assert.Equal(new[] { "Bullet(Clone) force (0, 0, 100000)", "Bullet(Clone) force (100000, 0, 0)" }, game.log.Where(l => l.Contains("force")));
    }

    [Fact]
    public void EnemiesWithoutTargetGetThePlayerAfterSevenSeconds()
    {
        var game = AtLevel(0).Run("GamePlayController.setTarget", "wait 3");
        Assert.Null(Get<EnemyShoot>("Enemy2").getPlayer);
        // Enemy1 already has a target, so the seven-second assignment must leave it alone.
        Get<EnemyShoot>("Enemy1").getPlayer = Find("Enemy2").transform;
        game.Run("wait 3.9");
        // At 6.9 s Enemy2 still has no target, and by 7.1 s it targets the player.
        Assert.Null(Get<EnemyShoot>("Enemy2").getPlayer);
        game.Run("wait 0.2");
        Assert.Equal(Find("Player").transform, Get<EnemyShoot>("Enemy2").getPlayer);
        Assert.Equal(Find("Enemy2").transform, Get<EnemyShoot>("Enemy1").getPlayer);
    }

    [Fact]
    public void CameraViewsCycle()
    {
        var cameras = new[] { "RccCamera", "LeftCamera", "FrontCamera", "RightCamera" };
        var game = AtLevel(0).Run("wait 1.9");
        // All four cameras stay on until somewhere between 1.9 s and 2.1 s, and after that only
        // the RCC camera is on.
        Assert.Equal(cameras, ShownOf(cameras));
        game.Run("wait 0.2");
        Assert.Equal(new[] { "RccCamera" }, ShownOf(cameras));
        // The first press keeps the RCC camera. Later presses go Left, Front, Right and then wrap
        // back to RCC.
        foreach (var expected in new[] { "RccCamera", "LeftCamera", "FrontCamera", "RightCamera", "RccCamera", "LeftCamera" })
        {
            game.Run("CameraController.MiddlePressed");
            Assert.Equal(new[] { expected }, ShownOf(cameras));
        }
    }

    [Fact]
    public void DragPansTheCamera()
    {
        // A press at x 850 and then two holds at 950 move the camera to x 0.4, so the second hold
        // at the same point adds nothing.
        new Game().Run("mouse 850 300 down", "mouse 950 300 hold", "mouse 950 300 hold");
        Assert.Equal(0.4, Find("MainCamera").transform.position.x, 4);
    }

    [Fact]
    public void SuspensionFollowsTheWheel()
    {
        AtLevel(0).Run("set Body 5 0 7", "set Wheel 2 1 3", "wait 0.02");
        // With the wheel at y 1, the body's local y becomes 1.32, while its x and z stay at 5 and
        // 7.
        Assert.Equal("(5, 1.32, 7)", Find("Body").transform.localPosition.ToString());
    }
}
