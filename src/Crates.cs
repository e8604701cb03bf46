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
        // The first contact with a Ground-tagged object, while the truck is still under control,
        // fails the level.
        if (other.gameObject.tag == "Ground" && RCC_CarControllerV3.instance.canControl)
        {
            GUIController.instance.StopTimer = true;
            RCC_CarControllerV3.instance.canControl = false;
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
