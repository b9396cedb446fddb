// The start: does the engine's part on the Unity stand-in. It builds a scene, runs the frames,
// takes the player's typed commands (see README.md) and prints what the screen shows that changed.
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
    /// Seconds per frame. Every command moves time on in whole steps of this length, so "wait 1"
    /// runs 10 frames.
    /// </summary>
    public const float Step = 0.1f;
    /// <summary>
    /// This is the Pick_Up clip's length. Animate compares against it less 1e-3 because five float
    /// steps of 0.1 can add up to just under 0.5, and the clip must still end on the fifth frame.
    /// </summary>
    private const float PickUpLength = 0.5f;
    /// <summary>
    /// These are the key kinds that a scene's first Show leaves out of its baseline. Their lines
    /// then print in full, while objects and "other" entries (animations, positions, coal counts)
    /// wait until they change.
    /// </summary>
    private static readonly string[] screenKinds = { "text", "sound", "view", "state" };
    /// <summary>
    /// The screen last printed. It is keyed by the thing shown (a component, a GameObject or a
    /// type) and its kind, and the value is the line printed for it.
    /// </summary>
    private static Dictionary<(object, string), string> shown = new Dictionary<(object, string), string>();
    /// <summary>
    /// Enter sets this, so the next Show builds a fresh baseline from the new scene.
    /// </summary>
    private static bool fresh;
    /// <summary>
    /// beforeLoad sets this when the engine swaps scenes inside a frame. Frame then announces the
    /// new scene and runs its first frame.
    /// </summary>
    private static bool loaded;
    /// <summary>
    /// Seconds the worker has had Work set. It drops back to 0 as soon as Work is false.
    /// </summary>
    private static float swing;

    public static void Main(string[] args)
    {
        // The first argument names the scene, else Intro is used.
        Start(args.Length > 0 ? args[0] : "Intro");
        string line;
        // Commands are read one line at a time until input ends or the game quits.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Builds the scene, runs its first frame and shows its screen.</summary>
    public static void Start(string scene)
    {
        // Float.Parse on command arguments, Convert.ChangeType in Call and the printed numbers all
        // use this culture, so a dot is the decimal mark on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // The outgoing scene's last changes print before Engine.Load destroys its objects, and the
        // flag lets Frame follow up after the swap.
        Engine.beforeLoad = () => { Show(); loaded = true; };
        Engine.quit = false;
        // Input left over from earlier commands is cleared, so the scene starts with no keys, axes
        // or button held.
        Input.keysDown.Clear();
        Input.axes.Clear();
        Input.mouseButtons[0] = false;
        // Load only builds the objects. The first Frame wakes and starts their scripts, after
        // Enter has reset the screen.
        Engine.Load(scene);
        Enter();
        Frame();
        Show();
    }

    public static void Run(string line)
    {
        // Words are split on single spaces with empty ones dropped, so an empty line falls to the
        // default case.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // When commands come from a file, each line is echoed so the output reads as a transcript.
        if (Console.IsInputRedirected)
        {
            Console.WriteLine("> " + line);
        }
        switch (w.Length == 0 ? "" : w[0])
        {
            case "key":
                // Engine.Frame clears keysDown at its end, so the key counts as pressed only in
                // the first of the three frames. The other two let effects that land on later
                // frames show.
                Input.keysDown.Add(Enum.Parse<KeyCode>(w[1]));
                Frame();
                Frame();
                Frame();
                break;
            case "hold":
                // For example "hold Vertical 1 2" sets the axis to 1 for 20 frames. The screen
                // shows while the axis is still held, then it is released and one more frame runs.
                Input.axes[w[1]] = float.Parse(w[2]);
                Frames(float.Parse(w[3]));
                Show();
                Input.axes.Remove(w[1]);
                Frame();
                break;
            case "mouse":
                // The left button is held for the given seconds and released the same way as an
                // axis.
                Input.mouseButtons[0] = true;
                Frames(float.Parse(w[1]));
                Show();
                Input.mouseButtons[0] = false;
                Frame();
                break;
            case "wait":
                Frames(float.Parse(w[1]));
                break;
            case "go":
                // The first frame after the move sends OnTriggerEnter and the second sends
                // OnTriggerStay for any trigger the player now stands in.
                Go(w[1]);
                Frame();
                Frame();
                break;
            case "click":
                Click(w[1], w[2], w.Length > 3 ? w[3] : null);
                Frame();
                break;
            case "set":
                Set(w[1], w[2]);
                Frame();
                break;
            case "load":
                // This only requests the load. It happens at the end of the frame that follows,
                // and beforeLoad and loaded print the switch.
                Application.LoadLevel(w[1]);
                Frame();
                break;
            default:
                // An unknown command runs no frame and prints no screen.
                Console.WriteLine("? " + line);
                return;
        }
        Show();
    }

    private static void Frames(float seconds)
    {
        // The frame count is seconds/Step rounded to even. 0.25 s gives 2.5, which rounds to 2
        // frames. The loop stops early once the game quits.
        for (int i = 0; i < Math.Round(seconds / Step) && !Engine.quit; i++)
        {
            Frame();
        }
    }

    /// <summary>One frame, the clips' animation events, and the first frame of a scene just loaded.</summary>
    private static void Frame()
    {
        Engine.Frame(Step);
        Animate();
        // A scene loaded during this frame is announced, and its first frame runs here so its
        // scripts wake and start. If that frame loads again, the same happens again.
        if (loaded)
        {
            loaded = false;
            Enter();
            Frame();
        }
    }

    private static void Enter()
    {
        Console.WriteLine("-- " + Engine.sceneName);
        // Emptying shown and setting fresh makes the next Show take this scene's screen as its
        // baseline.
        shown.Clear();
        fresh = true;
    }

    /// <summary>The worker's clips: Pick_Up calls EquipItem once played; each swing of Work calls
    /// HitCoal (Work_State 0) or DigCoal (Work_State 1) halfway through.</summary>
    private static void Animate()
    {
        // With no worker in the scene, no clip event runs.
        WorkerBehaviour worker = UnityEngine.Object.FindObjectOfType<WorkerBehaviour>();
        if (!worker)
        {
            return;
        }
        Animator animator = worker.GetComponent<Animator>();
        // The state's time grows by the scaled deltaTime, so at timeScale 0 no clip moves on.
        animator.stateTime += Time.deltaTime;
        if (animator.state == "Pick_Up" && animator.stateTime >= PickUpLength - 1e-3f)
        {
            animator.Play("Idle");
            Call(worker, "EquipItem");
        }
        // The event fires when swing + 0.5 crosses a whole number, that is at 0.5, 1.5, 2.5 s of
        // holding Work. From 0.4 to 0.5, floor(0.901)=0 is below floor(1.001)=1, so it fires on
        // the fifth frame, and the 1e-3 absorbs float sums just short.
        float before = swing;
        swing = animator.GetBool("Work") ? swing + Time.deltaTime : 0;
        if (Math.Floor(before + 0.5 + 1e-3) < Math.Floor(swing + 0.5 + 1e-3))
        {
            Call(worker, animator.GetFloat("Work_State") == 0 ? "HitCoal" : "DigCoal");
        }
    }

    private static void Call(object target, string method, params string[] args)
    {
        // The public method is found by name, and each string argument is converted to its
        // parameter's type. Engine.Invoke logs anything the method throws.
        MethodInfo m = target.GetType().GetMethod(method);
        Engine.Invoke(target, m, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
    }

    /// <summary>The selected player stands just in front of the object, facing it.</summary>
    private static void Go(string name)
    {
        GameObject target = GameObject.Find(name);
        PlayerManager manager = UnityEngine.Object.FindObjectOfType<PlayerManager>();
        // Only the selected player in PlayerManager's list is moved. A missing object or selected
        // player prints "? go".
        PlayerMove player = manager ? manager.players.FirstOrDefault(p => p.selected) : null;
        if (!target || !player)
        {
            Console.WriteLine("? go " + name);
            return;
        }
        Transform t = target.transform;
        // The player stands 1.5 units along the target's forward and is turned 180 degrees from
        // it. A target with yaw 90 gives the player yaw 270.
        player.transform.position = t.position + t.TransformDirection(Vector3.forward) * 1.5f;
        player.transform.rotation = Quaternion.Euler(0, t.rotation.yaw + 180, 0);
    }

    /// <summary>A UI button's OnClick: the method on the named active object's component that has it.</summary>
    private static void Click(string name, string method, string arg)
    {
        GameObject go = GameObject.Find(name);
        // The first MonoBehaviour on the object that has a public method of that name receives the
        // call.
        MonoBehaviour target = go ? go.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null) : null;
        if (target)
        {
            Call(target, method, arg);
        }
        else
        {
            Console.WriteLine("? click " + name + " " + method);
        }
    }

    private static void Set(string name, string value)
    {
        GameObject go = GameObject.Find(name);
        Toggle toggle = go ? go.GetComponent<Toggle>() : null;
        Slider slider = go ? go.GetComponent<Slider>() : null;
        // A toggle is checked before a slider. It takes only "on" as on, and every other word sets
        // it off.
        if (toggle)
        {
            toggle.isOn = value == "on";
        }
        else if (slider)
        {
            slider.value = float.Parse(value);
        }
        else
        {
            Console.WriteLine("? set " + name);
        }
    }

    /// <summary>Prints what changed since the last call: objects shown (+) and hidden (-), texts, sounds,
    /// animations, positions, cameras and the game's state. A scene's first screen leaves out the
    /// objects, animations and positions.</summary>
    public static void Show()
    {
        Dictionary<(object, string), string> now = Snapshot();
        // On a scene's first screen the baseline keeps only "obj" and "other" entries. Texts,
        // sounds, view and state then print in full, while the rest print only once they change.
        if (fresh)
        {
            shown = now.Where(e => !screenKinds.Contains(e.Key.Item2)).ToDictionary(e => e.Key, e => e.Value);
            fresh = false;
        }
        foreach (KeyValuePair<(object, string), string> e in shown)
        {
            // A GameObject that is gone prints "-" only when its parent is still on screen or it
            // has no parent. Hiding a panel therefore prints the panel and not each child.
            if (!now.ContainsKey(e.Key) && e.Key.Item1 is GameObject go && Shown(go.transform.parent, now))
            {
                Console.WriteLine("- " + e.Value);
            }
        }
        foreach (KeyValuePair<(object, string), string> e in now)
        {
            if (shown.TryGetValue(e.Key, out string before) && before == e.Value)
            {
                continue;
            }
            // Component and type entries print their line as it is, whether new or changed.
            if (!(e.Key.Item1 is GameObject go))
            {
                Console.WriteLine(e.Value);
            }
            else if (Shown(go.transform.parent, shown))
            {
                Console.WriteLine("+ " + e.Value);
            }
        }
        shown = now;
    }

    private static bool Shown(Transform parent, Dictionary<(object, string), string> screen)
    {
        // An object with no parent always counts as shown.
        return parent == null || screen.ContainsKey((parent.gameObject, "obj"));
    }

    private static Dictionary<(object, string), string> Snapshot()
    {
        Dictionary<(object, string), string> s = new Dictionary<(object, string), string>();
        List<string> cameras = new List<string>();
        // Only active objects are read, in the order they were made, which is also the order of
        // the printed lines.
        foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
        {
            s[(go, "obj")] = go.name;
            foreach (Component c in go.GetComponents<Component>())
            {
                // Texts appear only when not empty. An animator shows its state, "(off)" when
                // disabled, its true bools and every float. Characters, trains and barrows show
                // their position, containers their coal count, and a coal seam only once broken.
                string line = c switch
                {
                    Text t when t.text != "" => go.name + ": " + t.text,
                    Toggle t => go.name + ": " + (t.isOn ? "on" : "off"),
                    Slider t => go.name + ": " + t.value,
                    AudioSource a => "sound " + go.name + (a.enabled ? " on" : " off") + ", volume " + a.volume,
                    Animator a => "anim " + go.name + ": " + a.state + (a.enabled ? "" : " (off)")
                        + string.Concat(a.bools.Where(b => b.Value).Select(b => " " + b.Key))
                        + string.Concat(a.floats.Select(f => " " + f.Key + "=" + f.Value)),
                    CharacterController or TrainBehaviour or WheelBarrow => go.name + " at " + go.transform.position,
                    CoalContainer k => go.name + ": " + k.coalsCount + " coal",
                    Coal k when k.readyToDig => go.name + ": broken",
                    _ => null
                };
                // Every enabled camera on an active object joins the one view line, whether or not
                // it is Camera.main.
                if (c is Camera camera && camera.enabled)
                {
                    cameras.Add(go.name);
                }
                if (line != null)
                {
                    // Entries are keyed by component, so two texts on one object stay apart. Text,
                    // Toggle and Slider count as "text", AudioSource as "sound" and the rest as
                    // "other".
                    s[(c, c is AudioSource ? "sound" : c is Text || c is Toggle || c is Slider ? "text" : "other")] = line;
                }
            }
        }
        // The view and state entries are keyed by a type, so each is one entry per screen and
        // prints only when its line changes.
        s[(typeof(Camera), "view")] = "view: " + string.Join(", ", cameras);
        // Depth of field is read from profiles[0], the first of the two profiles the scenes share.
        s[(typeof(Time), "state")] = "time x" + Time.timeScale + ", cursor " + Cursor.lockState + ", depth of field "
            + (Scenes.profiles[0].depthOfField.enabled ? "on" : "off") + ", input " + (GameManager.inputEnabled ? "on" : "off")
            + ", quality " + QualitySettings.GetQualityLevel();
        return s;
    }
}
