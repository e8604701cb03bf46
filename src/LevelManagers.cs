using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManagers : MonoBehaviour
{
	public static LevelManagers instance;
    public bool Fail, adbool;
	public float LevelTime;
	public GameObject[] levelStart;
	public GameObject[] levelBounds;
	public GameObject LevelFailPanel;
	public Text DisplayTimeText;
	int levelToLoad;
	public bool fail;

	private void Awake()
	{
        //Load which level currently playing.
		levelToLoad = PlayerPrefs.GetInt("LevelToLoad");
		// LevelToLoad is 1-based, and this turns it into an index into levelStart. Level 1 uses
		// levelStart[0]. A missing key gives -1.
		levelToLoad--;
	}

	private void Start()
	{
        adbool = true;
        //Load its Start pos from the array.
		for (int i = 0; i < levelStart.Length; i++)
		{
			levelStart[i].SetActive(false);
		}
		// Only the current level's start object stays active.
		levelStart[levelToLoad].SetActive(true);
		instance = this;
		LevelTime = PlayerPrefs.GetFloat("LevelTime");
		fail = false;
    }

	// Update is called once per frame
	void Update()
	{
		LevelFail();
	}

	/// <summary>
	/// This is polled every frame; adbool lets the delayed fail coroutine start only once.
	/// </summary>
	public void LevelFail()
    {
		fail = GUIController.instance.levelfail;
		if (fail && adbool)
		{
			adbool = false;
			RCC_CarControllerV3.instance.canControl = false;
			StartCoroutine(LoadAfterDelay());
		}
	}	
	IEnumerator LoadAfterDelay()
	{
		// The wait uses real time, so the panel still appears after 3 s when timeScale is 0.
		yield return new WaitForSecondsRealtime(3);
		GUIController.instance.LevelFailPanel.SetActive(true);
		ADManager._instance.ShowInsertOfPause(1.2f, true);
	}
}
