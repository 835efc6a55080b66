// The game's start, doing the Unity editor's and player's part on the engine stand-in: it lays
// out scenes 0, 2 and 3 in code, with every field wired as the scripts read it, loads scene 0,
// and plays frames from typed commands, printing a status line after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    /// <summary>
    /// Level sets these each time scene 2 is built, for Status and the tests to read. Once that
    /// scene is unloaded they still point at its objects, which are then destroyed and test false.
    /// </summary>
    public static GameObject gromm, sylvie, golemSolo, golemMontado, ptracking, introGromm, introSylvie;
    public static PlayerBasic player;
    public static CameraController cameraController;
    public static DeadController deadController;
    public static TextMeshProUGUI livesText;
    static GameObject bullet;
    /// <summary>
    /// These are key names as Input holds them. Input.GetKeyDown(KeyCode) lowercases the enum name,
    /// so w, q, space, escape and m also answer KeyCode.W, Q, Space, Escape and M, while right and
    /// left feed only GetAxisRaw.
    /// </summary>
    static readonly string[] keys = { "right", "left", "w", "q", "space", "escape", "m" };
    const string Usage = "usage: [N] [right|left|w|q|space|escape|m ...] | click Method | slide V";

    public static void Main()
    {
        // Status interpolates floats such as Time.timeScale with the current culture, and Run
        // parses the frame count with it. Fixing the invariant culture keeps a dot as the decimal
        // sign on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Boot();
        Console.WriteLine(Status());
        string line;
        // The loop ends when a script calls Application.Quit, which only sets quitRequested, or
        // when standard input ends and ReadLine gives null.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    /// <summary>Registers the scenes, loads the main menu and plays its first frame.</summary>
    public static void Boot()
    {
        // Engine.loading is null here, so the bullet joins no scene: no frame updates it, and
        // FindObjectsOfType never returns it. Only its copies made by Instantiate take part in
        // play.
        bullet = Bullet(); // made while no scene loads, so it is a prefab
        // Each build index maps to the method that builds that scene. Engine.Load calls it while
        // loading is set, so every GameObject made inside belongs to that scene. Index 1 has no
        // entry, and loading an index without one throws KeyNotFoundException.
        Engine.scenes[0] = MainMenu;
        Engine.scenes[2] = Level;
        Engine.scenes[3] = PauseMenu;
        // LoadScene only queues the change. The main menu is built at the end of the frame that
        // Play(1) runs, and that frame's last pass over the behaviours gives the new ones their
        // Awake and Start.
        SceneManager.LoadScene(0);
        Play(1);
    }

    /// <summary>Runs one typed command and returns the status line, or the usage.</summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            // As a UI button does: the public method of the active behaviour that has it.
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                // DeclaredOnly skips members inherited from MonoBehaviour and its bases, so only a
                // script's own public methods count. Behaviours are searched in scene load order,
                // then object creation order, and the first that declares the name is called with
                // no arguments.
                var method = b.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method == null) continue;
                method.Invoke(b, null);
                return Play(1);
            }
            return "no active button does " + words[1];
        }
        // A value that does not parse falls through to the frame command below. There slide is not
        // a key, so the usage comes back.
        if (words.Length == 2 && words[0] == "slide" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
        {
            // As the slider's OnValueChanged does.
            var options = Object.FindObjectOfType<OptionsMenu>();
            // The options object stays inactive until the pause menu shows it, and
            // FindObjectOfType looks only at active objects.
            if (options == null) return "no volume slider is shown";
            // The value is stored before ChangeVolume runs, as a slider's value has already
            // changed when its OnValueChanged listeners are called.
            options.VolumeBar1.value = value;
            options.ChangeVolume();
            return Play(1);
        }
        // A leading number is the frame count, and the rest are keys held through all those
        // frames: "3 right w" plays 3 frames with right and w held, and "right" plays 1. A count
        // too large for int fails TryParse, is then taken as a key name and gives the usage, as
        // does a count of 0 or below.
        bool counted = words.Length > 0 && int.TryParse(words[0], out _);
        int frames = counted ? int.Parse(words[0]) : 1;
        var held = words.Skip(counted ? 1 : 0).ToArray();
        if (words.Length == 0 || frames < 1 || held.Except(keys).Any()) return Usage;
        return Play(frames, held);
    }

    static string Play(int frames, params string[] held)
    {
        // With the held set empty, Input.Next counts every key of this command as pressed in the
        // first frame only. So "2 q" presses q once and then holds it, and the same key in two
        // commands in a row is pressed twice.
        Input.held.Clear(); // keys of an earlier command are released
        // Each frame is 0.02 s before Time.timeScale, so 50 frames are one second of game time.
        for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Frame(0.02f, held);
        return Status();
    }

    static string Status()
    {
        // Scenes are listed in load order. The active one changes only on a Single load, so an
        // additive load shows as "scenes 2,3 active 2".
        var status = $"scenes {string.Join(",", Engine.loaded.Select(s => s.buildIndex))} active {SceneManager.GetActiveScene().buildIndex}"
            + $" | time {Time.timeScale} | cursor {Cursor.lockState} | volume {AudioListener.volume:0.00}" + (Application.quitRequested ? " | quit" : "");
        // In the main menu gromm is null, and after the level is unloaded its Gromm is destroyed.
        // Both test false, so only the engine's part is shown.
        if (!gromm) return status;
        return status + $" | control {(player.Gromm ? "Gromm" : "Sylvi")}{(SwapController.duality ? " joined" : "")}"
            + $" | Gromm {Show(gromm, golemMontado.activeSelf ? golemMontado : golemSolo)} | Sylvi {Show(sylvie, sylvie)}"
            + $" | intro {(introGromm ? "on" : "over")} | camera {cameraController.transform.position}"
            + $" | bullets {Object.FindObjectsOfType<BasicBulletMove>().Length} | lives {livesText.text}";
    }

    static string Show(GameObject golem, GameObject model) => !golem.activeSelf ? "hidden"
        : $"{golem.transform.position} {model.name} {string.Join(",", model.GetComponent<Animator>().bools.Where(b => b.Value).Select(b => b.Key))}";

    static void MainMenu()
    {
        var menu = new GameObject("Main menu");
        menu.AddComponent<MainMenu_Script>();
        menu.AddComponent<OpenMenu>();
    }

    static void Level()
    {
        // The ground spans x from -50 to 150 and z from -5 to 5, under the golems' start, their
        // respawn points and the goal.
        Box(new GameObject("Ground"), new Vector3(50, -1, 0), new Vector3(200, 2, 10), false); // top at y = 0

        // Made before Gromm, so that SwapController hides Sylvie after PlayerBasic shows her.
        var controller = new GameObject("Controller");
        player = controller.AddComponent<PlayerBasic>();
        var anim = controller.AddComponent<AnimController>();
        deadController = controller.AddComponent<DeadController>();
        deadController.lifes = 3;

        gromm = new GameObject("Gromm") { tag = "PlayerBig" };
        var grommBody = gromm.AddComponent<Rigidbody>();
        // The solid box is 2 wide and the trigger is 3, so the trigger reaches 0.5 past each side
        // of Gromm, from -1.5 to 1.5 around his feet. Physics.Step lands him by his first
        // non-trigger box: 0 - 2.5 + 2.5 puts his feet at y 0.
        Box(gromm, new Vector3(0, 2.5f, 0), new Vector3(2, 5, 2), false); // the position is at his feet
        Box(gromm, new Vector3(0, 2.5f, 0), new Vector3(3, 5, 2), true); // where Sylvie climbs on
        var rotation = gromm.AddComponent<PlayerRotation>();
        rotation.big_golem_ = true;
        // Serialize writes a private field by reflection, so the name must match the script's
        // field exactly, or GetField gives null and SetValue throws.
        Serialize(rotation, "change_character", KeyCode.Q);
        var swap = gromm.AddComponent<SwapController>();
        // Child reads gromm.transform, so these calls must come after gromm is made.
        swap.GolemSolo = golemSolo = Child("GolemSolo", new Vector3(0, 0, 0));
        swap.GolemMontado = golemMontado = Child("GolemMontado", new Vector3(0, 0, 0));
        golemSolo.AddComponent<Animator>();
        golemMontado.AddComponent<Animator>();
        // Sylvie's 1-wide box at this point spans x -6.5 to -5.5 from Gromm's feet, clear of his
        // trigger.
        swap.Ptracking = ptracking = Child("Ptracking", new Vector3(-6, 1, 0)); // outside the trigger
        swap.Necktracking = Child("Necktracking", new Vector3(0, 5, 0));

        sylvie = new GameObject("Sylvie") { tag = "Player" };
        // Her 1-unit box is centered on her position, so y 0.5 puts its bottom on the ground.
        sylvie.transform.position = new Vector3(-8, 0.5f, 0);
        var sylvieBody = sylvie.AddComponent<Rigidbody>();
        Box(sylvie, new Vector3(0, 0, 0), new Vector3(1, 1, 1), false);
        sylvie.AddComponent<Animator>();
        swap.Sylvie = sylvie;
        swap.SylvieRigid = sylvieBody;

        introGromm = new GameObject("Intro Gromm");
        introGromm.transform.position = new Vector3(-28, 0, -8);
        introSylvie = new GameObject("Intro Sylvie");
        introSylvie.transform.position = new Vector3(-24, 0.5f, -8);

        player.big_golem_transform_ = deadController.big_golem_ = gromm.transform;
        player.little_golem_transform_ = deadController.little_golem_ = sylvie.transform;
        player.big_golem_go_ = gromm;
        player.little_golem_go_ = sylvie;
        player.cinemtic_big_golem_go_ = introGromm;
        player.cinemtic_golem_go_ = introSylvie;
        player.big_golem_rigidbody_ = grommBody;
        player.little_golem_rigidbody_ = sylvieBody;
        player.dc_ = deadController;
        Serialize(player, "jumpKey", KeyCode.W);
        anim.Sylvie = sylvie;
        anim.Gromm = golemSolo;
        anim.GrommAndSylvie = golemMontado;
        anim.timer_gromm_idle = anim.timer_sylvi_idle = 5;

        var corruption = new GameObject("Corruption").AddComponent<Corruption_Script>();
        corruption.respawn_big_golem_ = new GameObject("Respawn Gromm").transform;
        // With Gromm at x 4, his trigger covers 2.5 to 5.5. Sylvie's box at x -2 spans -2.5 to
        // -1.5, so the golems start apart.
        corruption.respawn_big_golem_.position = new Vector3(4, 0, 0);
        corruption.respawn_little_golem_ = new GameObject("Respawn Sylvie").transform;
        corruption.respawn_little_golem_.position = new Vector3(-2, 0.5f, 0);
        deadController.corruption_ = corruption;

        cameraController = new GameObject("Camera").AddComponent<CameraController>();
        cameraController.big_golem_ = gromm.transform;
        cameraController.little_golem_ = sylvie.transform;

        var turret = new GameObject("Turret");
        turret.transform.position = new Vector3(30, 1, 0);
        turret.transform.rotation = Quaternion.Euler(0, -90, 0); // fires along -x, across the golems' path
        var shoot = turret.AddComponent<ShootScript>();
        shoot.cadencia_ = 2;
        // Every turret gets the one prefab made in Boot, which outlives scene changes because it
        // belongs to no scene.
        shoot.bullet_ = bullet;

        var goal = new GameObject("Goal");
        goal.transform.position = new Vector3(60, 0, 0);
        Box(goal, new Vector3(0, 2.5f, 0), new Vector3(10, 5, 4), true);
        goal.AddComponent<WinController>();

        var lives = new GameObject("Lives");
        livesText = lives.AddComponent<TextMeshProUGUI>();
        lives.AddComponent<UI_Script>().text_lives_ = livesText;
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("Pause").AddComponent<OpenMenu>();
    }

    static void PauseMenu()
    {
        var pause = new GameObject("Pause menu");
        var escape = pause.AddComponent<EscapeMenu>();
        escape.optionsMenu_ = new GameObject("Options menu");
        var options = escape.optionsMenu_.AddComponent<OptionsMenu>();
        options.allOptionsMenu_ = pause;
        options.VolumeBar1 = escape.optionsMenu_.AddComponent<Slider>();
        // The options object is deactivated after its components are added. While inactive,
        // Engine.Call sends its scripts nothing, not even Awake, which is why slide reports no
        // slider until the options are opened.
        escape.optionsMenu_.SetActive(false);
    }

    static GameObject Bullet()
    {
        var prefab = new GameObject("Bullet");
        var move = prefab.AddComponent<BasicBulletMove>();
        move.speed_ = 10;
        move.timer_ = 5;
        // The bullet has a trigger box but no Rigidbody, so gravity never acts on it, and its
        // triggers fire only against objects that have a body.
        Box(prefab, new Vector3(0, 0, 0), new Vector3(0.5f, 0.5f, 0.5f), true);
        return prefab;
    }

    static void Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        // Each call adds a further box, so one object may hold several, as Gromm holds a solid box
        // and a trigger.
        var box = go.AddComponent<Collider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
    }

    /// <summary>A child of Gromm at that offset from his feet.</summary>
    static GameObject Child(string name, Vector3 offset)
    {
        var child = new GameObject(name);
        // Position is set before the parent. The parent setter keeps the world position, so the
        // child stays at Gromm's feet plus the offset and then moves with him.
        child.transform.position = gromm.transform.position + offset;
        child.transform.parent = gromm.transform;
        return child;
    }

    /// <summary>Sets a private [SerializeField], as the Inspector does.</summary>
    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
}
