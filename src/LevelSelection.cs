/*
 * Runs a level-select screen. Each level button writes that level's number, time limit,
 * target-time text and two prize/cargo pairs to PlayerPrefs, shows a loading panel and loads the
 * GamePlay scene five seconds later through Invoke. Unlock state for levels 2 to 10 is kept in
 * PlayerPrefs keys "Lock2" to "Lock10", and a value of 1 hides the matching overlay. Lock stores
 * the requested level in m_Num and asks ADManager for a video, and the ADLock callback writes the
 * key and refreshes the overlays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Level selection manager. Extremely simple script. It simply load scene according to what button you select.
public class LevelSelection : MonoBehaviour {
    /// <summary>
    /// Lock overlays for levels 2 to 10, hidden by UnlockLevels. Level 1 has no overlay and no lock
    /// key, so it is always playable.
    /// </summary>
    public GameObject L2, L3, L4, L5, L6, L7, L8, L9, L10;

    /// <summary>
    /// Shown by every level case before the delayed scene load, so it must be assigned for any
    /// level button to work.
    /// </summary>
    public GameObject Loading;

    /// <summary>
    /// Level number passed to Lock and read later by ADLock. A second Lock call before the callback
    /// runs replaces it, so the later request wins.
    /// </summary>
    [SerializeField]
    private int m_Num;

    // Show an interstitial ad, reset the time scale and hide the locks of already unlocked levels.
    void Start () {
        ADManager._instance.ShowInsertOfPause(1.2f, false);

        // Invoke counts scaled time, so a scale left at 0 by a paused game would stop the 5-second
        // LateGame delay from ever finishing.
        Time.timeScale = 1;
        UnlockLevels();
    }

    // Here we decide what level to load depending on what button the player has clicked.
    public void OnButtonClick(int Button) {
		// Button 0 leaves for CarSelection at once. Values 1 to 10 set up a level, and any other
		// value does nothing.
		switch(Button){
		case 0:
			SceneManager.LoadScene ("CarSelection");
			break;
		case 1:
            Loading.SetActive (true);
			// Invoke only schedules LateGame by its name string, so the PlayerPrefs writes below
			// still finish in this frame, before GamePlay loads. Renaming LateGame would silently
			// stop the load.
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 1);
			// LevelTime is in seconds and TargetTime is the same limit as m:ss text, for example
			// 100 s is "1:40". Change them together.
			PlayerPrefs.SetFloat ("LevelTime", 100);
            PlayerPrefs.SetString ("TargetTime", "1:40");
            // Every level case writes all six level keys, so no prize or cargo value from a
            // previously chosen level is carried over.
            PlayerPrefs.SetInt("Prize1", 200);
            PlayerPrefs.SetString("Cargo1", "原木");
            PlayerPrefs.SetInt("Prize2", 150);
            PlayerPrefs.SetString("Cargo2", "集装箱");
            break;
		case 2:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 2);
			PlayerPrefs.SetFloat ("LevelTime", 150);
			PlayerPrefs.SetString ("TargetTime", "2:30");
            PlayerPrefs.SetInt("Prize1", 200);
            PlayerPrefs.SetString("Cargo1", "板条箱");
            PlayerPrefs.SetInt("Prize2", 300);
            PlayerPrefs.SetString("Cargo2", "集装箱");
            break;
		case 3:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 3);
			PlayerPrefs.SetFloat ("LevelTime", 180);
			PlayerPrefs.SetFloat ("LevelTime", 180);
			PlayerPrefs.SetString ("TargetTime", "3:00");
            PlayerPrefs.SetInt("Prize1", 400);
            PlayerPrefs.SetString("Cargo1", "原木");
            PlayerPrefs.SetInt("Prize2", 300);
            PlayerPrefs.SetString("Cargo2", "集装箱");
            break;
		case 4:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 4);
			PlayerPrefs.SetFloat ("LevelTime", 210);
			PlayerPrefs.SetString ("TargetTime", "3:30");
            PlayerPrefs.SetInt("Prize1", 450);
            PlayerPrefs.SetString("Cargo1", "原木");
            PlayerPrefs.SetInt("Prize2", 300);
            PlayerPrefs.SetString("Cargo2", "板条箱");
            break;
		case 5:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 5);
			PlayerPrefs.SetFloat ("LevelTime", 210);
			PlayerPrefs.SetString ("TargetTime", "3:30");
            PlayerPrefs.SetInt("Prize1", 500);
            PlayerPrefs.SetString("Cargo1", "原木");
            PlayerPrefs.SetInt("Prize2", 400);
            PlayerPrefs.SetString("Cargo2", "板条箱");
            break;
		case 6:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 6);
			PlayerPrefs.SetFloat ("LevelTime", 210);
			PlayerPrefs.SetString ("TargetTime", "3:30");
            PlayerPrefs.SetInt("Prize1", 600);
            PlayerPrefs.SetString("Cargo1", "集装箱");
            PlayerPrefs.SetInt("Prize2", 400);
            PlayerPrefs.SetString("Cargo2", "板条箱");
            break;
		case 7:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 7);
			PlayerPrefs.SetFloat ("LevelTime", 320);
			PlayerPrefs.SetString ("TargetTime", "5:20");
            PlayerPrefs.SetInt("Prize1", 700);
            PlayerPrefs.SetString("Cargo1", "原木");
            PlayerPrefs.SetInt("Prize2", 600);
            PlayerPrefs.SetString("Cargo2", "板条箱");
            break;
		case 8:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 8);
			PlayerPrefs.SetFloat ("LevelTime", 370);
			// 370 seconds is 6:10 as text.
			PlayerPrefs.SetString ("TargetTime", "6:10");
            PlayerPrefs.SetInt("Prize1", 750);
            PlayerPrefs.SetString("Cargo1", "原木");
            PlayerPrefs.SetInt("Prize2", 650);
            PlayerPrefs.SetString("Cargo2", "集装箱");
            break;
		case 9:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 9);
			PlayerPrefs.SetFloat ("LevelTime", 260);
			PlayerPrefs.SetString ("TargetTime", "4:20");
            PlayerPrefs.SetInt("Prize1", 700);
            PlayerPrefs.SetString("Cargo1", "集装箱");
            PlayerPrefs.SetInt("Prize2", 750);
            PlayerPrefs.SetString("Cargo2", "板条箱");
            break;
		case 10:
            Loading.SetActive (true);
			Invoke ("LateGame", 5.0f);
			PlayerPrefs.SetInt ("LevelToLoad", 10);
			PlayerPrefs.SetFloat ("LevelTime", 310);
			PlayerPrefs.SetString ("TargetTime", "5:10");
            PlayerPrefs.SetInt("Prize1", 500);
            PlayerPrefs.SetString("Cargo1", "原木");
            PlayerPrefs.SetInt("Prize2", 650);
            PlayerPrefs.SetString("Cargo2", "板条箱");
            break;
		}
	}
	/// <summary>
	/// Target of the Invoke calls in OnButtonClick and called only by its name string.
	/// </summary>
	void LateGame(){
		SceneManager.LoadScene("GamePlay");
	}

    /// <summary>
    /// Only hides overlays and never shows them again. A key that was never set reads as 0, so that
    /// level stays locked. This runs from Start and again after each ADLock.
    /// </summary>
    private void UnlockLevels()
    {
        if (PlayerPrefs.GetInt("Lock2") == 1)
        {

            L2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock3") == 1)
        {

            L3.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock4") == 1)
        {

            L4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock5") == 1)
        {

            L5.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock6") == 1)
        {

            L6.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock7") == 1)
        {

            L7.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock8") == 1)
        {

            L8.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock9") == 1)
        {

            L9.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock10") == 1)
        {

            L10.SetActive(false);
        }
    }


    
    /// <summary>
    /// Called with a level number from 2 to 10. It shows a toast and then requests a video.
    /// </summary>
    public void Lock(int a)
    {
        
        m_Num = a;
        ADManager._instance.androidToast("观看完整视频可获得奖励");
        // ADLock is passed as the first callback, so the unlock is saved only if ADManager invokes
        // it.
        ADManager._instance.showVideo(() => { ADLock(); }, null);
        

        
    }
    public void ADLock()
    {
        // A value outside 2 to 10 saves nothing, but the overlays are still refreshed below.
        switch (m_Num)
        {
            case 2:
                PlayerPrefs.SetInt("Lock2", 1);
                
                break;
            case 3:
                PlayerPrefs.SetInt("Lock3", 1);
                
                break;
            case 4:
                PlayerPrefs.SetInt("Lock4", 1);
                
                break;
            case 5:
                PlayerPrefs.SetInt("Lock5", 1);
                
                break;
            case 6:
                PlayerPrefs.SetInt("Lock6", 1);
                
                break;
            case 7:
                PlayerPrefs.SetInt("Lock7", 1);
                
                break;
            case 8:
                PlayerPrefs.SetInt("Lock8", 1);
               
                break;
            case 9:
                PlayerPrefs.SetInt("Lock9", 1);
               
                break;
            case 10:
                PlayerPrefs.SetInt("Lock10", 1);
               
                break;
        }

        // Refreshes the screen at once, so the newly unlocked level's overlay disappears without
        // reloading the scene.
        UnlockLevels();
    }
}
