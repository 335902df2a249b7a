/*
 * Each test calls Level.Build with a mission and a deer count, then advances the game a frame at a
 * time with Engine.Frame(Level.Step). It then checks state read from Level.general, GUI.labels,
 * the deer, PlayerPrefs or the ad records.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void MissionOutsideOneToTenKeepsTheScenesValues()
    {
        // Missions 0 and 11 lie just outside one to ten, so the scene's own totals of 5 deer and
        // 600 seconds must survive Build.
        foreach (int mission in new[] { 0, 11 })
        {
            Level.Build(mission, 1);
            Assert.Equal(5, Level.general.TotalDeer);
            Assert.Equal(600, Level.general.TotalTime);
        }
    }

    [Fact]
    public void TimeIsShownAsMinutesAndSeconds()
    {
        Level.Build(10, 1);
        Level.general.TotalSeconds = 125;
        Engine.Frame(Level.Step);
        // Worked case: 125 seconds is 2 minutes and 5 seconds, shown as "02:05"; 659 is 10 × 60 +
        // 59, shown as "10:59".
        Assert.Equal(new[] { "02:05", "05:00" }, GUI.labels.GetRange(0, 2));
        Level.general.TotalSeconds = 659;
        Engine.Frame(Level.Step);
        Assert.Equal("10:59", GUI.labels[0]);
    }

    [Fact]
    public void ArrowsShowAtTheLockAndGiveWayPastIt()
    {
        Level.Build(3, 1);
        Transform player = GameObject.Find("PlayerParent").transform;
        player.position = new Vector3(0, 0, 3);
        Engine.Frame(Level.Step);
        Assert.True(JobTests.Active("Left Button"));
        Assert.False(JobTests.Active("Left Disable"));
        // A z of -3.1 lies just past the lock, where the right arrow swaps for its disabled image
        // while the left stays live.
        player.position = new Vector3(0, 0, -3.1f);
        Engine.Frame(Level.Step);
        Assert.False(JobTests.Active("Right Button"));
        Assert.True(JobTests.Active("Right Disable"));
        Assert.True(JobTests.Active("Left Button"));
    }

    [Fact]
    public void ScoreAddsTheTimeBonusAndUnlocksTheNextMission()
    {
        Level.Build(5, 1);
        Level.general.DeerKilled = 4;
        Level.general.TotalSeconds = 1;
        Level.general.LevelCompleted = true;
        Engine.Frame(Level.Step);
        // The 1 remaining second is added to 200, then scaled by 25 and by 5: 201 × 25 × 5 =
        // 25125.
        Assert.Equal((200 + 1) * 25 * 5, Level.general.score);
        Assert.Equal(1, PlayerPrefs.GetInt("level6"));
    }

    [Fact]
    public void ADeerShotDeadWithinTheFleeDelayDoesNotFlee()
    {
        Level.Build(3, 2);
        Level.Press("Fire Button");
        Level.Hit(1);
        // The 1.1 second wait runs past the flee delay, so a flag still false afterwards was never
        // set.
        Level.Wait(1.1f);
        Assert.False(Level.deer[0].bulletHit);
        Assert.True(Level.deer[1].bulletHit);
    }

    [Fact]
    public void TheNextSurvivalPointNeverRepeatsTheLast()
    {
        Level.Build(7, 1);
        GameObject deer = Level.deer[0].gameObject;
        int last = Level.deer[0].findServivalPoint;
        // Thirty calls in a row give a repeated pick many chances to show up.
        for (int i = 0; i < 30; i++)
        {
            deer.SendMessage("SurvivalPiontFunction", null);
            Assert.NotEqual(last, Level.deer[0].newServivalPiont);
            last = Level.deer[0].newServivalPiont;
        }
    }

    [Fact]
    public void SoundPreferenceTwoLeavesTheTracksAsTheyAre()
    {
        Level.Build(3, 1);
        PlayerPrefs.SetInt("Sound", 2);
        Engine.Frame(Level.Step);
        // Disabling a track between frames shows whether the next step turns it back on.
        Level.general.audioArray[0].enabled = false;
        Engine.Frame(Level.Step);
        Assert.False(Level.general.audioArray[0].enabled);
        Assert.False(Level.general.audioArray[1].enabled);
    }

    [Fact]
    public void NoInterstitialInThePaidVersion()
    {
        Level.Build(3, 1);
        GameObject.Find("AdsGameObject").GetComponent<Ads>().IsFreeVersion = false;
        Level.general.ShowInterstitialAds();
        Assert.Empty(HZInterstitialAd.shown);
    }
}
