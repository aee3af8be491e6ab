/*
 * Checks three interface behaviours: that the camera's dynamic resolution follows the A/B flag,
 * that a SwitchBtn on bare objects starts off and setting its isOn turns markOff inactive, and
 * which of an UpgradeButton's price, rewarded and inactive graphics are shown for given coins and
 * video readiness. Inputs are set before the Engine.Step that runs the new scripts' Awake and
 * Start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DynamicResolutionOnlyInItsTestGroup(bool inGroup)
    {
        var scene = NewGame.Build();
        // Set before the first Step, so the flag is in place when the scene's scripts first run.
        scene.abTest.dynamicResolutionCamera = inGroup;
        Engine.Step();
        Assert.Equal(inGroup, scene.camera.allowDynamicResolution);
    }

    [Fact]
    public void SwitchFindsItsChildrenStartsOffAndTurnsOn()
    {
        // A bare Reset, not NewGame, leaves only the switch and its two children in the frame
        // loop.
        Engine.Reset();
        var button = new GameObject("Switch");
        var markOff = new GameObject("markOff");
        var bgOn = new GameObject("bgOn");
        markOff.transform.parent = bgOn.transform.parent = button.transform;
        markOff.SetActive(false);
        var switchBtn = button.AddComponent<SwitchBtn>();
        Engine.Step();
        Assert.False(switchBtn.isOn);
        Assert.True(markOff.activeSelf);
        switchBtn.isOn = true;
        Assert.False(markOff.activeSelf);
    }

    [Theory]
    [InlineData(50, false, "affordable")] // a price equal to the coins is affordable
    [InlineData(49, true, "rewarded")]
    [InlineData(49, false, "inactive")]
    public void UpgradeButtonShowsItsState(int coins, bool videoReady, string state)
    {
        var scene = NewGame.Build();
        Engine.Step();
        scene.game.Coins = coins;
        MyAD.videoReady = videoReady;
        var button = new GameObject("Upgrade").AddComponent<UpgradeButton>();
        button.theType = UpgradeButton.Types.Health;
        button.priceCaption = new GameObject("Price").AddComponent<TextMeshProUGUI>();
        button.inactiveBG = new GameObject("Inactive").AddComponent<Image>();
        button.rewardedBG = new GameObject("Rewarded").AddComponent<Image>();
        // This Step runs only the new button's Awake and Start; scripts that have already started
        // are not started again.
        Engine.Step();
        button.UpdateData(3, 50);
        Assert.Equal(state != "rewarded", button.priceCaption.gameObject.activeSelf);
        Assert.Equal(state == "rewarded", button.rewardedBG.gameObject.activeSelf);
        Assert.Equal(state == "inactive", button.inactiveBG.gameObject.activeSelf);
    }
}
