using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Crates : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnCollisionEnter(Collision other )
    {
        // Any contact with a Ground-tagged object fails the level.
        if (other.gameObject.tag == "Ground")
        {
            GUIController.instance.StopTimer = true;
            RCC_CarControllerV3.instance.canControl = false;
            // Each new Ground contact starts another delay, so the fail panel and ad call can
            // repeat.
            StartCoroutine(LoadAfterDelay());
            GUIController.instance.DashBoardPanel.SetActive(false);


        }

    }


    IEnumerator LoadAfterDelay()
    {
    // Realtime wait, so the fail panel still appears after 3 seconds if time scale is 0.
    yield return new WaitForSecondsRealtime(3);
    GUIController.instance.LevelFailPanel.SetActive(true);
    ADManager._instance.ShowInsertOfPause(1.2f, true);

    }//coroutine


}
