// The engine's part for the game's scripts: it registers the scenes (Scenes.cs), loads MainMenu,
// runs frames and turns the typed commands of standard input into button presses and physics
// contacts, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of game time per frame. A wait of 1 runs 50 frames, and a wait of 0.5 runs 25. A
    /// wait of 0.01 gives exactly 0.5 frames, which Math.Round takes to the even number 0, so it
    /// runs no frame.
    /// </summary>
    public const float Frame = 0.02f;

    /// <summary>
    /// Standard input is read one line at a time until it ends, so a piped script drives the whole
    /// session.
    /// </summary>
    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// The builders must be registered first, because Engine.Load looks the scene up in
    /// Engine.scenes by name and an unknown name throws.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.Load("MainMenu");
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words. A blank line, or one whose first word starts with #,
        // is skipped without being echoed.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        // Each command is echoed before its output, so a transcript pairs every result with the
        // line that caused it.
        Console.WriteLine("> " + line.Trim());
        switch (w[0])
        {
            case "call":
                // Form: call Component Method [argument]. With fewer than three words, w[2] is out
                // of range and the command throws.
                Call(w[1], w[2], w.Length > 3 ? w[3] : null);
                break;
            case "wait":
                // The count is rounded once and then counts down, so each iteration is one
                // Engine.Step of Frame seconds.
                for (int i = (int)Math.Round(Number(w[1]) / Frame); i > 0; i--)
                    Engine.Step(Frame);
                break;
            case "enter":
            case "stay":
            case "exit":
            case "collide":
                GameObject a = Find(w[1]), b = Find(w[2]);
                // The word becomes the message name. For example, "enter" gives OnTriggerEnter,
                // "exit" gives OnTriggerExit, and "collide" gives OnCollisionEnter.
                string message = w[0] == "collide" ? "OnCollisionEnter" : "OnTrigger" + char.ToUpper(w[0][0]) + w[0].Substring(1);
                // A missing object has already been reported by Find. Only a refusal from
                // Engine.Contact, when an object is inactive or a collider is missing or off,
                // prints this.
                if (a != null && b != null && !Engine.Contact(message, a, b))
                    Console.WriteLine("no contact: a collider is off");
                break;
            case "break":
                // Form: break Name force. The force is parsed as a float and passed as the message
                // argument.
                Find(w[1])?.SendMessage("OnJointBreak", Number(w[2]));
                break;
            case "move":
                GameObject moved = Find(w[1]);
                if (moved != null)
                    moved.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command " + w[0]);
                break;
        }
    }

    /// <summary>
    /// The invariant culture always reads "0.5" with a dot, whatever the machine's locale is.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Only objects that are active in the hierarchy are found. A miss prints a note and gives
    /// null, which each command checks before acting.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            Console.WriteLine("no active object " + name);
        return go;
    }

    // A button press: the method of the first active component of that type, with its fixed argument.
    static void Call(string component, string method, string arg)
    {
        // Engine.Objects yields only active objects in scene order, and prefabs are not in it. The
        // enabled flag of the script itself is not checked, so a disabled script on an active
        // object still matches.
        MonoBehaviour target = Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == component);
        // With no binding flags, GetMethod sees only public methods, so a private handler counts
        // as "no active".
        MethodInfo m = target?.GetType().GetMethod(method);
        if (m == null)
        {
            Console.WriteLine("no active " + component + "." + method);
            return;
        }
        ParameterInfo[] p = m.GetParameters();
        try
        {
            // The single argument is converted to the first parameter's type, so "2" becomes int 2
            // and "true" becomes bool true. A method without parameters gets null.
            object result = m.Invoke(target, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) });
            if (m.ReturnType != typeof(void))
                Console.WriteLine(result);
        }
        catch (TargetInvocationException e)
        {
            // Only exceptions thrown inside the invoked method land here. They go to standard
            // error with their inner exception, and the session goes on.
            Console.Error.WriteLine("Exception in " + component + "." + method + ": " + e.InnerException);
        }
    }

    static void Show()
    {
        RCC_Settings rcc = RCC_Settings.Instance;
        // One summary line for the scene and the global settings, then one line per active object.
        Console.WriteLine("scene " + Engine.sceneName + ", timeScale " + Time.timeScale + ", quality " + QualitySettings.GetQualityLevel()
            + ", steering wheel " + rcc.useSteeringWheelForSteering + ", accelerometer " + rcc.useAccelerometerForSteering
            + ", interstitials " + ADManager._instance.interstitials);
        foreach (GameObject go in Engine.Objects)
        {
            List<string> state = new List<string> { go.name + " " + go.transform.position };
            foreach (Component c in go.GetComponents<Component>())
            {
                // Only these component kinds are listed. A silent AudioSource or a stopped
                // ParticleSystem adds nothing, and a playing source with no clip reads as music.
                if (c is Text text)
                    state.Add("text '" + text.text + "'" + (text.enabled ? "" : " hidden"));
                else if (c is Collider collider)
                    state.Add("collider " + (collider.enabled ? "on" : "off"));
                else if (c is Camera camera)
                    state.Add("camera " + (camera.enabled ? "on" : "off"));
                else if (c is Rigidbody body)
                    state.Add("rigidbody " + body.constraints + (body.isKinematic ? " kinematic" : ""));
                else if (c is AudioSource source && source.isPlaying)
                    state.Add("playing " + (source.clip == null ? "music" : source.clip.name));
                else if (c is ParticleSystem particles && particles.isPlaying)
                    state.Add("particles playing");
            }
            Console.WriteLine("  " + string.Join(", ", state));
        }
        // GUI.boxes is cleared at the start of each frame's OnGUI pass, so these are the boxes of
        // the last frame that ran.
        foreach (string box in GUI.boxes)
            Console.WriteLine("  GUI box: " + box);
    }
}
