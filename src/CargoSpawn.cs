/*
 * Spawns one trailer for the job picked in the current level. Awake clears any stored job name and
 * turns the 1-based "LevelToLoad" value into an array index. Update then polls PlayerPrefs each
 * frame until "JobName" matches one of three cargo names. GUIController writes that name when a
 * job is selected. The matching trailer template is cloned at this level's spawn point, and spawn
 * is set so polling stops after the first spawn.
 */
using UnityEngine;

public class CargoSpawn : MonoBehaviour

{
    public static CargoSpawn instance;

    bool spawn;
    public GameObject Trailer1;
    public GameObject Trailer2;
    public GameObject Trailer3;
    int level;
    public Transform[] Trailer1Position;
    public Transform[] Trailer2Position;
    public Transform[] Trailer3Position;





    void Awake()
    {
        // Clearing the key stops a job name left in PlayerPrefs from spawning a trailer as soon as
        // the scene loads.
        PlayerPrefs.DeleteKey("JobName");
        spawn = false;
        instance = this;
        level = PlayerPrefs.GetInt("LevelToLoad", 0);
        // Converts to a 0-based index into the position arrays, e.g. LevelToLoad 3 uses element 2.
        level--;
    }

    void Update()
    {
        if (spawn == true)
            return;

        Cargo();

    }

    void Cargo()
    {

        if (PlayerPrefs.GetString("JobName") == "原木")
        {
            // The clone replaces the field's reference to the template, so Trailer1 then points at
            // the spawned trailer. SetActive(true) activates it even if the template was inactive.
            Trailer1 = Instantiate(Trailer1, Trailer1Position[level].position, Trailer1Position[level].transform.rotation);
            Trailer1.SetActive(true);
            spawn = true;


        }

        else if (PlayerPrefs.GetString("JobName") == "集装箱")
        {


            Trailer2 = Instantiate(Trailer2, Trailer2Position[level].position, Trailer2Position[level].transform.rotation);
            Trailer2.SetActive(true);
            spawn = true;
        }
        else if (PlayerPrefs.GetString("JobName") == "板条箱")
        {
            Trailer3 = Instantiate(Trailer3, Trailer3Position[level].position, Trailer3Position[level].transform.rotation);
            Trailer3.SetActive(true);
            spawn = true;


        }

    }
}
