/*
 * Handles the trailer side of hooking up. Start finds the player, finish and mirror objects by
 * tag, and FindGameObjectWithTag only finds active objects, so they must be active then. When the
 * player enters while canConnect is true, it shows "Trailer Connected", starts the timer, enables
 * the finish collider, releases the trailer's constraints and hides the target area, pointer and
 * mirror. A joint break triggers the same failure as JointBreak.
 */
using UnityEngine;
using VacuumShaders.TerrainToMesh;

public class JointController1 : MonoBehaviour
{
	public static JointController1 instance;

	Rigidbody rb;
	public Transform Player;
	public bool act;
	public GameObject FinishPoint;
	public GameObject targetArea;
    public GameObject Pointer;
    GameObject Mirror;
    

	public void Start()
	{
		act = false;
		instance = this;
        Mirror = GameObject.FindGameObjectWithTag("Mirror");
        rb = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
		Player = GameObject.FindGameObjectWithTag("Player").transform;
		FinishPoint = GameObject.FindGameObjectWithTag("Finish");
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player" && GUIController.instance.canConnect == true)
		{
			GUIController.instance.ScreenMessageText.text = "Trailer Connected";
            // The connect message is cleared after 3 seconds.
            Invoke("textDisappear", 3.0f);
            
            GUIController.instance.TimerPanel.SetActive(true);
            targetArea.SetActive(false);
            act = true;
            RCC_Camera.instance.distance = 19.95f;
            RCC_Camera.instance.height = 5.65f;
            GUIController.instance.timer = true;
            FinishPoint.GetComponent<BoxCollider>().enabled = true;
            // Unlike Jobs, nothing restores the constraints here, so the trailer stays free after
            // connecting.
            this.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Pointer.SetActive(false);
            Mirror.SetActive(false);
        }
    }

    void textDisappear()
	{
		GUIController.instance.ScreenMessageText.text = "";
	}

	void OnJointBreak (float breakForce)
	{
		GUIController.instance.StopTimer=true;
		Debug.Log ("Joint is broken" + breakForce);

		// Dropping connectedBody and the parent lets the trailer move on its own after the break.
		transform.GetComponent<ConfigurableJoint> ().connectedBody = null;
		GUIController.instance.canConnect = false;
		gameObject.transform.parent = null;
		RCC_CarControllerV3.instance.canControl = false;
		GUIController.instance.LevelFailPanel.SetActive(true);
		ADManager._instance.ShowInsertOfPause(1.2f, true);
	}
}
