/*
 * Runs the car selection screen, where the player steps through a row of car objects, buys or
 * unlocks a locked car, and sets quality and steering options. Button presses arrive as strings in
 * OnButtonClick, which loads scenes, toggles panels, changes settings or calls the car paging and
 * purchase helpers. PlayerIndex is the shared state: the paging methods move it and ShowCarInfo
 * reads it to choose the Next or Buy buttons. Purchases and the chosen car are stored in
 * PlayerPrefs under keys such as "1Purchased" and "VehicleIndex", which later scenes can read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarSelection : MonoBehaviour
{


    /// <summary>
    /// Index into Cars of the car now shown; next and previous wrap it so it stays within 0 to
    /// Cars.Length - 1.
    /// </summary>
    public int PlayerIndex;

    public GameObject[] Cars;
    public GameObject SettingsPanel;
    public GameObject QualityPanel;
    public GameObject Buttons;
    public GameObject ControlPanel;
    public GameObject CarScrollButtons;
    public GameObject BuyPanel;


    /// <summary>
    /// Price of the car at index 1, checked against the "NewTotalCoins" preference.
    /// </summary>
    private int P1Cost = 2000;
   
    private int totalCoins;
    public GameObject NextButton;
    public GameObject BuyButton;
    public GameObject ADBS;

    // Start is called before the first frame update
    void Start()
    {
        Buttons.SetActive(false);
        totalCoins = PlayerPrefs.GetInt("NewTotalCoins");
        PlayerPrefs.SetInt("VehicleIndex", 0);
        print(totalCoins + "car sselection");
        // Invoke runs on scaled time, so a time scale of 0 left over from an earlier scene would
        // stop UISHOW from ever firing.
        Time.timeScale = 1;
        PlayerIndex = 0;
        BuyPanel.SetActive(false);
        totalCoins = PlayerPrefs.GetInt("TotalCoins");
        // Invoke finds the method by its name string, so renaming UISHOW stops this call without a
        // compile error.
        Invoke("UISHOW", 5);
    }
    public void UISHOW()
    {

        Buttons.SetActive(true);
        ADManager._instance.ShowInsertOfPause(1.2f, false);





    }
    /// <summary>
    /// Button strings come from the UI setup; a string that matches no case does nothing.
    /// </summary>
    public void OnButtonClick(string Button)
    {
        switch (Button)
        {
            case "Play":
                SceneManager.LoadScene("LevelSelection", LoadSceneMode.Single);
                break;

            case "Back":
                SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
                break;

            case "Next":
                ADManager._instance.ShowInsertOfPause(1.2f, false);
                ShowNextCar();
                break;

            case "Previous":
                ShowPreviousCar();
                break;
            
            case "Settings":
                SettingsPanel.SetActive(true);
                Buttons.SetActive(false);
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

                // The number picks an entry in the project's quality level list, and true also
                // applies the costly changes such as anti-aliasing.
                QualitySettings.SetQualityLevel(2, true);
                QualityPanel.SetActive(false);
                break;

            case "MediumQuality":

                QualitySettings.SetQualityLevel(1, true);
                QualityPanel.SetActive(false);
                break;

            case "LowQuality":

                QualitySettings.SetQualityLevel(0, true);
                QualityPanel.SetActive(false);
                break;

            case "Controls":
                ControlPanel.SetActive(true);
                break;

            case "Steering":
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                ControlPanel.SetActive(false);
                break;

            case "Tilt":
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                ControlPanel.SetActive(false);
                break;

            // Turning off both wheel and tilt steering leaves on-screen buttons as the steering
            // mode.
            case "Buttons":
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                ControlPanel.SetActive(false);
                break;

            case "Buy":

                PurchaseCar();
                break;

            case "AddCoins":
           
                ADManager._instance.androidToast("观看完整视频可获得奖励");
                // Coins are added only in the first callback, after the video is watched; nothing
                // runs on the null second argument.
                ADManager._instance.showVideo(() => TotalCoins._instance.AddCoins(2000), null);
                break;

        }

    }

    //Purchase Cars

    private void PurchaseCar()
    {
        // Coins are read again here because TotalCoins may have changed the stored amount since
        // Start.
        totalCoins = PlayerPrefs.GetInt("NewTotalCoins");
        switch (PlayerIndex)
        {
            case 1:
                // For example, 2500 stored coins meets the 2000 price, so 2000 are subtracted and
                // "1Purchased" is set to 1.
                if (totalCoins >= P1Cost)
                {
                   TotalCoins._instance.SubtractCoins(P1Cost);
                    BuyPanel.SetActive(false);
                    PlayerPrefs.SetInt(PlayerIndex + "Purchased", 1);
                    ShowCarInfo();
                }
                else
                {
        

                    ADManager._instance.androidToast("观看完整视频可获得奖励");
                    // With too few coins, finishing the video unlocks the car and no coins are
                    // taken.
                    ADManager._instance.showVideo(() => {
                        BuyPanel.SetActive(false);
                        PlayerPrefs.SetInt(PlayerIndex + "Purchased", 1);
                        ShowCarInfo();
                    }, null);
                }
                break;



        }

    }

    //Show Previous Cars

    private void ShowPreviousCar()
    {

        PlayerIndex--;

        if (PlayerIndex < 0)
        {

            // Wraps past the first car: with 4 cars, index -1 becomes 3.
            PlayerIndex = Cars.Length - 1;
        }


        // Every car is hidden first so that only the selected one is left active.
        for (int i = 0; i <= Cars.Length - 1; i++)
        {

            Cars[i].SetActive(false);

        }
        Cars[PlayerIndex].SetActive(true);
        ShowCarInfo();

    }

    //Show Next Cars

    private void ShowNextCar()
    {

        PlayerIndex++;

        // Wraps past the last car: with 4 cars, index 4 becomes 0.
        if (PlayerIndex > Cars.Length - 1)
        {

            PlayerIndex = 0;
        }


        for (int i = 0; i <= Cars.Length - 1; i++)
        {

            Cars[i].SetActive(false);

        }
        Cars[PlayerIndex].SetActive(true);
        ShowCarInfo();
    }

    //Show CarInfo

    private void ShowCarInfo()
    {
        // Only indices 0 and 1 match a case; for any other index the buttons and "VehicleIndex"
        // keep their last values.
        switch (PlayerIndex)
        {
            case 0:
                // Car 0 is marked as purchased each time it is shown, so it never needs buying.
                PlayerPrefs.SetInt(PlayerIndex + "Purchased", 1);
                NextButton.SetActive(true);
                BuyButton.SetActive(false);
                PlayerPrefs.SetInt("VehicleIndex", 0);
                break;

            case 1:
                if (PlayerPrefs.GetInt(PlayerIndex + "Purchased", 0) == 1)
                {
                    NextButton.SetActive(true);
                    BuyButton.SetActive(false);
                    PlayerPrefs.SetInt("VehicleIndex", 1);
                }
                else
                {
                    BuyButton.SetActive(true);
                    // ADBS is shown only when the stored coins are below the price.
                    if (PlayerPrefs.GetInt("NewTotalCoins") >= P1Cost)
                    {
                        ADBS.SetActive(false);
                    }
                    else
                    {
                        ADBS.SetActive(true);
                    }
                   NextButton.SetActive(false);
                }
                break;
        }
    }
}
