// The host: does the Unity player's part for this game. It builds each scene's objects as its
// scene file would (blank placeholders where art would be), runs frames and delivers presses.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Index-aligned with CarPrices and with the per-car rigs made in BuildTrack. Index 1 must stay
    /// the flying bike, because BuildTrack gives TransformedList[1] the bike's movement components.
    /// </summary>
    static readonly string[] CarNames = { "Runner", "Sky Bike", "Titan" };
    static readonly int[] CarPrices = { 0, 0, 2000 };
    /// <summary>
    /// Roots of the scene being built, which Build activates together. Each Build makes a new list,
    /// and objects made with Root(name, false) are never added to it.
    /// </summary>
    static List<GameObject> roots;
    /// <summary>
    /// Inactive holder for templates. Anything parented under it is never active in the hierarchy,
    /// so its components get no Awake or Start. It is an ordinary root, so a scene unload destroys
    /// it like any root that is not kept.
    /// </summary>
    static GameObject prefabs;

    static Host()
    {
        // SceneManager.LoadScene first unloads the roots that are not kept and then raises
        // sceneLoaded, so a scene load from game code ends in Build with the scene's name.
        SceneManager.sceneLoaded += Build;
        Application.quitting += () => Console.WriteLine("Quit");
    }

    /// <summary>Each argument is a press: a public method of the scene's behaviours, with an optional int (SelectLevel:2).</summary>
    public static void Main(string[] args)
    {
        // Starts from a fresh main menu. A press that finds no receiver is reported and skipped,
        // and the remaining presses still run.
        OpenMenu();
        foreach (var press in args)
            if (!Press(press))
                Console.WriteLine("No handler for " + press);
        // Prints each root with its direct children. GetComponentsInChildren searches only active
        // objects, so inactive children such as the hidden panels under Canvas are left out.
        foreach (var root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            Console.WriteLine(root.gameObject.name + ": " + string.Join(", ", root.gameObject.GetComponentsInChildren<Transform>().Where(t => t.parent == root).Select(t => t.gameObject.name)));
        foreach (var text in Object.FindObjectsOfType<Text>())
            Console.WriteLine("Text " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
        // A source counts as playing once Play was called with a clip set and Stop has not been
        // called since.
        foreach (var audio in Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
            Console.WriteLine("Playing " + audio.clip.name + " at volume " + audio.volume);
    }

    public static void OpenMenu()
    {
        // Unload(true) also destroys the roots kept by DontDestroyOnLoad, such as the Resources
        // holder, so BuildMenu does not leave a second one. The menu is then built directly, not
        // through SceneManager.
        Engine.Unload(true);
        Build("MainMenu");
    }

    public static bool Press(string press)
    {
        // For SelectLevel:2, parts is [SelectLevel, 2], so the receiver needs a public method
        // named SelectLevel with one parameter, and 2 is parsed as an int. A text that is not an
        // integer makes int.Parse throw.
        var parts = press.Split(':');
        // GetMethods() sees public instance and static methods, inherited ones included, so a
        // private handler is not found here even though SendMessage below could reach it. The
        // first matching behaviour wins.
        var receiver = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethods()
            .Any(m => m.Name == parts[0] && m.GetParameters().Length == parts.Length - 1));
        if (receiver == null)
            return false;
        // The message goes to every MonoBehaviour on the receiver's object that has a matching
        // method, not only to the receiver.
        if (parts.Length > 1)
            receiver.gameObject.SendMessage(parts[0], int.Parse(parts[1]));
        else
            receiver.gameObject.SendMessage(parts[0]);
        RunSecond();
        return true;
    }

    public static void RunSecond()
    {
        // With the default fixed step of 0.02 s and timeScale 1, each Engine.Frame advances
        // Time.time by 0.02. So 55 frames cover 1.1 s, which is enough for a 1 s Invoke or
        // coroutine wait to come due.
        for (int i = 0; i < 55; i++)
            Engine.Frame();
    }

    static void Build(string scene)
    {
        roots = new List<GameObject>();
        prefabs = new GameObject("Prefabs");
        // Deactivated before any template is parented under it, so components added to templates
        // are never awakened.
        prefabs.SetActive(false);
        // Any scene name other than the track builds the main menu.
        if (scene == "FirstFinalTrack_RGK")
            BuildTrack();
        else
            BuildMenu();
        // Every root becomes active before the first Awake, so an Awake can find objects in other
        // roots. The frames that follow run Start and the first updates.
        Engine.Activate(roots);
        RunSecond();
    }

    static GameObject Root(string name, bool active = true)
    {
        var go = new GameObject(name);
        // Made inactive so that adding components does not call Awake before the scene is
        // complete. An active root waits for Engine.Activate, while an inactive one stays hidden
        // until something activates it.
        go.SetActive(false);
        if (active)
            roots.Add(go);
        return go;
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        // The child is parented first and activated second. Under an inactive parent,
        // SetActive(true) awakens nothing, so the child waits until Activate reaches it. Setting
        // the parent keeps the world position, so the child stays at the world origin until At
        // moves it.
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        // Sets the world position, not the local one. For example, Ref at (1, 1.5, 1.5) ends up
        // one unit ahead in z of Hand at (1, 1.5, 0.5), whatever their parents are.
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static void BuildMenu()
    {
        // The holder is inactive and kept across scene loads. Its SoundsManager therefore never
        // awakens and only serves Resources.Load("SoundsManager"); the live manager in the scene
        // is the root made next.
        var resources = new GameObject("Resources");
        resources.SetActive(false);
        Object.DontDestroyOnLoad(resources);
        Resources.Assets["SoundsManager"] = Sounds(Child(resources, "SoundsManager")).gameObject;
        Sounds(Root("SoundsManager"));

        // Pairs CarNames[i] with CarPrices[i] (Runner 0, Sky Bike 0, Titan 2000). The showcases
        // are inactive templates under prefabs, and unlocked starts false for every car.
        Root("PlayerCars").AddComponent<PlayerCars>().cars = CarNames.Select((name, i) =>
            new PlayerCars.Car { playerCarShowcase = Child(prefabs, name), price = CarPrices[i] }).ToArray();

        var canvas = Root("Canvas");
        var menu = Root("MainMenu").AddComponent<MainMenuHandler>();
        menu.carSpawnLocation = At(Root("CarSpawnLocation"), 0, 0, 5).transform;
        // Only MainPanel starts active; the other panels are inactive children of Canvas.
        menu.Menus = new[] { "MainPanel", "LevelsPanel", "ModesPanel", "GaragePanel" }.Select(n => Child(canvas, n, n == "MainPanel")).ToArray();
        menu.loadingScreen = Child(canvas, "LoadingScreen", false);
        menu.currency = Child(canvas, "Currency").AddComponent<Text>();
        menu.buyCarButton = Child(canvas, "BuyCarButton");
        // The buy button's label is a Text on a child named Label, not on the button itself.
        Child(menu.buyCarButton, "Label").AddComponent<Text>();
        menu.selectCarButton = Child(canvas, "SelectCarButton");
        menu.unlockCarsBtn = Child(canvas, "UnlockCarsButton");
        menu.unlockLevelsBtn = Child(canvas, "UnlockLevelsButton");
    }

    static SoundsManager Sounds(GameObject go)
    {
        var sounds = go.AddComponent<SoundsManager>();
        sounds.SourceAudio_sounds = Child(go, "Sounds").AddComponent<AudioSource>();
        sounds.SourceAudio_music = Child(go, "Music").AddComponent<AudioSource>();
        sounds.ButtonClip = new AudioClip { name = "Button" };
        sounds.NITRO = new AudioClip { name = "Nitro" };
        sounds.MainMenuBGs = new[] { new AudioClip { name = "Menu Theme" } };
        sounds.InGameBGs = new[] { new AudioClip { name = "Race Theme" }, new AudioClip { name = "Battle Theme" } };
        return sounds;
    }

    /// <summary>The level's settings: five checkpoints, four enemies, and free mode when mode 1 is chosen.</summary>
    static void BuildTrack()
    {
        // Set before any track object is built: the checkpoint arrays below are sized from
        // TotalCheckpoint, and Awake and Start run only after Build finishes.
        GlobalScripts.TotalCheckpoint = 5;
        GlobalScripts.totalenemy = 4;
        // An unset pref reads 0, so modeSelection is true only when the saved mode index is
        // exactly 1.
        GlobalScripts.modeSelection = PlayerPrefs.GetInt("SelectedModeIndex") == 1;

        Root("MiniMap").AddComponent<bl_MiniMap>();
        var robot = Root("Robot");
        robot.tag = "Player";
        robot.AddComponent<DamageManager>();
        robot.AddComponent<MyThirdPersonUserControl>();
        var hand = At(Child(robot, "Hand"), 1, 1.5f, 0.5f);
        hand.AddComponent<BoxCollider>();
        var pickUp = hand.AddComponent<HandPickUp>();
        pickUp.ParentAnim = robot.AddComponent<Animator>();
        pickUp.Ref = At(Child(hand, "Ref"), 1, 1.5f, 1.5f).transform;

        var t = Root("Transformation").AddComponent<Transformation>();
        t.Robot = robot;
        t.RobotHead = At(Child(robot, "Head"), 0, 2, 0).transform;
        t.RobotCam = Root("RobotCam");
        t.RoboCam = t.RobotCam.AddComponent<FreeLookCam>();
        // BikeCam and GenericObj stay out of Activate and remain inactive until something
        // activates them.
        t.BikeCam = Root("BikeCam", false);
        t.GenericObj = Root("GenericObj", false);
        t.GenericAnim = t.GenericObj.AddComponent<Animator>();
        t.GenericHead = Child(t.GenericObj, "Head").transform;
        t.Controls = Root("RobotControls");
        t.AISpawner = Root("TransformableAISpawner").AddComponent<TransformableAISpawner>();
        t.AiSpawner = Root("AISpawner").AddComponent<AISpawner>();
        t.Player_Selection = new GameObject[CarNames.Length];
        t.TransformedList = new Transformed[CarNames.Length];
        var arrows = new GameObject[CarNames.Length];
        // Builds one inactive rig per car, in CarNames order. The vehicle and its controls start
        // inactive, and the camera object is active but its Camera is disabled. So
        // Player_Selection[i] and TransformedList[i] both describe car i.
        for (int i = 0; i < CarNames.Length; i++)
        {
            var rig = t.Player_Selection[i] = Root(CarNames[i] + " Rig", false);
            rig.AddComponent<CheckPoints>();
            var vehicle = Child(rig, CarNames[i], false);
            vehicle.AddComponent<DamageManager>();
            var cam = Child(rig, CarNames[i] + " Cam");
            cam.AddComponent<Camera>().enabled = false;
            cam.AddComponent<VehicleCamera>();
            t.TransformedList[i] = new Transformed { TransformedObj = vehicle, Controls = Child(rig, CarNames[i] + " Controls", false), Cam = cam };
            arrows[i] = Child(rig, CarNames[i] + " Arrow");
        }
        // Index 1 is Sky Bike, the only vehicle given a CharacterController and the flight
        // components. Its FlyingBikeDirection uses the camera from the same rig.
        var bike = t.TransformedList[1].TransformedObj;
        bike.AddComponent<CharacterController>();
        bike.AddComponent<BikeflyContrloler>();
        bike.AddComponent<FlyingBikeDirection>().Camera_ = t.TransformedList[1].Cam.GetComponent<Camera>();

        var checkpoints = Root("CheckPointsManage").AddComponent<CheckPointsManage>();
        // Makes five templates under prefabs, each tagged CheckPoint and given a BoxCollider. Only
        // Checkpoint 0 has activeSelf true, but none of them is active in the hierarchy while it
        // sits under prefabs.
        checkpoints.Checkpoints = new GameObject[GlobalScripts.TotalCheckpoint];
        for (int i = 0; i < GlobalScripts.TotalCheckpoint; i++)
        {
            checkpoints.Checkpoints[i] = Child(prefabs, "Checkpoint " + i, i == 0);
            checkpoints.Checkpoints[i].tag = "CheckPoint";
            checkpoints.Checkpoints[i].AddComponent<BoxCollider>();
        }
        checkpoints.CheckPointPosition = Points(checkpoints.gameObject, 2);
        checkpoints.Level2 = Points(checkpoints.gameObject, 5);
        checkpoints.Level6 = Points(checkpoints.gameObject, 7);
        checkpoints.Level8 = Points(checkpoints.gameObject, 9);
        var arrow = Root("ArrowDirection").AddComponent<ArrowDirection>();
        arrow.Arrow = arrows;
        // Sized to the checkpoint count; every slot starts null.
        arrow.TargetCheckPoints = new GameObject[GlobalScripts.TotalCheckpoint];
        var dialogs = Root("GameDialogs").AddComponent<GameDialogs_robot325>();
        dialogs.SuccessDialog = Child(dialogs.gameObject, "SuccessDialog", false);

        var ai = Root("AIRobotManag").AddComponent<AIRobotManag>();
        ai.EnemyAi = Root("EnemyAi");
        ai.AiRobot = new GameObject[11];
        ai.Spwanpoint = new GameObject[11];
        ai.EnemyPath = new GameObject[11];
        var paths = Root("Paths");
        var healthBars = Root("HealthBars");
        // Makes eleven of each: AI templates under prefabs, and spawn points 20 units apart in x,
        // from -100 (i = 0) to 100 (i = 10), at z = 80. It also makes one active enemy per index,
        // each with a path container under Paths and a health bar under HealthBars.
        for (int i = 0; i < 11; i++)
        {
            ai.AiRobot[i] = Child(prefabs, "AI Robot " + i);
            ai.AiRobot[i].AddComponent<hoMove>();
            ai.AiRobot[i].AddComponent<DamageManager>();
            ai.Spwanpoint[i] = At(Child(ai.gameObject, "Spawn " + i), 20 * i - 100, 0, 80);
            ai.EnemyPath[i] = Child(ai.EnemyAi, "Enemy " + i);
            ai.EnemyPath[i].AddComponent<hoMove>().pathContainer = Child(paths, "Path " + i);
            ai.EnemyPath[i].AddComponent<DamageManager>().HealthBar = Child(healthBars, "Health Bar " + i);
        }

        var flyCar = At(Root("Enemy FlyCar"), 0, 10, 30).AddComponent<FlyCarDestroy>();
        flyCar.anim = flyCar.gameObject.AddComponent<Animator>();
        flyCar.shoot1 = Child(flyCar.gameObject, "Gun L");
        flyCar.shoot2 = Child(flyCar.gameObject, "Gun R");
        // The wreck is an inactive template whose two parts each carry their own Rigidbody.
        flyCar.DeadAI = Child(prefabs, "FlyCar Wreck");
        Child(flyCar.DeadAI, "Hull").AddComponent<Rigidbody>();
        Child(flyCar.DeadAI, "Wing").AddComponent<Rigidbody>();
        var trafficCar = At(Root("TrafficCar"), -10, 0, 10);
        trafficCar.tag = "TrafficCar";
        trafficCar.AddComponent<Rigidbody>();
        trafficCar.AddComponent<BoxCollider>();
        // Placed four units from the traffic car, inside Radius 10. DetectLayer 1 is a mask whose
        // only bit is layer 0, the traffic car's default layer. The 0.5 s delay comes due within
        // one RunSecond.
        var explosion = At(Root("Explosion"), -14, 0, 10).AddComponent<MyExplosion>();
        explosion.ExplosionDelay = 0.5f;
        explosion.Radius = 10;
        explosion.DetectLayer = 1;
        explosion.pushForce = 50000;
        explosion.forceDirection = MyExplosion.forceDirections.Forward_Up;

        var city = Root("City").AddComponent<RandomCityGenerator>();
        city.CurrentLayoutGridSize = LayoutGridSizeTypes.Small_4x4;
        // Every public GameObject[] field of RandomCityGenerator gets two inactive templates named
        // after the field, so a field added there is filled without a change here.
        foreach (var field in typeof(RandomCityGenerator).GetFields().Where(f => f.FieldType == typeof(GameObject[])))
            field.SetValue(city, new[] { Child(prefabs, field.Name + " A"), Child(prefabs, field.Name + " B") });
        Root("Beacon").AddComponent<SciFiCity_RotationScript>().RotationSpeed = 45;
        At(Root("Watch Tower"), 50, 20, 50).AddComponent<SciFiCity_LookAt>().LookAtTransform = robot.transform;
    }

    /// <summary>
    /// Places a row at x = 10 * level, with point i at z = 50 * (i + 1). For level 2 and five
    /// checkpoints, that runs from (20, 0, 50) to (20, 0, 250). The points are active children of
    /// parent, not templates.
    /// </summary>
    static GameObject[] Points(GameObject parent, int level) =>
        Enumerable.Range(0, GlobalScripts.TotalCheckpoint).Select(i => At(Child(parent, "Level " + level + " Point " + i), 10 * level, 0, 50 * (i + 1))).ToArray();
}
