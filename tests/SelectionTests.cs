/*
 * Covers the car and level selection screens. EnterCarSelection starts fresh, stores a coin
 * balance before Play so the car screen shows it, and waits a tick for the scene. A car costs 2000
 * coins, and a rewarded video counts only when completeNextVideo is set before the call that shows
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class SelectionTests
{
    static void EnterCarSelection(int coins)
    {
        Start();
        // Set after Start's DeleteAll and before Play, so the car screen reads this balance.
        PlayerPrefs.SetInt("NewTotalCoins", coins);
        Run("call MainPanelScript OnButtonClick Play", "wait 0.1");
    }

    static int Coins() { return PlayerPrefs.GetInt("NewTotalCoins"); }

    [Fact]
    public void ScenesLeadFromMenuThroughCarSelectionToLevels()
    {
        EnterCarSelection(750);
        Assert.Equal("CarSelection", Engine.sceneName);
        // Entering the car screen stores VehicleIndex 0.
        Assert.Equal(0, PlayerPrefs.GetInt("VehicleIndex", -1));
        Assert.Equal("750", Get<Text>("totalCoinsText").text);
        int ads = ADManager._instance.interstitials;
        // The buttons appear about five seconds after entering, together with one interstitial.
        Run("wait 4.8");
        Assert.False(Shown("Buttons"));
        Run("wait 0.2");
        Assert.True(Shown("Buttons"));
        Assert.Equal(ads + 1, ADManager._instance.interstitials);

        Run("call CarSelection OnButtonClick Back");
        Assert.Equal("MainMenu", Engine.sceneName);
        Run("call MainPanelScript OnButtonClick Play", "call CarSelection OnButtonClick Play");
        Assert.Equal("LevelSelection", Engine.sceneName);
    }

    [Fact]
    public void BrowsingWrapsAndALockedCarOffersBuyAndVideo()
    {
        // 1999 is one coin short of the price: the locked Car1 offers Buy and the video button
        // ADBS but hides NextButton, and a second Next wraps back to Car0.
        EnterCarSelection(1999);
        Run("call CarSelection OnButtonClick Next");
        Assert.True(Shown("Car1") && !Shown("Car0"));
        Assert.True(Shown("BuyButton") && Shown("ADBS"));
        Assert.False(Shown("NextButton"));
        Run("call CarSelection OnButtonClick Next");
        Assert.True(Shown("Car0") && Shown("NextButton") && !Shown("BuyButton"));
        // With exactly 2000 coins the video button is hidden.
        PlayerPrefs.SetInt("NewTotalCoins", 2000);
        Run("call CarSelection OnButtonClick Previous");
        Assert.True(Shown("Car1") && Shown("BuyButton"));
        Assert.False(Shown("ADBS"));
    }

    [Fact]
    public void BuyingWithCoinsUnlocksAndCarriesTheCar()
    {
        EnterCarSelection(2500);
        // 2500 - 2000 leaves 500; the car is marked as bought and chosen.
        Run("call CarSelection OnButtonClick Next", "call CarSelection OnButtonClick Buy");
        Assert.Equal(500, Coins());
        Assert.Equal("500", Get<Text>("totalCoinsText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("1Purchased"));
        Assert.Equal(1, PlayerPrefs.GetInt("VehicleIndex"));
        Assert.True(Shown("NextButton") && !Shown("BuyButton"));
    }

    [Fact]
    public void ShortOfCoinsOnlyACompletedVideoUnlocksOrPays()
    {
        EnterCarSelection(100);
        // With 100 coins and no completed video, Buy and AddCoins change nothing.
        Run("call CarSelection OnButtonClick Next", "call CarSelection OnButtonClick Buy", "call CarSelection OnButtonClick AddCoins");
        Assert.Equal(0, PlayerPrefs.GetInt("1Purchased"));
        Assert.Equal(100, Coins());

        // A completed video makes Buy unlock and choose the car without taking coins.
        ADManager._instance.completeNextVideo = true;
        Run("call CarSelection OnButtonClick Buy");
        Assert.Equal(1, PlayerPrefs.GetInt("1Purchased"));
        Assert.Equal(1, PlayerPrefs.GetInt("VehicleIndex"));
        Assert.Equal(100, Coins());

        // A completed video on AddCoins adds 2000: 100 becomes 2100.
        ADManager._instance.completeNextVideo = true;
        Run("call CarSelection OnButtonClick AddCoins");
        Assert.Equal(2100, Coins());
        Assert.Equal("2100", Get<Text>("totalCoinsText").text);
    }

    [Fact]
    public void CarSelectionSettingsQualityAndSteering()
    {
        EnterCarSelection(0);
        // The car screen's options behave as in the menu: MediumQuality sets level 1, and of Tilt
        // and Steering the last pressed sets the flags.
        Run("call CarSelection OnButtonClick Settings", "call CarSelection OnButtonClick QualityOptions", "call CarSelection OnButtonClick MediumQuality");
        Assert.True(Shown("SettingsPanel") && !Shown("QualityPanel"));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Run("call CarSelection OnButtonClick Tilt", "call CarSelection OnButtonClick Controls", "call CarSelection OnButtonClick Steering");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering && !RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(Shown("ControlPanel"));
    }

    [Fact]
    public void LevelSelectionUnlocksStoresTheLevelAndGoesBack()
    {
        Start();
        // Lock2 = 1 removes level 2's lock L2, while L3 stays; opening level selection shows one
        // interstitial.
        PlayerPrefs.SetInt("Lock2", 1);
        int ads = ADManager._instance.interstitials;
        Run("call MainPanelScript OnButtonClick Play", "call CarSelection OnButtonClick Play", "wait 0.1");
        Assert.Equal(ads + 1, ADManager._instance.interstitials);
        Assert.False(Shown("L2"));
        Assert.True(Shown("L3"));

        // Lock 3 unlocks only after a completed video and then stores Lock3 = 1.
        Run("call LevelSelection Lock 3");
        Assert.True(Shown("L3"));
        ADManager._instance.completeNextVideo = true;
        Run("call LevelSelection Lock 3");
        Assert.False(Shown("L3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Lock3"));

        // Picking level 3 shows Loading and stores its data: 180 seconds shown as 3:00, prizes 400
        // and 300 with the two cargo names.
        Run("call LevelSelection OnButtonClick 3");
        Assert.True(Shown("Loading"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelToLoad"));
        Assert.Equal(180f, PlayerPrefs.GetFloat("LevelTime"));
        Assert.Equal("3:00", PlayerPrefs.GetString("TargetTime"));
        Assert.Equal(400, PlayerPrefs.GetInt("Prize1"));
        Assert.Equal("原木", PlayerPrefs.GetString("Cargo1"));
        Assert.Equal(300, PlayerPrefs.GetInt("Prize2"));
        Assert.Equal("集装箱", PlayerPrefs.GetString("Cargo2"));

        // Index 0 goes back to car selection.
        Run("call LevelSelection OnButtonClick 0");
        Assert.Equal("CarSelection", Engine.sceneName);
    }
}
