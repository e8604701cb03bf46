/*
 * Circles this object around the truck taken from Controller.instance on enable, turning 15
 * degrees per second about world up while OrbitY is set.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{



    private GameObject target;

    public bool OrbitY;


    void OnEnable()
    {
        

        target = Controller.instance.truck;
    }


    // Update is called once per frame
    void Update()
    {

        if (target != null && OrbitY)
        {


            transform.RotateAround(target.transform.position, Vector3.up, 15 * Time.deltaTime);

        }




    }

}
