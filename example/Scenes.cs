// The engine's part: builds the scenes MainMenu, Loading and Intro as their scene files would,
// with every serialized field that a script reads. Sprites and clips are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Coal seams are put on this layer, and the worker's mask is 1 &lt;&lt; 8 = 256, so only they
    /// lie in its layer mask.
    /// </summary>
    public const int CoalLayer = 8;
    /// <summary>
    /// The array is static and handed by reference to UiManager's MainCameraPPOs. Every load of
    /// Intro therefore sees the same profiles, and Program reads the first of them.
    /// </summary>
    public static readonly PostProcessingProfile[] profiles = { new PostProcessingProfile(), new PostProcessingProfile() };

    public static void Register()
    {
        // Each builder runs inside Engine.Load while building is set, so activating objects here
        // wakes no script. Awake waits for the first frame.
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Loading"] = Loading;
        Engine.scenes["Intro"] = Intro;
    }

    private static void MainMenu()
    {
        GameObject options = Obj("Options");
        Toggle sound = Add<Toggle>(Obj("SoundToggle", options));
        Toggle tutorials = Add<Toggle>(Obj("TutorialToggle", options));
        Slider volume = Add<Slider>(Obj("Volume", options));
        // The starting values are set before any listener is added, so no listener sees them.
        sound.isOn = true;
        tutorials.isOn = true;
        volume.value = 1f;
        OptionsManager manager = Add<OptionsManager>(options, "soundToggle", sound, "tutorialToggle", tutorials,
            "volumeSlider", volume, "backgroundMusic", Add<AudioSource>(Obj("Music")));
        // The listeners drop the new value and call the manager's method with no argument.
        sound.onValueChanged.AddListener(on => manager.EnableSound());
        tutorials.onValueChanged.AddListener(on => manager.EnableTutorials());
        volume.onValueChanged.AddListener(value => manager.SetSoundVolume());
    }

    private static void Loading()
    {
        Add<ScreenLoadmanager>(Obj("Loader"));
        GameObject tips = Obj("Tips");
        // Three tip lines are given to the tips script together with the text it writes to.
        Add<TipManger>(tips, "tips", new[] { "Натисни H за помощ.", "Натисни U за подобрения.", "Смени ролята си с 1, 2 и 3." },
            "tipText", Label("TipText", tips));
    }

    private static void Intro()
    {
        // Objects are made in this order, which is also the order their scripts update and their
        // lines print.
        GameObject ui = Obj("UI");
        GameObject popUp = Obj("PopUpText", ui);
        Add<CanvasGroup>(popUp);
        GameObject information = Obj("InformationText", ui, active: false);
        GameObject tutorials = Obj("Tutorials", ui, active: false);
        GameObject gasAlert = Obj("GasCheckAlert", ui);
        GameObject dynamite = Obj("DynamiteWarrning", ui, active: false);
        GameObject upgrades = Obj("UpgradePanel", ui, active: false);
        GameObject[] steps = new GameObject[9];
        // Nine tutorial steps are made, and only Tutorial0 starts active.
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i] = Obj("Tutorial" + i, ui, active: i == 0);
        }
        GameObject[] items = new GameObject[2];
        // Item1 and Item2 get index 1 and 2. Their base and upgraded objects sit at the scene
        // root, with the upgraded one inactive.
        for (int i = 0; i < items.Length; i++)
        {
            string name = "Item" + (i + 1);
            items[i] = Obj(name, upgrades);
            Add<Upgrade>(items[i], "baseStateOfObject", Obj(name + "Base"), "upgradeStateOfObject", Obj(name + "Upgraded", active: false),
                "index", i + 1);
        }
        // Each name must match the script's field name exactly, spelling included, because Add
        // looks the field up by that name.
        Add<UiManager>(ui, "_infoText", Label("InfoText", popUp), "PopUpText", popUp, "PopUpInfo", Obj("PopUpInfo", ui, active: false),
            "HelpText", Obj("HelpText", ui, active: false), "InformationText", information,
            "informationName", Label("InformationName", information), "information", Label("Information", information),
            "infotmationImage", Add<Image>(Obj("InformationImage", information)), "Tutorials", tutorials,
            "TutorialsImg", Add<Image>(Obj("TutorialsImg", tutorials)), "TutorialsText", Label("TutorialsText", tutorials),
            "GasCheckAlert", gasAlert, "GasCheckAlertText", Label("GasCheckAlertText", gasAlert),
            "GasCheckAlertButton", Label("GasCheckAlertButton", gasAlert), "AlertText", Label("AlertText", ui),
            "PauseCanvas", Obj("PauseCanvas", ui, active: false), "DynamiteWarrrning", dynamite,
            "DynamiteWarrrningTextObj", Obj("DynamiteWarrningText", dynamite), "DynamiteCountDownText", Label("DynamiteCountDown", dynamite),
            "MainCameraPPOs", profiles, "upgradePanel", upgrades, "items", items, "moneyText", Label("MoneyText", ui));
        Add<TutorialsManager>(Obj("TutorialsManager"), "tutorials", steps);
        Add<MoneyHandler>(Obj("Money"));
        Add<Coals_Controller>(Obj("CoalsController"));
        Add<OpptionsApplier>(Obj("OptionsApplier"), "backgroundSound", Add<AudioSource>(Obj("BackgroundSound")),
            "WindSound", Add<AudioSource>(Obj("WindSound")));

        GameObject players = Obj("Players");
        string[] roles = { "Worker", "Mechanic", "GasCheck" };
        PlayerMove[] moves = new PlayerMove[roles.Length];
        // Three players are made with only the Worker active. Each has a camera child tagged
        // MainCamera, so only the active player's camera can be Camera.main.
        for (int i = 0; i < roles.Length; i++)
        {
            GameObject player = Obj(roles[i], players, active: i == 0, tag: roles[i]);
            GameObject camera = Obj(roles[i] + "Camera", player, tag: "MainCamera");
            Add<CharacterController>(player);
            // The footstep source starts disabled, and the screen shows it off until a script
            // enables it.
            moves[i] = Add<PlayerMove>(player, "thisCamera", Add<Camera>(camera), "seccondCamera", Add<Camera>(Obj(roles[i] + "SecondCamera", player)),
                "thisListener", Add<AudioListener>(camera), "body", Obj(roles[i] + "Body", player), "horizontalInputName", "Horizontal",
                "verticalInputName", "Vertical", "walkSpeed", 4f, "walkSound", Add<AudioSource>(Obj(roles[i] + "Steps", player), "enabled", false),
                "animator", Add<Animator>(player));
        }
        Add<PlayerManager>(players, "players", moves);

        // The barrow is a trigger of radius 2 at x 0, z -10, and it holds nine coal objects.
        GameObject barrow = Trigger("WheelBarrow", 0, -10, 90, 2f);
        GameObject[] barrowCoals = new GameObject[9];
        for (int i = 0; i < barrowCoals.Length; i++)
        {
            barrowCoals[i] = Obj("BarrowCoal" + (i + 1), barrow);
        }
        Add<WheelBarrow>(barrow, "coalsInWheelBarrow", barrowCoals, "animator", Add<Animator>(barrow));
        GameObject worker = moves[0].gameObject;
        // The particles are prefabs kept out of the scene, each with a one-second lifetime.
        Add<WorkerBehaviour>(worker, "_hitParticle", Particle("HitParticle"), "_digParticle", Particle("DigParticle"),
            "coalsLayer", (LayerMask)(1 << CoalLayer), "_hitSound", new AudioClip { name = "HitSound" },
            "_picaxe", Obj("HeldPickaxe", worker), "_shovel", Obj("HeldShovel", worker), "_barrow", barrow);
        Add<MechanicBehaviour>(moves[1].gameObject, "_playerMove", moves[1], "_body", moves[1].gameObject,
            "_pointLight", Obj("MechanicLight", moves[1].gameObject));

        Add<PickUpItem>(Trigger("Pickaxe", -10, 0, 90, 1.5f), "itemType", itemType.Pickaxe);
        Add<PickUpItem>(Trigger("Shovel", -10, 5, 90, 1.5f), "itemType", itemType.Shovel);
        // Ten coal seams are made, tagged Coal, at x = 10 + 3i (Coal1 at 13, Coal10 at 40) and z
        // 20. Their solid colliders keep the default radius 0.5.
        for (int i = 1; i <= 10; i++)
        {
            GameObject coal = Obj("Coal" + i, x: 10 + 3 * i, z: 20, yaw: 180, tag: "Coal");
            coal.layer = CoalLayer;
            Add<Collider>(coal);
            Add<Coal>(coal);
        }
        // The container's collider is solid, not a trigger, with radius 1.
        GameObject container = Obj("CoalContainer", x: -20, z: -10, yaw: 90, tag: "CoalContainer");
        Add<Collider>(container, "radius", 1f);
        Add<CoalContainer>(container, "pricePerCoal", 10);

        // The train's front and back cameras start inactive. Its sound starts disabled.
        GameObject train = Trigger("Train", 30, -20, 180, 2.5f);
        Add<TrainBehaviour>(train, "animator", Add<Animator>(train), "frontCamera", Cam("FrontCamera", train), "backCamera", Cam("BackCamera", train),
            "HelpPopUpForRMovement", Obj("RHelp", ui, active: false), "soundEffect", Add<AudioSource>(Obj("TrainSound", train), "enabled", false),
            "speed", 5f);
        GameObject station = Trigger("Station", 30, -62, 0, 3f);
        GameObject cart1 = Obj("MineCart1", station, active: false), cart2 = Obj("MineCart2", station, active: false);
        Add<SubbmitCoals>(station, "mineCart1", cart1, "mineCart2", cart2, "cutsceneCamera", Cam("CutsceneCamera", station),
            "wire", Obj("Wire", station, active: false), "animators", new[] { Add<Animator>(cart1), Add<Animator>(cart2) },
            "cutsceneLenght", 5f, "audioS", Add<AudioSource>(Obj("StationSound", station), "enabled", false));

        Add<RingBehaviour>(Trigger("Bell", -10, -20, 90, 1.5f), "ringSound", new AudioClip { name = "BellSound" });
        // The lift loads Intro again, so the scene can be rebuilt from here.
        Add<SceneTransaction>(Trigger("Lift", 10, -20, 270, 1.5f), "sceneToLoad", "Intro");
        Add<TutorialTrigger>(Trigger("TutorialZone", 0, 10, 180, 2f), "text", "Вземи кирката и разбий въглищния пласт.",
            "img", new Sprite { name = "TutorialPicture" });
        Add<ObjectInforamtion>(Trigger("InfoBoard", 2, 10, 270, 1.5f), "name", "Газомер",
            "information", "Уред, който измерва вредните газове в мината.", "sprite", new Sprite { name = "GasMeterPicture" });
    }

    /// <summary>x and z are local to the parent; yaw is set on objects without a parent.</summary>
    private static GameObject Obj(string name, GameObject parent = null, float x = 0, float z = 0, float yaw = 0, bool active = true,
        string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        // The rotation is set before parenting. The position is set after, so x and z are relative
        // to the parent.
        go.transform.rotation = Quaternion.Euler(0, yaw, 0);
        go.transform.parent = parent ? parent.transform : null;
        go.transform.localPosition = new Vector3(x, 0, z);
        go.SetActive(active);
        return go;
    }

    private static GameObject Trigger(string name, float x, float z, float yaw, float radius)
    {
        GameObject go = Obj(name, x: x, z: z, yaw: yaw);
        // Every trigger is a sphere of the given radius at the object's position.
        Add<Collider>(go, "radius", radius, "isTrigger", true);
        return go;
    }

    private static GameObject Cam(string name, GameObject parent)
    {
        // The camera starts inactive and tagged MainCamera, so it joins the view line only once
        // activated.
        GameObject go = Obj(name, parent, active: false, tag: "MainCamera");
        Add<Camera>(go);
        return go;
    }

    private static GameObject Particle(string name)
    {
        GameObject prefab = Engine.Prefab(name);
        Add<ParticleDestroyer>(prefab, "lifeTime", 1f);
        return prefab;
    }

    private static Text Label(string name, GameObject parent)
    {
        return Add<Text>(Obj(name, parent));
    }

    /// <summary>Adds a component and sets its fields, public or serialized, by name and value.</summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        }
        return c;
    }
}
