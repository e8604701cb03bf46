/*
 * Drives the in-level HUD and menu flow. Start caches tagged cameras and objects, fills the job
 * panel from PlayerPrefs and shows a message that clears after five seconds. Update counts
 * LevelTime down while timer is set and StopTimer is clear, writing mm:ss to two labels and
 * setting levelfail once time runs out. OnButtonClick maps button names to panel toggles, job
 * selection, pause, scene loads, quality and steering settings. Selecting a job writes JobName and
 * JobPrize, which CargoSpawn polls to spawn the trailer. Crates reaches this object through
 * instance to stop the timer and show the fail panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GUIController : MonoBehaviour
{
    public static GUIController instance;
    public GameObject JobPanel1;
    public GameObject LevelCompletePanel;
    public GameObject TurnOffEngine;
    public GameObject ControlPanel;
    public GameObject LevelFailPanel;
    public GameObject PausePanel;
    public GameObject ShowJobs;
    public GameObject TimerPanel;
    public GameObject SettingsPanel;
    public GameObject QualityPanel;
    public GameObject DashBoardPanel;
    public GameObject Loading;
    public GameObject frame;
    public GameObject trailer1;
    public GameObject trailer2;

    public GameObject FinishPoint;
    public GameObject JobBox1;
    public  bool one;
    public  bool two;
     public bool canConnect;
    bool once;
    bool adbool;
    public bool timer;
    public bool StopTimer;
    public bool levelfail;

    private float LevelTime;
    private float LevelCompleteTime;

    float Minutes;
    float Seconds;
    float Fraction;

    public Text DisplayTimeText;
    public Text ScreenMessageText;
    public Text JPTimeText1;
    public Text JPTimeText2;
    public Text JPPrizetext1;
    public Text JPPrizetext2;
    public Text JPCargoText1;
    public Text JPCargoText2;
    GameObject Cam0;
    GameObject Cam1;
    GameObject Cam2;
    int index;





   public Text completedTimeText;
    public Text completedCargoText;
    public Text completedAmountText;






    // Start is called before the first frame update
    void Start()
    {

        adbool = true;
        Loading.SetActive(false);
        // Both tagged objects must exist and contain a Camera, or Changer fails when the camera
        // button is used.
        Cam0 = GameObject.FindGameObjectWithTag("MainCamera");
        Cam2 = GameObject.FindGameObjectWithTag("Near Camera");
        index = 1 ;

        // Resets Time.timeScale to 1 so the scene starts unpaused, whatever value was left before.
        Time.timeScale = 1;
        // instance is assigned in Start, so another script reading it in its own Awake can still
        // see the previous value.
        instance = this;
        canConnect = false;
        once = true;
        one = false;
        two = false;
        StopTimer = false;
        timer = false;
        levelfail = false;
        canConnect = false;
        // The remaining time in seconds; Update counts it down.
        LevelTime = PlayerPrefs.GetFloat("LevelTime");
        FinishPoint = GameObject.FindGameObjectWithTag("Finish");
        JobBox1 = GameObject.FindGameObjectWithTag("JobBox1");
        JPTimeText1.text = PlayerPrefs.GetString("TargetTime");
        JPTimeText2.text = PlayerPrefs.GetString("TargetTime");
        JPPrizetext1.text = PlayerPrefs.GetInt("Prize1").ToString();
        JPPrizetext2.text = PlayerPrefs.GetInt("Prize2").ToString();
        JPCargoText1.text =  PlayerPrefs.GetString("Cargo1");
        JPCargoText2.text = PlayerPrefs.GetString("Cargo2");
        ScreenMessageText.text = "开车到袋子图标";
        // Invoke uses the method name as a string, so renaming textDisappear stops the message
        // from clearing.
        Invoke("textDisappear", 5);
       










    }

    public void Update()
    {
        if (StopTimer == true)
            return;
        // Time only counts down while timer is true; StopTimer, checked above, freezes it
        // entirely.
        if (timer == true)
        {
            LevelTime -= Time.deltaTime;

            // Example: LevelTime 125.7 gives Minutes 2 and Seconds 5.7, shown as "02:06" because
            // the "00" format rounds.
            Minutes = Mathf.Floor(LevelTime / 60f);
            Seconds = LevelTime % 60f;
            // Seconds above 59, e.g. 59.6, would round to "60" on screen, so they are capped at
            // 59.
            if (Seconds > 59)
                Seconds = 59;

            // Minutes only goes negative once LevelTime is below zero, e.g. -0.2/60 floors to -1.
            // The timer then stops, levelfail is set and 00:00 is shown.
            if (Minutes < 0)
            {

                StopTimer = true;
                levelfail = true;
                Minutes = 0;
                Seconds = 0;

            }
            DisplayTimeText.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");
            completedTimeText.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");
        }


    }


    void boxenable()
    {
        JobBox1.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// index starts at 1, so the first press enables the near camera and the next press returns to
    /// the main camera. After each call index wraps between 0 and 1.
    /// </summary>
    public void CamChanger()
    {
        Changer(index);
        index++;
        if (index > 1)
        {
            index = 0;
        }

    }

    /// <summary>
    /// Only the child Camera components are switched; the camera objects stay active.
    /// </summary>
    void Changer(int index)
    {
        switch (index)
        {
            case 0:
                Cam0.GetComponentInChildren<Camera>().enabled = true;
                Cam2.GetComponentInChildren<Camera>().enabled = false;
            break;

            case 1:
                Cam0.GetComponentInChildren<Camera>().enabled = false;
                Cam2.GetComponentInChildren<Camera>().enabled = true;
                break;



            
        }

    }






    public void OnButtonClick(string Buttons)
    {
        switch (Buttons)
        {
            // Disabling the job box collider stops it from retriggering while the job panel is
            // open.
            case "Yes":
                JobPanel1.SetActive(true);
                ShowJobs.SetActive(false);
                JobBox1.GetComponent<BoxCollider>().enabled = false;
                DashBoardPanel.SetActive(false);
                ADManager._instance.ShowInsertOfPause(1.2f, true);
                break;
            // Copies the first offer's cargo and prize into JobName and JobPrize. CargoSpawn reads
            // JobName on its next Update and spawns the matching trailer.
            case "Select1":
                PlayerPrefs.SetInt("JOBNO", 1);
                JobBox1.SetActive(false);
                canConnect = true;
                JobPanel1.SetActive(false);
                one = true;
                DashBoardPanel.SetActive(true);
                PlayerPrefs.SetString("JobName", PlayerPrefs.GetString("Cargo1"));
                PlayerPrefs.SetInt("JobPrize", PlayerPrefs.GetInt("Prize1"));
                Time.timeScale = 1;
                ScreenMessageText.text = "慢慢连接拖车";
                Invoke("textDisappear", 5);
                break;
            // Same as Select1, using the second offer's cargo and prize.
            case "Select2":
                PlayerPrefs.SetInt("JOBNO", 2);
                JobBox1.SetActive(false);
                canConnect = true;
                JobPanel1.SetActive(false);
                two = true;
                DashBoardPanel.SetActive(true);
                PlayerPrefs.SetString("JobName", PlayerPrefs.GetString("Cargo2"));
                PlayerPrefs.SetInt("JobPrize", PlayerPrefs.GetInt("Prize2"));
                Time.timeScale = 1;
                ScreenMessageText.text = "慢慢连接拖车";
                Invoke("textDisappear", 5);
                break;
            // Declining a job turns the box collider off, and boxenable turns it back on after 3
            // seconds. Invoke runs on scaled time, which is set to 1 just before.
            case "Close":
                JobPanel1.SetActive(false);
                JobBox1.GetComponent<BoxCollider>().enabled = false;
                Time.timeScale = 1;
                DashBoardPanel.SetActive(true);
                Invoke("boxenable", 3);
                break;

            case "FinishJobButton":
                LevelCompletePanel.SetActive(true);
                ADManager._instance.ShowInsertOfPause(1.2f, true);
                break;
            case "Settings":
                ADManager._instance.ShowInsertOfPause(1.2f, true);
                SettingsPanel.SetActive(true);
                DashBoardPanel.SetActive(false);
                break;
            // Pause does not change Time.timeScale here; Resume sets it to 1 in any case.
            case "Pause":
                PausePanel.SetActive(true);
                DashBoardPanel.SetActive(false);
                SoundController.instance.MuteSounds();
                ADManager._instance.ShowInsertOfPause(1.2f, true);
                break;
            case "Resume":
                Time.timeScale = 1;
                SoundController.instance.ResumeSounds();
                PausePanel.SetActive(false);
                SettingsPanel.SetActive(false);
                DashBoardPanel.SetActive(true);
                
                break;
            // Shows the loading screen and reloads the active scene after one second. The delay is
            // in real time, so it still elapses when Time.timeScale is 0.
            case "Restart":
                Loading.SetActive(true);
                StartCoroutine(PlayAgain());
                SoundController.instance.resetSounds();

                break;
            case "Home":
                SceneManager.LoadScene("MainMenu");
                break;
            case "LevelSelection":
                SceneManager.LoadScene("LevelSelection");
                break;
            case "QualityOptions":
                QualityPanel.SetActive(true);
                break;

            case "HighQuality":
                // Arguments 0 to 2 are indices into the project's quality level list, so only the
                // first three entries are reachable.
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

            // The three steering modes set two RCC_Settings flags; "Buttons" clears both.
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

            case "Buttons":
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                ControlPanel.SetActive(false);
                break;
            case "Delete":
                // Removes every PlayerPrefs key, including LevelToLoad, VehicleIndex and the job
                // keys the other scripts read.
                PlayerPrefs.DeleteAll();
                break;




        }


    }

    IEnumerator PlayAgain()
    {
        yield return new WaitForSecondsRealtime(1);
        // The async load is started without waiting on it, so the coroutine ends at once.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        

    }



   /// <summary>
   /// Invoked by name from Start and from the Select cases, five seconds after each message is set.
   /// </summary>
   public void textDisappear()
    {
        instance.ScreenMessageText.text = "";
    }

}
