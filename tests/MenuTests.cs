/*
 * Drives the main menu: its five-second loading panel, the settings panel with its interstitial,
 * the three link buttons, and the quality and control options that write QualitySettings and
 * RCC_Settings.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void MainMenuShowsLoadingThenSettingsAndAddresses()
    {
        Start();
        // Counted before the loading wait, so the checked increase comes from Settings.
        int ads = ADManager._instance.interstitials;
        Run("wait 4.9");
        Assert.True(Shown("LoadingPanel"));
        Run("wait 0.2");
        Assert.False(Shown("LoadingPanel"));

        Run("call MainPanelScript OnButtonClick Settings");
        Assert.True(Shown("SettingsPanel"));
        Assert.False(Shown("Buttons"));
        Assert.Equal(ads + 1, ADManager._instance.interstitials);
        Run("call MainPanelScript OnButtonClick BackFromSettings");
        Assert.False(Shown("SettingsPanel"));
        Assert.True(Shown("Buttons"));

        // Cleared so the count covers only these three buttons; PrivacyPolicy opens the third
        // entry.
        Application.openedURLs.Clear();
        Run("call MainPanelScript OnButtonClick RateUs", "call MainPanelScript OnButtonClick MoreGames",
            "call MainPanelScript OnButtonClick PrivacyPolicy");
        Assert.Equal(3, Application.openedURLs.Count);
        Assert.Contains("privacy-policy", Application.openedURLs[2]);
    }

    [Fact]
    public void QualityAndControlsSetTheirLevelAndFlags()
    {
        Start();
        // Each quality button closes its panel and sets a level: High 2, Medium 1, Low 0.
        foreach ((string button, int level) in new[] { ("HighQuality", 2), ("MediumQuality", 1), ("LowQuality", 0) })
        {
            Run("call MainPanelScript OnButtonClick QualityOptions", "call MainPanelScript OnButtonClick " + button);
            Assert.Equal(level, QualitySettings.GetQualityLevel());
            Assert.False(Shown("QualityPanel"));
        }

        RCC_Settings rcc = RCC_Settings.Instance;
        // Steering, Tilt and Buttons set the two flags to wheel only, accelerometer only, and
        // neither.
        Run("call MainPanelScript OnButtonClick Controls", "call MainPanelScript OnButtonClick Steering");
        Assert.True(rcc.useSteeringWheelForSteering && !rcc.useAccelerometerForSteering);
        Assert.False(Shown("ControlPanel"));
        Run("call MainPanelScript OnButtonClick Tilt");
        Assert.True(!rcc.useSteeringWheelForSteering && rcc.useAccelerometerForSteering);
        Run("call MainPanelScript OnButtonClick Buttons");
        Assert.True(!rcc.useSteeringWheelForSteering && !rcc.useAccelerometerForSteering);
    }
}
