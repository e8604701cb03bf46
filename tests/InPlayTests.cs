/*
 * Checks the level GUI apart from the job flow: pause and resume, restart, the option panels,
 * camera switching, the sound sources, the terrain readout and the water splash. Each test enters
 * level 1 through PlayLevel, so the truck and the level GUI exist before any button is called.
 */
using UnityEngine;
using Xunit;
using static Game;

public class InPlayTests
{
    /// <summary>
    /// Shows whether the music source is playing, which follows the pause state.
    /// </summary>
    static bool MusicPlaying() { return Get<AudioSource>("Music").isPlaying; }

    [Fact]
    public void PauseResumeAndSettingsInPlay()
    {
        PlayLevel(1);
        Assert.True(MusicPlaying());
        int ads = ADManager._instance.interstitials;
        // Pause stops time and music, swaps the dashboard for the pause panel and shows one
        // interstitial; Resume restores all of these and also closes the settings opened from
        // pause.
        Run("call GUIController OnButtonClick Pause");
        Assert.True(Shown("PausePanel") && !Shown("DashBoardPanel"));
        Assert.False(MusicPlaying());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(ads + 1, ADManager._instance.interstitials);
        Run("call GUIController OnButtonClick Settings");
        Assert.True(Shown("SettingsPanel"));
        Run("call GUIController OnButtonClick Resume");
        Assert.True(Shown("DashBoardPanel") && !Shown("PausePanel") && !Shown("SettingsPanel"));
        Assert.True(MusicPlaying());
        Assert.Equal(1, Time.timeScale);

        // Each option closes its panel: HighQuality sets quality level 2 and Tilt sets
        // accelerometer steering only.
        Run("call GUIController OnButtonClick QualityOptions", "call GUIController OnButtonClick HighQuality",
            "call GUIController OnButtonClick Controls", "call GUIController OnButtonClick Tilt");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering && !RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(Shown("QualityPanel") || Shown("ControlPanel"));
    }

    [Fact]
    public void RestartReloadsInRealTimeAndTheOtherButtonsLeaveOrErase()
    {
        PlayLevel(1);
        GUIController first = GUIController.instance;
        // Restart is pressed while paused, yet the reload lands about a second later (old
        // GUIController at 0.9, new one at 1.1), so the delay does not follow timeScale 0, and
        // time runs again afterwards.
        Run("call GUIController OnButtonClick Pause", "call GUIController OnButtonClick Restart");
        Assert.True(Shown("Loading"));
        Run("wait 0.9");
        Assert.Same(first, GUIController.instance);
        Run("wait 0.2");
        Assert.Equal("GamePlay", Engine.sceneName);
        Assert.NotSame(first, GUIController.instance);
        Assert.Equal(1, Time.timeScale);

        int ads = ADManager._instance.interstitials;
        // FinishJobButton opens the complete panel directly with one interstitial; Delete erases
        // saved data, so LevelToLoad falls back to -1.
        Run("call GUIController OnButtonClick FinishJobButton");
        Assert.True(Shown("LevelCompletePanel"));
        Assert.Equal(ads + 1, ADManager._instance.interstitials);
        Run("call GUIController OnButtonClick Delete");
        Assert.Equal(-1, PlayerPrefs.GetInt("LevelToLoad", -1));
        Run("call GUIController OnButtonClick LevelSelection");
        Assert.Equal("LevelSelection", Engine.sceneName);
    }

    [Fact]
    public void CamChangerSwitchesBetweenTheCameras()
    {
        PlayLevel(1);
        // CamChanger toggles between the near and main cameras, so a second call restores the
        // first state.
        Run("call GUIController CamChanger");
        Assert.True(Get<Camera>("NearCamera").enabled && !Get<Camera>("MainCamera").enabled);
        Run("call GUIController CamChanger");
        Assert.True(!Get<Camera>("NearCamera").enabled && Get<Camera>("MainCamera").enabled);
    }

    [Fact]
    public void NamedSoundsTakeTheFirstFreeSource()
    {
        PlayLevel(1);
        // A sound takes the first source not playing: Horn takes Source0, Hitch takes Source1
        // while Horn lasts, and after 1.1 seconds Source0 is free for the next Hitch.
        Run("call SoundController PlaySoundFromName Horn");
        Assert.Equal("Horn", Get<AudioSource>("Source0").clip.name);
        Run("call SoundController PlaySoundFromName Hitch");
        Assert.Equal("Hitch", Get<AudioSource>("Source1").clip.name);
        Assert.Equal("Horn", Get<AudioSource>("Source0").clip.name);
        Run("wait 1.1", "call SoundController PlaySoundFromName Hitch");
        Assert.Equal("Hitch", Get<AudioSource>("Source0").clip.name);
    }

    [Fact]
    public void TheReadoutNamesTheTextureUnderTheTruck()
    {
        PlayLevel(1);
        // The readout box gives the index and name of the terrain texture under the truck; moving
        // 100 along x reaches texture 1.
        Assert.Contains("index: 0, name: Grass", GUI.boxes);
        Run("move Truck1(Clone) 100 0 0", "wait 0.1");
        Assert.Contains("index: 1, name: Sand", GUI.boxes);
    }

    [Fact]
    public void StayingInWaterSplashesAtTheTruck()
    {
        PlayLevel(1);
        // Staying in water spawns a playing splash at the truck, hence z 7 from the move.
        Run("move Truck1(Clone) 5 0 7", "stay Truck1(Clone) Water");
        GameObject splash = GameObject.Find("Splash(Clone)");
        Assert.Equal(7, splash.transform.position.z);
        Assert.True(splash.GetComponent<ParticleSystem>().isPlaying);
    }
}
