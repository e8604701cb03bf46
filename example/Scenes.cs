// The scenes that the engine would load from its scene files, built from the objects that the
// scripts look up or have wired; art, meshes and layout are left out.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["CarSelection"] = CarSelectionScene;
        Engine.scenes["LevelSelection"] = LevelSelectionScene;
    }

    static GameObject Make(string name, bool active = true, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent == null ? null : parent.transform;
        go.SetActive(active);
        return go;
    }

    // One object a named field of the script, a Text for a Text field, set into that field.
    static void Wire(MonoBehaviour script, bool active, GameObject parent, params string[] fields)
    {
        foreach (string name in fields)
        {
            FieldInfo field = script.GetType().GetField(name);
            GameObject go = Make(name, active, "Untagged", parent);
            field.SetValue(script, field.FieldType == typeof(Text) ? go.AddComponent<Text>() : (object)go);
        }
    }

    static void MainMenu()
    {
        MainPanelScript menu = Make("MainPanel").AddComponent<MainPanelScript>();
        Wire(menu, false, null, "SettingsPanel", "QualityPanel", "ControlPanel");
        Wire(menu, true, null, "Buttons", "LoadingPanel");
    }

    static void CarSelectionScene()
    {
        CarSelection selection = Make("CarSelection").AddComponent<CarSelection>();
        selection.Cars = new[] { Make("Car0"), Make("Car1", false) };
        Wire(selection, false, null, "SettingsPanel", "QualityPanel", "ControlPanel", "BuyButton", "ADBS");
        Wire(selection, true, null, "Buttons", "CarScrollButtons", "BuyPanel", "NextButton");
        TotalCoins coins = Make("TotalCoins").AddComponent<TotalCoins>();
        Wire(coins, true, coins.gameObject, "totalCoinsText");
    }

    static void LevelSelectionScene()
    {
        LevelSelection levels = Make("LevelSelection").AddComponent<LevelSelection>();
        Wire(levels, true, null, "L2", "L3", "L4", "L5", "L6", "L7", "L8", "L9", "L10");
        Wire(levels, false, null, "Loading");
    }
}
