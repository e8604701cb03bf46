/*
 * Spawns the player's truck on load: "VehicleIndex" picks the prefab and "LevelToLoad", made
 * 0-based, picks the start point. The clone is exposed through truck.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Controller: MonoBehaviour
{
    public static Controller instance;
    public GameObject[] playerCars;
    int player_Index;
   
    public GameObject truck;
    int level;




    public Transform[] startPosition;




    void Awake()
    {
        instance = this;
        level = PlayerPrefs.GetInt("LevelToLoad", 0);
        level--;
        player_Index = PlayerPrefs.GetInt("VehicleIndex");
        truck = Instantiate(playerCars[PlayerPrefs.GetInt("VehicleIndex", 0)], startPosition[level].position, startPosition[level].transform.rotation);





    }
}
