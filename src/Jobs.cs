/*
 * Runs a cargo job for the player truck through its trigger contacts. Entering a job box slowly
 * opens the job menu, and touching a "THUG" trigger while hooking is allowed freezes the truck,
 * shows the chosen trailer, starts the timer and enables the finish. Reaching the finish pays the
 * prize once and unlocks the next level, while fail triggers stop the timer and show the fail
 * panel. State is shared through the static instance and the PlayerPrefs keys "JobName",
 * "JobPrize", "NewTotalCoins" and "LevelToLoad".
 */
using System;
using UnityEngine;
using VacuumShaders.TerrainToMesh;

public class Jobs : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; JointController reads connected through it every frame.
    /// </summary>
    public static Jobs instance;
    public Rigidbody TruckBody;
    /// <summary>
    /// Refreshed from the car controller on every trigger enter, so the job box check uses the
    /// speed at the moment of contact.
    /// </summary>
    float speed;
    public GameObject trailerLogs;
    public GameObject trailerCrates;
    public GameObject trailerContainer;
    /// <summary>
    /// Set true in Start and cleared after the first payout, so repeated Finish contacts credit
    /// coins only once.
    /// </summary>
    public bool once;
    public bool adbool;
    /// <summary>
    /// Becomes true on hooking; JointController then destroys its own object.
    /// </summary>
    public bool connected;
    int index;
    GameObject Mirror;
    GameObject FinishPoint;
    bool engine;
    public bool doOnce = true;
  

    void Awake()
    {
        instance = this;
        try
        {
            TruckBody = GetComponent<Rigidbody>();
            speed = GetComponent<RCC_CarControllerV3>().speed;
        }
        catch (Exception)
        {
        }
        TruckBody = GetComponent<Rigidbody>();
        speed = GetComponent<RCC_CarControllerV3>().speed;
    }

    /// <summary>
    /// Start deletes "JobPrize", so a finish reached without a job being picked afterwards reads
    /// the default 0 and pays nothing.
    /// </summary>
    private void Start()
    {
        adbool = true;
        connected = false;
        FinishPoint = GameObject.FindGameObjectWithTag("Finish");
        once = true;
        PlayerPrefs.DeleteKey("JobPrize");
    }


   public GameObject anim;

    private void OnTriggerEnter(Collider other)
    {
        // The JobBox1 check compares the truck's speed as it enters.
        speed = GetComponent<RCC_CarControllerV3>().speed;
        // The speed is checked only on entry: entering at 12 shows nothing, even if the truck then
        // slows to a stop inside the box.
        if (other.gameObject.tag == "JobBox1" && speed<10)
        {
            GUIController.instance.ShowJobs.SetActive(true);
            ADManager._instance.ShowInsertOfPause(1,true);
        }
        // Both tags lead to the same failure, and clearing the camera's playerCar stops it from
        // following the truck.
        if (other.gameObject.tag == "GameOver" || other.gameObject.tag == "Water")
        {
            GUIController.instance.StopTimer = true;
            RCC_Camera.instance.playerCar = null;
           doOnce=false;
           
            GUIController.instance.LevelFailPanel.SetActive(true);
            GUIController.instance.DashBoardPanel.SetActive(false);
            ADManager._instance.ShowInsertOfPause(1.2f, true);
        }
        // canConnect is cleared by JointBreak and JointController1 when a joint breaks, so no hook
        // happens after a break.
        if (other.gameObject.tag == "THUG" && GUIController.instance.canConnect)
        {
            // The truck is held in place for 2 seconds until unfree clears all constraints, and
            // the trailer appears at about 1.005 seconds, inside that hold.
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            connected = true;
            // JobName picks one of three trailers; any other value shows none, yet the timer and
            // finish below still start.
            if (PlayerPrefs.GetString("JobName") == "原木")
            {
                Invoke("trailer1", 1.005f);
            }
            else if (PlayerPrefs.GetString("JobName") == "板条箱")
            {
                Invoke("trailer2", 1.005f);
            }

            else if (PlayerPrefs.GetString("JobName") == "集装箱")
            {
                Invoke("trailer3", 1.005f);
            }
            GUIController.instance.TimerPanel.SetActive(true);
            // These camera values match the ones JointController1 sets when a trailer connects.
            RCC_Camera.instance.distance = 19.95f;
            RCC_Camera.instance.height = 5.65f;
            GUIController.instance.timer = true;
            FinishPoint.GetComponent<BoxCollider>().enabled = true;
            Invoke("unfree", 2.0f);
        }
        if (other.gameObject.tag == "Finish")
        {
            // Making the parent rigidbody kinematic stops the truck's physics at the finish.
            GetComponentInParent<Rigidbody>().isKinematic = true;
            GUIController.instance.StopTimer = true;
            GUIController.instance.TurnOffEngine.SetActive(false);
            GUIController.instance.DashBoardPanel.SetActive(false);
            GUIController.instance.completedAmountText.text = PlayerPrefs.GetInt("JobPrize").ToString();
            GUIController.instance.completedCargoText.text = PlayerPrefs.GetString("JobName");
            if (once == true)
            {
                // With 500 stored coins and a 200 prize, NewTotalCoins becomes 700.
                PlayerPrefs.SetInt("NewTotalCoins", PlayerPrefs.GetInt("NewTotalCoins") + PlayerPrefs.GetInt("JobPrize"));
                once = false;
            }
            anim.SetActive(true);
            // The complete panel and ad call come 5 seconds after the finish animation is shown.
            Invoke("latedisplay", 5.0f);
            GUIController.instance.FinishPoint.SetActive(false);
            UnlockLevels();
        }
    }

    void latedisplay()
    {

        GUIController.instance.LevelCompletePanel.SetActive(true);
        ADManager._instance.ShowInsertOfPause(1.2f, true);

    }

    void trailer1()
    {
        trailerLogs.SetActive(true);
    }

    void trailer2()
    {
        trailerCrates.SetActive(true);
    }

    void trailer3()
    {
        trailerContainer.SetActive(true);
    }

    /// <summary>
    /// Releases the hold set on hooking and shows a message that textDisappear clears 5 seconds
    /// later.
    /// </summary>
    void unfree()
    {
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        GUIController.instance.ScreenMessageText.text = "You Are Good To Go";
        Invoke("textDisappear", 5.0f);
    }

    /// <summary>
    /// Leaving the job box hides both job panels, whether or not a job was picked.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "JobBox1")
        {
            GUIController.instance.JobPanel1.SetActive(false);
            GUIController.instance.ShowJobs.SetActive(false);
        }

        if (other.gameObject.tag == "Finish")
        {
            GUIController.instance.TurnOffEngine.SetActive(false);
        }
    }

    /// <summary>
    /// Level n from 1 to 9 sets "Lock" plus n+1 to 1, so level 3 sets "Lock4"; level 0 or any value
    /// above 9 unlocks nothing.
    /// </summary>
    public void UnlockLevels()
	{
		if (PlayerPrefs.GetInt("LevelToLoad") == 1)
		{
			PlayerPrefs.SetInt("Lock2", 1);
		}
		if (PlayerPrefs.GetInt("LevelToLoad") == 2)
		{
			PlayerPrefs.SetInt("Lock3", 1);
		}
		if (PlayerPrefs.GetInt("LevelToLoad") == 3)
		{
			PlayerPrefs.SetInt("Lock4", 1);
		}
		if (PlayerPrefs.GetInt("LevelToLoad") == 4)
		{
			PlayerPrefs.SetInt("Lock5", 1);
		}
		if (PlayerPrefs.GetInt("LevelToLoad") == 5)
		{
			PlayerPrefs.SetInt("Lock6", 1);
		}
		if (PlayerPrefs.GetInt("LevelToLoad") == 6)
		{
			PlayerPrefs.SetInt("Lock7", 1);
		}
		if (PlayerPrefs.GetInt("LevelToLoad") == 7)
		{
			PlayerPrefs.SetInt("Lock8", 1);
		}
		if (PlayerPrefs.GetInt("LevelToLoad") == 8)
		{
			PlayerPrefs.SetInt("Lock9", 1);
		}
		if (PlayerPrefs.GetInt("LevelToLoad") == 9)
		{
			PlayerPrefs.SetInt("Lock10", 1);
		}
	}

    public void textDisappear()
    {
        GUIController.instance.ScreenMessageText.text = "";
    }
}
