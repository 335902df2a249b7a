using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the level scripts do, on the example's scene.
public class JobTests
{
    internal static bool Active(string name)
    {
        // A name that Build did not register as a button makes Find return null, so this throws
        // NullReferenceException.
        return Level.buttons.Find(b => b.name == name).activeSelf;
    }
    /// <summary>Frames until the condition holds, for at most the given seconds.</summary>
    internal static void WaitUntil(System.Func<bool> condition, float seconds)
    {
        // It stops early once the condition holds, so callers assert the condition afterwards to
        // tell success from a timeout; 20 seconds is at most 1000 frames of 0.02.
        for (float t = 0; t < seconds && !condition(); t += Level.Step) Engine.Frame(Level.Step);
    }

    [Fact]
    public void MissionSetupTakesTheLevelPreference()
    {
        // Build set 5 deer and 600 seconds on the fields, and mission 3 replaces them with its own
        // values during the first frame.
        Level.Build(3, 3);
        Assert.Equal(2, Level.general.TotalDeer);
        Assert.Equal(2000, Level.general.TotalTime);
        Assert.Equal(3f, Level.general.positionLeftlock);
        Assert.Equal(-3f, Level.general.positionRightlock);
        Assert.Equal(new[] { "Game Play" }, GoogleAnalytics.instance.screens);
    }

    [Fact]
    public void HudShowsKillsAndTimeCountedInScaledTime()
    {
        Level.Build(6, 1);
        // 1.1 seconds is 55 frames, so one whole second has been counted when the labels are read.
        Level.Wait(1.1f);
        Assert.Equal(new[] { "00:01", "01:00", "0", "1" }, GUI.labels);
        Level.Press("Pausebtn");
        // The pause sets timeScale to 0, so each frame adds 0.02 × 0 to Time.time, and the two
        // seconds of frames leave the count at 1.
        Level.Wait(2);
        Assert.Equal(1, Level.general.TotalSeconds);
    }

    [Fact]
    public void HoldingLeftMovesThePlayerToTheLock()
    {
        Level.Build(3, 1);
        // 50 frames of holding end with the player at 5, to three decimals, and the left button
        // swapped for its disabled twin.
        Level.Hold("Left Button", 1);
        Assert.Equal(5f, Level.general.positionplayer, 3);
        Assert.False(Active("Left Button"));
        Assert.True(Active("Left Disable"));
    }

    [Fact]
    public void FireShootsABulletForOneFrame()
    {
        Level.Build(3, 1);
        Gun gun = GameObject.Find("M24_Gun").GetComponent<Gun>();
        // Down is raised with no frame after it, so the shot is seen before LateUpdate clears
        // bulletFired; the next frame clears it.
        EasyButton.Down("Fire Button");
        Assert.True(gun.bulletFired);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Bullet"));
        Engine.Frame(Level.Step);
        Assert.False(gun.bulletFired);
    }

    [Fact]
    public void ZoomTogglesTheFieldOfView()
    {
        Level.Build(3, 1);
        Level.Press("Zoom Button");
        // 15 and 60 are GunHanddle's zoomView and normalView, and each press flips between them.
        Assert.Equal(15f, Camera.main.fieldOfView);
        Level.Press("Zoom Button");
        Assert.Equal(60f, Camera.main.fieldOfView);
    }

    [Fact]
    public void PauseFreezesAndItsButtonsShowAdsAndGoOn()
    {
        Level.Build(3, 1);
        // The pause press loads a display ad; by the time the menu press has run, two
        // interstitials have been shown.
        Level.Press("Pausebtn");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("load", AdController.calls);
        Assert.True(Active("PauseResume"));
        Level.Press("PauseResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PauseResume"));
        Level.Press("PauseMenu");
        Assert.Equal(2, HZInterstitialAd.shown.Count);
        Assert.Equal("MainManu", Application.loadedLevelName);
    }

    [Fact]
    public void KillingTheTargetPassesTheLevelTwoSecondsLater()
    {
        Level.Build(3, 3);
        // Two kills match the TotalDeer of 2 that mission 3 sets.
        for (int i = 1; i <= 2; i++)
        {
            Level.Press("Fire Button");
            Level.Hit(i);
        }
        // The pass comes two seconds after the last kill: it has not come at 1.9 s (95 frames) but
        // has by 2.1 s.
        Level.Wait(1.9f);
        Assert.False(Level.general.LevelCompleted);
        Level.Wait(0.2f);
        Assert.Contains("Total Score:\t\t\t7500", GUI.labels);
        Assert.Contains("PassedDialogueBox", GUI.textures);
        // Passing mission 3 sets the level4 preference to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("level4"));
        Level.Press("PassedMenu");
        Assert.Equal("MainManu", Application.loadedLevelName);
        Assert.Contains("load", AdController.calls);
        Level.Press("PassedNext");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Level.Press("PassedRetry");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(2, HZInterstitialAd.shown.Count);
    }

    [Fact]
    public void TimeBeyondTheLimitFailsTheLevel()
    {
        Level.Build(6, 1);
        // 62 seconds is 3100 frames, which is beyond mission 6's limit, so the failed dialogue is
        // drawn.
        Level.Wait(62);
        Assert.Equal(61, Level.general.TotalSeconds);
        Assert.Contains("FailedDialogueBox", GUI.textures);
        Assert.Contains("Total Score:\t\t\t0", GUI.labels);
        Assert.True(Active("FailedRetry"));
        Level.Press("FailedMenu");
        Assert.Equal("MainManu", Application.loadedLevelName);
        Assert.Contains("load", AdController.calls);
        Level.Press("FailedRetry");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Single(HZInterstitialAd.shown);
    }

    [Fact]
    public void EscapeShowsADisplayAdAndLeavesForLevelSelection()
    {
        Level.Build(3, 1);
        Level.Escape();
        // The calls are compared as a whole, so nothing in Build or its first frame may call the
        // display-ad plug-in, and Escape must init it once and load once.
        Assert.Equal(new[] { "init YOUR_SECTION_ID display", "load" }, AdController.calls);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void FirstTrackPlaysWhileIdleAndTheSecondAfterAShot()
    {
        Level.Build(3, 1);
        // Before any shot the first source is on and the second is off, and a single Fire press
        // swaps them.
        Assert.True(Level.general.audioArray[0].enabled);
        Assert.False(Level.general.audioArray[1].enabled);
        Level.Press("Fire Button");
        Assert.False(Level.general.audioArray[0].enabled);
        Assert.True(Level.general.audioArray[1].enabled);
    }

    [Fact]
    public void ShowInterstitialAdsInTheFreeVersion()
    {
        Level.Build(3, 1);
        Level.general.ShowInterstitialAds();
        Assert.Equal(new[] { "default" }, HZInterstitialAd.shown);
    }

    [Fact]
    public void DeerStartByMission()
    {
        Level.Build(3, 1);
        DeerMovement deer = Level.deer[0];
        Assert.Equal("WLObjDeer_Looking", deer.animation.playing);
        Assert.Equal(0.5f, deer.animation["WLObjDeer_Looking"].speed);
        Assert.Equal(RigidbodyConstraints.FreezeRotationY, deer.rigidbody.constraints);

        Level.Build(7, 1);
        // Mission 7 picks either clip, so the test accepts both.
        Assert.Contains(Level.deer[0].animation.playing, new[] { "WLObjDeer_Looking", "WLObjDeer_Walking" });

        Level.Build(8, 1);
        Assert.Equal("WLObjDeer_Running", Level.deer[0].animation.playing);
        // Mission 8's deer runs until run clears, within 20 seconds, and ends within 80 units of
        // the DeerSpawnermMid point at 300, 450.
        WaitUntil(() => !Level.deer[0].run, 20);
        Assert.False(Level.deer[0].run);
        Assert.True(Vector3.Distance(Level.deer[0].transform.position, GameObject.Find("DeerSpawnermMid").transform.position) < 80);

        Level.Build(9, 1);
        Assert.Equal("WLObjDeer_Running_B", Level.deer[0].animation.playing);
        // Mission 9's deer is still in the scene at 15 s and removed by 16.5 s, which the Object
        // bool conversion shows as false.
        Level.Wait(15);
        Assert.True(Level.deer[0]);
        Level.Wait(1.5f);
        Assert.False(Level.deer[0]);
    }

    [Fact]
    public void AShotDeerFleesAndOnEarlyMissionsItsArrivalFails()
    {
        Level.Build(1, 1);
        DeerMovement deer = Level.deer[0];
        Level.Press("Fire Button");
        // The shot reaches the deer only after about a second: bulletHit is false at 0.9 s and
        // true by 1.1 s.
        Level.Wait(0.9f);
        Assert.False(deer.bulletHit);
        Level.Wait(0.2f);
        Assert.True(deer.bulletHit);
        Assert.Equal("WLObjDeer_Running", deer.animation.playing);
        // On mission 1 the level fails within 13 more seconds of the shot deer running.
        Level.Wait(13);
        Assert.True(Level.general.LevelFailed);
        Assert.Contains("FailedDialogueBox", GUI.textures);
    }

    [Fact]
    public void AShotDeerRunsOnElsewhere()
    {
        Level.Build(7, 1);
        DeerMovement deer = Level.deer[0];
        Level.Press("Fire Button");
        // On mission 7 the shot deer runs, stays in the scene and does not fail the level.
        WaitUntil(() => deer.run, 20);
        Assert.True(deer.run);
        Assert.True(deer);
        Assert.False(Level.general.LevelFailed);
    }

    [Fact]
    public void ABulletKillsTheDeer()
    {
        Level.Build(3, 1);
        Level.Press("Fire Button");
        Level.Hit(1);
        DeerMovement deer = Level.deer[0];
        Assert.True(deer.dead);
        Assert.Equal("WLObjDeer_Sleeping", deer.animation.playing);
        Assert.Equal(1, Level.general.DeerKilled);
        Assert.Null(GameObject.FindGameObjectWithTag("Bullet"));
        // The dead deer stays for 5 seconds: it is present at 4.9 s and removed by 5.1 s.
        Level.Wait(4.9f);
        Assert.True(deer);
        Level.Wait(0.2f);
        Assert.False(deer);
    }

    [Fact]
    public void ShareOpensTheFeedDialogWithSpacesEncoded()
    {
        Level.Build(3, 1);
        Level.sharing.ShareScoreOnFB();
        // Spaces must appear as %20, while the comma in the description stays literal.
        Assert.StartsWith("https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=", Application.openedURL);
        Assert.Contains("&name=Deer%20Hunting%20Challenge&caption=Adventure%20on%20its%20peak&description=Enjoy%20fun,%20free%20games!", Application.openedURL);
    }
}
