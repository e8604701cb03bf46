using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Main panel manager. This script is very simple and executes any action depending on what button you pressed.
public class MainPanelScript : MonoBehaviour {

    public GameObject SettingsPanel, QualityPanel, Buttons, ControlPanel , LoadingPanel;

    /// <summary>
    /// These flags are set and cleared, but nothing else reads them.
    /// </summary>
    private bool once;
    private bool once1;


    private float timer;


    // On start, we simply reset time scale to 1. In case we paused our game.
    void Start() {
        Time.timeScale = 1;
        once = true;
        once1 = true;
        // The loading panel stays up for 5 seconds of scaled time after the scene opens. Start
        // sets timeScale to 1 first, so a game left paused cannot hold the countdown.
        timer = 5;
    }

    void Update()
    {
        if(timer>0)
        {
            timer -= Time.deltaTime;
            // The panel is re-enabled every frame while the timer runs, so closing it sooner has
            // no lasting effect.
            LoadingPanel.SetActive(true);
            if (once)
            {
                once = false;
            }
        }

        if (timer <= 0)
        {
            if (once1)
            {
                once1 = false;
            }
            LoadingPanel.SetActive(false);
        }

        

    }

    // Here we start the function that our button tells based on OnClick.
    public void OnButtonClick(string Button) {
        switch (Button) {
		// If 'play' is pressed, we simply load the car selection scene by using SceneManager.
		case "Play":
			SceneManager.LoadScene("CarSelection");
			break;

		// 'achieve' currently does nothing.
		case "Achieve":
				break;
			
		// 'invite' currently does nothing.
		case "Invite":
				break;
			
		// When 'settings' is pressed, we enable our 'settings panel', disable the 'buttons' panel and show an ad.
		case "Settings":
                    SettingsPanel.SetActive (true);
                    Buttons.SetActive (false);
                    ADManager._instance.ShowInsertOfPause(1.2f, false);
                    break;
                    
                case "BackFromSettings":
                    Buttons.SetActive(true);
                    SettingsPanel.SetActive(false);
                    
                    break;
                    
            case "QualityOptions":
                QualityPanel.SetActive(true);
                break;
                
            case "HighQuality":
                // Indices refer to the project's quality level list by order, 0 being the lowest.
                // The list must have at least three entries.
                QualitySettings.SetQualityLevel(2);
                QualityPanel.SetActive(false);

                break;
            case "MediumQuality":
                QualitySettings.SetQualityLevel(1);
                QualityPanel.SetActive(false);

                break;
            case "LowQuality":
                QualitySettings.SetQualityLevel(0);
                QualityPanel.SetActive(false);

                break;

            case "Controls":
                ControlPanel.SetActive(true);
                break;
            case "Steering":
                // Each steering mode sets both flags, so only one input mode is ever active.
                // Clearing both gives on-screen buttons.
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                ControlPanel.SetActive(false);
                break;
            case "Tilt":
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                ControlPanel.SetActive(false);
                break;
            case "Buttons":
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                ControlPanel.SetActive(false);
                break;

            case "RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.truckgame");
                break;


            case "MoreGames":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;

            case "PrivacyPolicy":
                Application.OpenURL("http://studio.example/p/privacy-policy.html");
                break;
        }
    }
}
