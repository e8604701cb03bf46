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

    public static bool Shown(string name) { return GameObject.Find(name) != null; }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
