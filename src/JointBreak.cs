/*
 * Releases this body's constraints one second after Start. If its joint breaks, it stops the
 * timer, detaches and unparents the trailer, disables driving and shows the fail panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JointBreak : MonoBehaviour {

	void Start () {
		StartCoroutine(crate());
	}

	public IEnumerator crate()
    {
		yield return new WaitForSeconds(1);
		this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }

	void OnJointBreak (float breakForce)
	{
		GUIController.instance.StopTimer=true;
		Debug.Log ("Joint is broken" + breakForce);

		
		transform.GetComponent<ConfigurableJoint> ().connectedBody = null;
		// Clearing canConnect blocks any later hooking in Jobs and JointController1.
		GUIController.instance.canConnect = false;
		gameObject.transform.parent = null;
		RCC_CarControllerV3.instance.canControl = false;
		GUIController.instance.LevelFailPanel.SetActive(true);
		ADManager._instance.ShowInsertOfPause(1.2f, true);
	}
}
