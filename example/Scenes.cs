// The scenes that the engine would load from its scene files, built from the objects that the
// scripts look up or have wired; art, meshes and layout are left out.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Engine.Load clears the old scene and then runs the builder stored under the name, so each
    /// load builds fresh objects.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["CarSelection"] = CarSelectionScene;
        Engine.scenes["LevelSelection"] = LevelSelectionScene;
        Engine.scenes["GamePlay"] = GamePlayScene;
    }

    /// <summary>
    /// The GameObject constructor adds the object to the loaded scene. The parent is set before
    /// SetActive, so activeInHierarchy already sees the parent. While a scene is loading,
    /// Engine.Activate returns at once, so Awake and OnEnable wait until the builder has finished.
    /// </summary>
    static GameObject Make(string name, bool active = true, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent == null ? null : parent.transform;
        go.SetActive(active);
        return go;
    }

    // A source for Instantiate, not a scene object.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Make has just added the object to the scene, and Engine.Prefab takes it out again, so
        // Find, Engine.Objects and frames skip it while Instantiate can still copy it.
        GameObject go = Make(name, true, tag);
        Engine.Prefab(go);
        return go;
    }

    // Ten inactive markers, one a level, in a row at the given depth.
    static Transform[] Places(string name, float z)
    {
        // Marker n stands at x = -10 * n, so Start3 is at (-30, 0, z). The markers are inactive,
        // so GameObject.Find never returns them and they are reached only through the arrays.
        return Enumerable.Range(1, 10).Select(n =>
        {
            Transform place = Make(name + n, false).transform;
            place.position = new Vector3(-10 * n, 0, z);
            return place;
        }).ToArray();
    }

    // One object a named field of the script, a Text for a Text field, set into that field.
    static void Wire(MonoBehaviour script, bool active, GameObject parent, params string[] fields)
    {
        foreach (string name in fields)
        {
            // Only public instance fields are found, so each name must match a public field of the
            // script exactly. The object it creates takes the field's name.
            FieldInfo field = script.GetType().GetField(name);
            GameObject go = Make(name, active, "Untagged", parent);
            // A Text field gets a new Text component on the object. Any other field gets the
            // GameObject itself, so the field must be able to hold one.
            field.SetValue(script, field.FieldType == typeof(Text) ? go.AddComponent<Text>() : (object)go);
        }
    }

    static void MainMenu()
    {
        MainPanelScript menu = Make("MainPanel").AddComponent<MainPanelScript>();
        // These panels start hidden. The two Wire calls below give active objects.
        Wire(menu, false, null, "SettingsPanel", "QualityPanel", "ControlPanel");
        Wire(menu, true, null, "Buttons", "LoadingPanel");
    }

    static void CarSelectionScene()
    {
        CarSelection selection = Make("CarSelection").AddComponent<CarSelection>();
        // Car1 starts inactive, so only Car0 is found by name or listed until a script shows Car1.
        selection.Cars = new[] { Make("Car0"), Make("Car1", false) };
        Wire(selection, false, null, "SettingsPanel", "QualityPanel", "ControlPanel", "BuyButton", "ADBS");
        Wire(selection, true, null, "Buttons", "CarScrollButtons", "BuyPanel", "NextButton");
        TotalCoins coins = Make("TotalCoins").AddComponent<TotalCoins>();
        // The coin text is a child of the TotalCoins object, so it is active only while that
        // object is.
        Wire(coins, true, coins.gameObject, "totalCoinsText");
    }

    static void LevelSelectionScene()
    {
        LevelSelection levels = Make("LevelSelection").AddComponent<LevelSelection>();
        // Only L2 to L10 are wired, one object per field.
        Wire(levels, true, null, "L2", "L3", "L4", "L5", "L6", "L7", "L8", "L9", "L10");
        Wire(levels, false, null, "Loading");
    }

    static void GamePlayScene()
    {
        GameObject orbit = Make("OrbitCamera", false);
        orbit.transform.position = new Vector3(0, 10, -20);
        orbit.AddComponent<RotateCamera>().OrbitY = true;
        // All three trailers start inactive.
        GameObject[] trailers = { Make("TrailerLogs", false), Make("TrailerCrates", false), Make("TrailerContainer", false) };
        // The crate is a child of TrailerCrates, so it stays inactive in the hierarchy, and gets
        // no Awake, until that trailer is activated.
        GameObject crate = Make("Crate", true, "Untagged", trailers[1]);
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        crate.AddComponent<ConfigurableJoint>();
        crate.AddComponent<Crates>();
        crate.AddComponent<JointBreak>();
        GameObject splash = Prefab("Splash");
        splash.AddComponent<ParticleSystem>();

        Controller controller = Make("Controller").AddComponent<Controller>();
        // Both trucks are prefabs, absent from the scene until instantiated. They share the same
        // three trailers, the orbit camera and the splash.
        controller.playerCars = new[] { Truck("Truck1", trailers, orbit, splash), Truck("Truck2", trailers, orbit, splash) };
        controller.startPosition = Places("Start", 0);

        GUIController gui = Make("GUIController").AddComponent<GUIController>();
        // These panels start hidden. Their text objects below are made active, but they stay
        // inactive in the hierarchy until their panel is shown.
        Wire(gui, false, null, "JobPanel1", "LevelCompletePanel", "ControlPanel", "LevelFailPanel", "PausePanel", "ShowJobs",
            "TimerPanel", "SettingsPanel", "QualityPanel");
        Wire(gui, true, null, "DashBoardPanel", "Loading", "ScreenMessageText");
        // This must follow the call above, because gui.DashBoardPanel is still null until then,
        // and TurnOffEngine would become a root object.
        Wire(gui, true, gui.DashBoardPanel, "TurnOffEngine");
        Wire(gui, true, gui.TimerPanel, "DisplayTimeText");
        Wire(gui, true, gui.JobPanel1, "JPTimeText1", "JPTimeText2", "JPPrizetext1", "JPPrizetext2", "JPCargoText1", "JPCargoText2");
        Wire(gui, true, gui.LevelCompletePanel, "completedTimeText", "completedCargoText", "completedAmountText");
        GameObject mainCamera = Make("MainCamera", true, "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<RCC_Camera>();
        // Both cameras are found by tag. The near camera starts disabled, and Program's show
        // command lists it as "camera off".
        Make("NearCamera", true, "Near Camera").AddComponent<Camera>().enabled = false;

        LevelManagers levels = Make("LevelManagers").AddComponent<LevelManagers>();
        // Level1 to Level10 are all active and in order, one per level.
        levels.levelStart = Enumerable.Range(1, 10).Select(n => Make("Level" + n)).ToArray();
        CargoSpawn spawn = Make("CargoSpawn").AddComponent<CargoSpawn>();
        // Trailer1 pairs with the logs and Trailer3 with the crates, as the place names below
        // show.
        spawn.Trailer1 = Cargo("LogsCargo");
        spawn.Trailer2 = Cargo("ContainerCargo");
        spawn.Trailer3 = Cargo("CratesCargo");
        spawn.Trailer1Position = Places("LogsPlace", 30);
        spawn.Trailer2Position = Places("ContainerPlace", 40);
        spawn.Trailer3Position = Places("CratesPlace", 50);

        // A trailer that hitches itself when the truck backs into it.
        GameObject trailer = Make("Trailer");
        trailer.transform.position = new Vector3(20, 0, 0);
        trailer.AddComponent<BoxCollider>();
        trailer.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        trailer.AddComponent<ConfigurableJoint>();
        JointController1 hitch = trailer.AddComponent<JointController1>();
        // TargetArea and Pointer are root objects. They are not children of the trailer.
        hitch.targetArea = Make("TargetArea");
        hitch.Pointer = Make("Pointer");

        Make("Mirror", true, "Mirror");
        foreach (string tag in new[] { "JobBox1", "Finish", "GameOver", "Water", "Ground" })
            Make(tag, true, tag).AddComponent<BoxCollider>().enabled = tag != "Finish";

        SoundController sound = Make("SoundController").AddComponent<SoundController>();
        sound.BG = Make("Music").AddComponent<AudioSource>();
        sound.audioSources = new[] { Make("Source0").AddComponent<AudioSource>(), Make("Source1").AddComponent<AudioSource>() };
        // ClipsName[i] names Clips[i], so the two arrays must stay in the same order and have the
        // same length.
        sound.ClipsName = new[] { "Horn", "Hitch" };
        // 44100 samples at 44100 Hz give a length of 1 second, so each one-shot plays for one
        // second of scaled time.
        sound.Clips = sound.ClipsName.Select(name => AudioClip.Create(name, 44100, 1, 44100, false)).ToArray();
        sound.listener = mainCamera.AddComponent<AudioListener>();

        // Grass on the west half (x < 0), sand on the east half.
        Terrain terrain = Make("Terrain").AddComponent<Terrain>();
        // With a size of 1000, the terrain spans x from -500 to 500.
        terrain.transform.position = new Vector3(-500, 0, -500);
        terrain.terrainData = new TerrainData { size = new Vector3(1000, 100, 1000), splatPrototypes = new[] { Splat("Grass"), Splat("Sand") } };
        // The map is [row, column, layer], with 1 row and 2 columns. Cell [0,0] has grass weight 1
        // and sand weight 0, and cell [0,1] has grass 0 and sand 1.
        terrain.terrainData.SetAlphamaps(0, 0, new float[,,] { { { 1, 0 }, { 0, 1 } } });
    }

    static GameObject Truck(string name, GameObject[] trailers, GameObject orbit, GameObject splash)
    {
        // The Player tag goes on the prefab, and Instantiate copies it to each clone.
        GameObject truck = Prefab(name, "Player");
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<BoxCollider>();
        truck.AddComponent<RCC_CarControllerV3>();
        Jobs jobs = truck.AddComponent<Jobs>();
        jobs.trailerLogs = trailers[0];
        jobs.trailerCrates = trailers[1];
        jobs.trailerContainer = trailers[2];
        jobs.anim = orbit;
        // The splash prefab's own ParticleSystem component is handed over.
        truck.AddComponent<WaterSplash>().destroyParticles = splash.GetComponent<ParticleSystem>();
        truck.AddComponent<Terraintexture>();
        return truck;
    }

    // A cargo to back the truck into: it goes once the trailer is hitched.
    static GameObject Cargo(string name)
    {
        // Cargo prefabs are tagged THUG and carry a BoxCollider and a JointController.
        GameObject cargo = Prefab(name, "THUG");
        cargo.AddComponent<BoxCollider>();
        cargo.AddComponent<JointController>();
        return cargo;
    }

    static SplatPrototype Splat(string texture)
    {
        // Each terrain layer gets a 1×1 texture that is named after it.
        return new SplatPrototype { texture = new Texture2D(1, 1) { name = texture } };
    }
}
