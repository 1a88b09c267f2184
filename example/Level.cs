// The Unity player's part: lays out the level with the Inspector's values and runs its frames from typed lines.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Filled by Load and read by Report and the tests. Each Load replaces them along with the
    /// scene.
    /// </summary>
    public static Transform Player, Tracker, FakePlayer;
    public static GameObject Cube;
    public static MouseLook Look;
    public static InteractableController Aim;
    public static Text Readout;

    public static void Load()
    {
        // Must run first. It starts the empty scene list that every AddComponent below appends to,
        // and it clears quitRequested, so a level reloaded after a quit runs its frames again.
        PlayerLoop.LoadLevel();
        // The masks below are 1 << layer: 256 for collidable and 512 for interactable.
        const int collidable = 8, interactable = 9;

        Uniformscaler gameManager = new GameObject("GameManager").AddComponent<Uniformscaler>();
        gameManager.distance = 0.1f;

        GameObject floor = new GameObject("Floor") { layer = collidable };
        // At scale 20 × 1 × 20 and centred at y -0.5, the floor's top is at y 0 and it spans x and
        // z from -10 to 10, so walking past x 10 leaves it.
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.transform.localScale = new Vector3(20, 1, 20);
        floor.AddComponent<Collider>();

        GameObject player = new GameObject("Player") { tag = "Player" };
        Player = player.transform;
        Player.position = new Vector3(0, 1, 0);
        Movement movement = player.AddComponent<Movement>();
        movement.controller = player.AddComponent<CharacterController>();
        // Child is called after Player is set, so the probe is parented to it. At local y -1 it
        // sits at world y 0, the floor's top.
        movement.groundcheck = Child("GroundCheck", new Vector3(0, -1, 0)).transform;
        movement.collidable = 1 << collidable;

        GameObject cam = Child("Main Camera", new Vector3(0, 0.6f, 0));
        cam.tag = "MainCamera";
        Look = cam.AddComponent<MouseLook>();
        Look.playerbody = Player;
        Look.ReachDistance = 3;
        Look.interactable = 1 << interactable;

        Tracker = Child("CubeTracker", new Vector3(0, 0, 1.5f)).transform;
        CubeTracking tracking = Tracker.gameObject.AddComponent<CubeTracking>();
        tracking.zPickupOffset = 1.5f;
        tracking.zPeak = 0.5f;
        tracking.zPeakOffset = 1;
        tracking.Yboundry = 1;
        tracking.Ypeak = 1.5f;

        FakePlayer = new GameObject("FakePlayer").transform;

        Cube = new GameObject("Cube") { layer = interactable };
        // Half of the 0.5 size lies above and half below the centre, so at y 0.25 the cube rests
        // on the floor's top. At z 1.5 it starts under the tracker.
        Cube.transform.position = new Vector3(0, 0.25f, 1.5f);
        Cube.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Cube.AddComponent<Rigidbody>();
        Aim = Cube.AddComponent<InteractableController>();
        Aim.Col = Cube.AddComponent<Collider>();
        Cube memory = Cube.AddComponent<Cube>();
        memory.player = player;
        memory.CubeTracker = Tracker;
        memory.GameManager = gameManager;
        memory.rangeMIN = -20;
        memory.rangeMAX = 20;
        memory.trackingSpeed = 5;
        // If a name is misspelt, GetField returns null and this call throws
        // NullReferenceException.
        SetField(memory, "gravity", -50f);
        SetField(memory, "fakeplayer", FakePlayer.gameObject);

        GameObject text = new GameObject("Text");
        Readout = text.AddComponent<Text>();
        text.AddComponent<TText>();
    }

    /// <summary>
    /// Parent is set before localPosition, so the offset is relative to Player.
    /// </summary>
    static GameObject Child(string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = Player;
        child.transform.localPosition = localPosition;
        return child;
    }

    // A private [SerializeField] field, set by name as Unity's loader does.
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    // Runs the frames of one line; keys go down on its first frame. False once the game has quit.
    public static bool Play(string line)
    {
        // The words are frames, Horizontal, Vertical, Mouse X and Mouse Y, then any keys. For
        // example, "20 0 0 0 -1" runs 20 frames with Mouse Y at -1. Fewer than five words throws.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };
        for (int i = 0; i < axes.Length; i++)
            Input.SetAxis(axes[i], float.Parse(words[i + 1], CultureInfo.InvariantCulture));
        // Key names ignore case and an unknown name throws. The first frame's Input.EndFrame
        // clears the keys, so a line of 0 frames leaves them pressed into the next line.
        foreach (string key in words.Skip(5))
            Input.PressKey(Enum.Parse<KeyCode>(key, true));
        // Stops after the frame in which Application.Quit was called.
        for (int frame = int.Parse(words[0]); frame > 0 && !Application.quitRequested; frame--)
            PlayerLoop.RunFrame();
        return !Application.quitRequested;
    }

    public static string Report() => string.Format(CultureInfo.InvariantCulture,
        "{0} | player {1} facing {2} | pitch {3:F1} | cube {4}{5}{6} | fake player {7}",
        Readout.text, Player.position, Player.forward, Look.Pubrotate, Cube.transform.position,
        Cube.transform.parent == Player ? " held" : "", Aim.IsActivated ? " activated" : "", FakePlayer.position);

    /// <summary>
    /// Reads standard input until it ends and prints a report after each line, including the line
    /// that quit.
    /// </summary>
    static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            bool running = Play(line);
            Console.WriteLine(Report());
            if (!running) break;
        }
    }
}
