/*
 * Plays whole levels through typed commands: the menus lead into a level, a job is taken at the
 * job box, the cargo or trailer is hitched, and the run ends at the finish, on a timeout or on a
 * crash. Each test begins with a fresh Start, so any coins are stored in PlayerPrefs before the
 * screen that reads them opens. Delays are checked on both sides, with one wait just short of the
 * delay and a second just past it, so a test pins when an action fires and not only that it fires.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class GamePlayTests
{
    /// <summary>
    /// The text that hitching, trailer and go messages are written to.
    /// </summary>
    static string Message() { return Get<Text>("ScreenMessageText").text; }

    static bool ColliderOn(string name) { return Get<Collider>(name).enabled; }

    [Fact]
    public void TheBoughtTruckStartsTheChosenLevel()
    {
        Start();
        // 2000 coins is the truck price (SelectionTests turns 2500 into 500), so Buy succeeds and
        // Play carries the second truck into level 2.
        PlayerPrefs.SetInt("NewTotalCoins", 2000);
        Run("call MainPanelScript OnButtonClick Play", "call CarSelection OnButtonClick Next", "call CarSelection OnButtonClick Buy",
            "call CarSelection OnButtonClick Play", "call LevelSelection OnButtonClick 2", "wait 4.9");
        // Loading takes about five seconds: the scene is still LevelSelection at 4.9 and is
        // GamePlay by 5.1.
        Assert.Equal("LevelSelection", Engine.sceneName);
        Run("wait 0.2");
        Assert.Equal("GamePlay", Engine.sceneName);
        // Only the chosen truck is spawned.
        Assert.Null(GameObject.Find("Truck1(Clone)"));
        Assert.Equal(-20, GameObject.Find("Truck2(Clone)").transform.position.x);
        Assert.True(Shown("Level2") && !Shown("Level1") && !Shown("Level3"));
        Assert.True(Shown("DashBoardPanel") && !Shown("JobPanel1"));
        // Finish stays off until a load is hitched.
        Assert.False(ColliderOn("Finish"));
        Run("enter Truck2(Clone) JobBox1", "call GUIController OnButtonClick Yes");
        // The job panel shows level 2's own time and prizes, so its values come from the chosen
        // level.
        Assert.Equal("2:30", Get<Text>("JPTimeText2").text);
        Assert.Equal("200", Get<Text>("JPPrizetext1").text);
        Assert.Equal("板条箱", Get<Text>("JPCargoText1").text);
        Assert.Equal("集装箱", Get<Text>("JPCargoText2").text);
    }

    [Fact]
    public void TheJobBoxOffersJobsAndSpawnsTheChosenCargo()
    {
        PlayLevel(1);
        // At speed 40 the job box ignores the truck; at 5 it opens the offer and pauses the game
        // with timeScale 0.
        Get<RCC_CarControllerV3>("Truck1(Clone)").speed = 40;
        Run("enter Truck1(Clone) JobBox1");
        Assert.False(Shown("ShowJobs"));
        Get<RCC_CarControllerV3>("Truck1(Clone)").speed = 5;
        Run("enter Truck1(Clone) JobBox1");
        Assert.True(Shown("ShowJobs"));
        Assert.Equal(0, Time.timeScale);
        Run("call GUIController OnButtonClick Yes");
        Assert.True(Shown("JobPanel1") && !Shown("ShowJobs"));
        // The box's collider is off while its panel is open, so it cannot trigger again.
        Assert.False(ColliderOn("JobBox1"));
        // Close turns the collider back on about three seconds later: it is still off at 2.9 and
        // on by 3.1.
        Run("call GUIController OnButtonClick Close", "wait 2.9");
        Assert.False(Shown("JobPanel1") || ColliderOn("JobBox1"));
        Run("wait 0.2");
        Assert.True(ColliderOn("JobBox1"));

        // Job 2 stores its name and its 150 prize, spawns only its container cargo at z 40,
        // removes the box and resumes time.
        TakeJob(2);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("JobBox1"));
        Assert.Equal("集装箱", PlayerPrefs.GetString("JobName"));
        Assert.Equal(150, PlayerPrefs.GetInt("JobPrize"));
        Assert.Equal(40, GameObject.Find("ContainerCargo(Clone)").transform.position.z);
        Assert.False(Shown("LogsCargo(Clone)"));
    }

    [Fact]
    public void HitchingTheCargoShowsItsTrailerAndStartsTheClock()
    {
        PlayLevel(1);
        TakeJob(1);
        // Hitching freezes the truck's position, shows the timer and arms Finish.
        Run("enter Truck1(Clone) LogsCargo(Clone)");
        Assert.Equal(RigidbodyConstraints.FreezePosition, Get<Rigidbody>("Truck1(Clone)").constraints);
        Assert.True(Shown("TimerPanel") && ColliderOn("Finish"));
        // The logs trailer appears about one second after hitching, and the loose cargo is
        // removed.
        Run("wait 0.9");
        Assert.False(Shown("TrailerLogs"));
        Run("wait 0.2");
        Assert.True(Shown("TrailerLogs"));
        Assert.False(Shown("LogsCargo(Clone)"));
        // About 2.1 seconds after hitching the truck is released with a go message; of the
        // 100-second clock, 01:38 is shown.
        Run("wait 1");
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Truck1(Clone)").constraints);
        Assert.Equal("You Are Good To Go", Message());
        Assert.Equal("01:38", Get<Text>("DisplayTimeText").text);
    }

    [Fact]
    public void TheTrailerHitchesItselfAndItsMessageClears()
    {
        PlayLevel(1);
        // Before any job is taken, the trailer does not hitch and no timer starts.
        Run("enter Truck1(Clone) Trailer");
        Assert.False(Shown("TimerPanel"));
        TakeJob(1);
        Run("enter Truck1(Clone) Trailer");
        Assert.Equal("Trailer Connected", Message());
        Assert.True(Shown("TimerPanel") && ColliderOn("Finish"));
        // Hitching the trailer unfreezes it and hides the pointer, mirror and target area.
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Trailer").constraints);
        Assert.False(Shown("Pointer") || Shown("Mirror") || Shown("TargetArea"));
        // The message is emptied about three seconds later, but its Text stays enabled.
        Run("wait 3.1");
        Assert.Equal("", Message());
        Assert.True(Get<Text>("ScreenMessageText").enabled);
    }

    [Fact]
    public void TheCountdownRunsOutIntoTheFailPanel()
    {
        PlayLevel(1);
        TakeJob(1);
        // 100.1 seconds after hitching the countdown reads 00:00 and the timer is stopped; the ad
        // count is taken here, so the increase checked below comes from the failure.
        Run("enter Truck1(Clone) LogsCargo(Clone)", "wait 100.1");
        int ads = ADManager._instance.interstitials;
        Assert.Equal("00:00", Get<Text>("DisplayTimeText").text);
        Assert.True(GUIController.instance.StopTimer);
        // The fail panel follows about three seconds later (absent at 2.9, shown at 3.2) and
        // control is taken away; the interstitial has been shown by five seconds after that.
        Run("wait 2.8");
        Assert.False(Shown("LevelFailPanel"));
        Run("wait 0.3");
        Assert.True(Shown("LevelFailPanel"));
        Assert.False(RCC_CarControllerV3.instance.canControl);
        Run("wait 5");
        Assert.Equal(ads + 1, ADManager._instance.interstitials);
    }

    [Fact]
    public void TheFinishPaysOnceUnlocksTheNextLevelAndCompletes()
    {
        PlayLevel(1);
        // Coins are set after PlayLevel, so the level-1 prize adds to 50: 50 + 200 = 250. Finish
        // is entered twice, yet it pays once.
        PlayerPrefs.SetInt("NewTotalCoins", 50);
        TakeJob(1);
        Run("enter Truck1(Clone) LogsCargo(Clone)", "wait 3", "enter Truck1(Clone) Finish", "enter Truck1(Clone) Finish");
        Assert.Equal(250, PlayerPrefs.GetInt("NewTotalCoins"));
        // Lock2 = 1 is what level selection reads as level 2 unlocked.
        Assert.Equal(1, PlayerPrefs.GetInt("Lock2"));
        Assert.True(Get<Rigidbody>("Truck1(Clone)").isKinematic);
        Assert.Equal("200", GUIController.instance.completedAmountText.text);
        Assert.Equal("原木", GUIController.instance.completedCargoText.text);
        // Finishing 3 seconds after hitching freezes 100 - 3 seconds as 01:37 on the completion
        // screen.
        Assert.Equal("01:37", GUIController.instance.completedTimeText.text);
        // The camera moves during the five-second delay before the complete panel appears.
        Vector3 start = GameObject.Find("OrbitCamera").transform.position;
        Run("wait 4.9");
        Assert.False(Shown("LevelCompletePanel"));
        Assert.NotEqual(start.x, GameObject.Find("OrbitCamera").transform.position.x);
        Run("wait 0.2");
        Assert.True(Shown("LevelCompletePanel"));
        // Home and Play reopen car selection, whose coin text shows the stored 250.
        Run("call GUIController OnButtonClick Home", "call MainPanelScript OnButtonClick Play", "wait 0.1");
        Assert.Equal("250", Get<Text>("totalCoinsText").text);
    }

    [Theory]
    [InlineData("enter Truck1(Clone) GameOver")]
    [InlineData("enter Truck1(Clone) Water")]
    [InlineData("break Trailer 900")]
    public void ACrashFailsTheLevelAtOnce(string crash)
    {
        // Each crash (a GameOver trigger, Water, or a trailer joint broken with force 900) shows
        // the fail panel at once, without the three-second delay that a timeout has.
        PlayLevel(1);
        TakeJob(1);
        Run("enter Truck1(Clone) Trailer", crash);
        Assert.True(Shown("LevelFailPanel"));
        Assert.True(GUIController.instance.StopTimer);
    }

    [Fact]
    public void CratesComeFreeAndFailOnTheGroundOrABrokenJoint()
    {
        PlayLevel(2);
        TakeJob(1);
        // The crates stay FreezeAll until about 2.2 seconds after hitching and are free after
        // that.
        Run("enter Truck1(Clone) CratesCargo(Clone)", "wait 1.1");
        Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("Crate").constraints);
        Run("wait 1.1");
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Crate").constraints);

        // A crate touching the ground stops the timer at once, and the fail panel follows about
        // three seconds later.
        Run("collide Crate Ground", "wait 2.9");
        Assert.True(GUIController.instance.StopTimer);
        Assert.False(Shown("LevelFailPanel"));
        Run("wait 0.2");
        Assert.True(Shown("LevelFailPanel"));

        // A fresh run; a broken crate joint fails at once and leaves the joint with no connected
        // body.
        PlayLevel(2);
        TakeJob(1);
        Run("enter Truck1(Clone) CratesCargo(Clone)", "wait 1.1", "break Crate 500");
        Assert.True(Shown("LevelFailPanel"));
        Assert.Null(Get<ConfigurableJoint>("Crate").connectedBody);
    }
}
