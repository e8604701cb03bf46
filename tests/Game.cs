using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example afresh with no saved data and drives it with its typed commands.
static class Game
{
    public static void Start()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Program.Start();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    // From the main menu into the given level with the truck chosen by default.
    public static void PlayLevel(int level)
    {
        Start();
        Run("call MainPanelScript OnButtonClick Play", "call CarSelection OnButtonClick Play", "call LevelSelection OnButtonClick " + level, "wait 5.1");
    }

    // Drives into the job box and takes job 1 or 2.
    public static void TakeJob(int job)
    {
        Run("enter Truck1(Clone) JobBox1", "call GUIController OnButtonClick Yes", "call GUIController OnButtonClick Select" + job, "wait 0.1");
    }

    public static bool Shown(string name) { return GameObject.Find(name) != null; }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
