/*
 * Each test checks a boundary or an ignored call, such as star thresholds, health that does not
 * fail, drag limits and a camera call made before the camera list is filled.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void StarsFollowTheTimeLeft()
    {
        // With 10 s used the level gets three stars. With 50 s used the later completion
        // overwrites that with one star.
        var game = AtLevel(0).Run("wait 10", "GameManager.levelComplete");
        Assert.Equal(3, PlayerPrefs.GetInt("levelOneStars"));
        game.Run("wait 40", "GameManager.levelComplete");
        Assert.Equal(1, PlayerPrefs.GetInt("levelOneStars"));
    }

    [Fact]
    public void HealthAboveTwoOrAReachedDestinationFailsNothing()
    {
        // A health of 2.5 is above the fail limit, so no failed menu appears even after 3 s.
        var game = AtLevel(0).Run("set healthBar 2.5", "GameManager.GameFailed", "wait 3");
        Assert.False(Shown("levelFailedMenu"));
        game.Run("GameManager.oppnentWon");
        // oppnentWon slows time to 0.3, unless the level is already complete.
        Assert.Equal(0.3f, Time.timeScale);
        AtLevel(0).Run("GameManager.levelComplete", "GameManager.oppnentWon");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DragStopsPastItsBounds()
    {
        // With the camera already beyond 10.1 on either side, a drag that would move it further
        // has no effect.
        new Game().Run("set MainCamera 10.1 0 0", "mouse 850 300 down", "mouse 950 300 hold");
        Assert.Equal(10.1, Find("MainCamera").transform.position.x, 4);
        new Game().Run("set MainCamera -10.1 0 0", "mouse 150 300 down", "mouse 50 300 hold");
        Assert.Equal(-10.1, Find("MainCamera").transform.position.x, 4);
    }

    [Fact]
    public void LeftCameraActiveFindsMissingCamerasAgain()
    {
        AtLevel(0).Run("CameraController.LeftCameraActive");
        Assert.Equal(new[] { "LeftCamera" }, ShownOf("RccCamera", "LeftCamera", "FrontCamera", "RightCamera"));
    }
}
