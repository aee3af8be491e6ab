/*
 * Checks the progress kept in PlayerPrefs: the offline reward worked out at the first frame,
 * claiming it plainly or tripled after a video, saving and reloading coins and levels across a
 * restart, and setting the health level by typing. Each test starts from NewGame.Build's own
 * temporary PlayerPrefs file and writes saved values before the first Engine.Step, whose Awake
 * reads them.
 */
using System;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// Saves the clock as the text of DateTime.ToBinary, the form read back with
    /// DateTime.FromBinary further down.
    /// </summary>
    static void LastOpened(double hoursAgo) =>
        PlayerPrefs.SetString("lastTimeOpened", DateTime.Now.AddHours(-hoursAgo).ToBinary().ToString());

    [Theory]
    [InlineData(2, 5.9, false, "100")] // whole hours: 10 * 2 * 5
    [InlineData(2, 100, true, "960")] // capped at 48 hours; x3 with a ready video
    [InlineData(0, 5, false, null)] // no reward below level 1
    [InlineData(1, 0.9, false, null)] // nor under an hour
    public void OfflineEarningsOnStart(int level, double hoursAway, bool videoReady, string reward)
    {
        var scene = NewGame.Build();
        PlayerPrefs.SetInt("lvlOffline", level);
        LastOpened(hoursAway);
        MyAD.videoReady = videoReady;
        // In the second row 100 hours are capped to 48, so level 2 gives 10 * 2 * 48 = 960, and
        // the x3 button shows because a video is ready.
        Engine.Step();
        Assert.Equal(reward != null, scene.offlineView.activeSelf);
        if (reward != null)
        {
            Assert.Equal(reward, scene.offlineCoinsText.text);
            Assert.Equal(videoReady, scene.claimX3.activeSelf);
        }
        var clock = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("lastTimeOpened")));
        Assert.True(DateTime.Now - clock < TimeSpan.FromMinutes(1)); // restarted by the save loop
    }

    [Theory]
    [InlineData("claim", 30)]
    [InlineData("x3 watched", 90)]
    [InlineData("x3 unwatched", 0)]
    public void OfflineRewardIsClaimedOrTripledAfterAWatchedVideo(string click, int coins)
    {
        var scene = NewGame.Build();
        // Three hours at level 1 give 10 * 1 * 3 = 30 coins; a watched video triples them to 90,
        // while an unwatched one pays nothing and leaves the panel open.
        LastOpened(3); // from level 1 when nothing is saved
        Engine.Step();
        MyAD.videoWatched = click == "x3 watched";
        if (click == "claim")
            scene.offline.ClaimBtn();
        else
            scene.offline.TripleCoinRV();
        Assert.Equal(coins, scene.game.Coins);
        Assert.Equal(coins, PlayerPrefs.GetInt("coins", 0));
        Assert.Equal(coins == 0, scene.offlineView.activeSelf);
        Assert.Equal(click == "claim", scene.coinsParticles.activeSelf);
        Assert.Equal(click == "x3 watched", scene.bigCoinsParticles.activeSelf);
    }

    [Fact]
    public void ProgressIsSavedAndLoadedAtTheNextStart()
    {
        var scene = NewGame.Build();
        Engine.Step();
        scene.game.Coins = 70;
        scene.game.loadedData.lvlOffline = 2;
        scene.game.upgradeManager.lvlHealth = 3;
        scene.game.Save();
        Engine.Reset();
        PlayerPrefs.path = PlayerPrefs.path; // read the file again, as a new start does
        // Scene.Build, not NewGame.Build, so the same PlayerPrefs file is kept and Awake loads
        // what Save wrote.
        var next = Scene.Build();
        Engine.Step();
        Assert.Equal((70, 2, 3), (next.game.Coins, next.game.loadedData.lvlOffline, next.game.upgradeManager.lvlHealth));
    }

    [Theory]
    [InlineData("4", 4)]
    [InlineData("four", 0)] // text that is no number sets level 0
    [InlineData("-2", 1)] // a negative is skipped
    public void TypedHealthLevelIsSetAndSaved(string typed, int level)
    {
        var scene = NewGame.Build();
        // Level 1 is saved first, so the "four" row shows that such text sets 0 and the "-2" row
        // shows that the loaded 1 is kept.
        PlayerPrefs.SetInt("lvlHealth", 1);
        Engine.Step();
        var field = new GameObject("HealthField").AddComponent<TMPro.TMP_InputField>();
        field.gameObject.AddComponent<TESTUpgradeButton>();
        Engine.Step();
        field.text = typed;
        Assert.Equal(level, scene.game.upgradeManager.lvlHealth);
        Assert.Equal(level, PlayerPrefs.GetInt("lvlHealth", -1));
    }
}
