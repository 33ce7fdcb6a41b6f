// Does Unity's part for the level: builds it in code on the stand-in of stubs/, then runs it from
// typed input and prints the state after each line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Holds the whole level as statics over the engine's shared object list, so Build must run before
/// Run or Report, and every lookup goes by object name.
/// </summary>
public static class Level
{
    /// <summary>
    /// Flat boxes overlap when their centres are under 100 px apart on both x and y, because
    /// Overlap compares twice the gap with the summed sizes and ignores z.
    /// </summary>
    static readonly Vector3 BoxSize = new Vector3(100, 100, 0); //Every 2D box, in screen pixels

    // Builds the level with the names that src/ looks up. Objects made first run first in a step,
    // so the hands, dials and signals move before MainControl reads them.
    public static void Build()
    {
        // NewScene empties the objects, input and time and sets lastLoaded back to -1, so Build
        // can run again and Run's loop can step again.
        Engine.NewScene();
        // The screen is 1920 wide with its centre at 960. Hands sit 192 (a tenth) either side,
        // signals 384 and Reverse at the centre, all at y 400. So a full sideways push carries the
        // left hand from 768 onto Reverse at 960 or onto its signal at 576.
        GameObject handLeft = Hand("Hand Left", true, 768);
        GameObject handRight = Hand("Hand Right", false, 1152);
        // Each dial shares its hand's spot, so their boxes overlap from the first step.
        Dial("Left Dial", "Hand Left", "L1", 768);
        Dial("Right Dial", "Hand Right", "R1", 1152);
        Signal("Left Signal", "L2", handLeft, 576);
        Signal("Right Signal", "R2", handRight, 1344);

        Reverse reverse = Button("Reverse Button", 960, "Reverse Up").AddComponent<Reverse>();
        reverse.buttonUp = Art("Reverse Up");
        reverse.buttonDown = Art("Reverse Down");
        reverse.backupSound = reverse.GetComponent<AudioSource>();

        // The camera starts 10.9 up and 14 behind the player, the offset the tests expect it to
        // keep while following.
        GameObject camera = Make("Main Camera", new Vector3(0, 10.9f, -14));
        camera.AddComponent<Camera>();
        MainControl mainControl = camera.AddComponent<MainControl>();
        mainControl.timerText = new GameObject("Timer").AddComponent<Text>();

        GameObject player = Make("ThirdPersonController", Vector3.zero); //Heading along +z
        player.AddComponent<ThirdPersonCharacter>();
        player.AddComponent<ThirdPersonUserControl>();
        // With the player at x 0, Cone 1 at z 5 is met once the player's z is within 1 of 5. Cone
        // 2 is exactly 1 to the side, which gives 2 < 2, false, so a straight run misses it.
        player.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        mainControl.target = player.transform;

        Cone("Cone 1", new Vector3(0, 0, 5));
        Cone("Cone 2", new Vector3(-1, 0, 15));

        // Deeper than the furthest step the character can take, so it can't pass over the goal
        GameObject goal = Make("Goal", new Vector3(0, 0, 40));
        goal.AddComponent<Goal>();
        Collider line = goal.AddComponent<Collider>();
        // The player overlaps it while its z is within 10.5 of 40 (29.5 to 50.5) and its x within
        // 20.5 of 0.
        line.size = new Vector3(40, 10, 20);
        // As a trigger, the first overlap sends OnTriggerEnter rather than OnCollisionEnter.
        line.isTrigger = true;

        new GameObject("Scene Swapper").AddComponent<SceneSwapper>();
    }

    static GameObject Make(string name, Vector3 position)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = position;
        return gameObject;
    }

    /// <summary>
    /// Each call makes a new Sprite, and Report tells sprites apart only by name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static GameObject Hand(string name, bool left, float x)
    {
        GameObject hand = Make(name, new Vector3(x, 400, 0));
        Joystick joystick = hand.AddComponent<Joystick>();
        joystick.leftJoystick = left;
        joystick.handOpen = Art("Hand Open");
        joystick.handClosed = Art("Hand Closed");
        joystick.handPoke = Art("Hand Poke");
        hand.AddComponent<Image>().sprite = joystick.handOpen;
        hand.AddComponent<Collider2D>().size = BoxSize;
        return hand;
    }

    static void Dial(string name, string hand, string button, float x)
    {
        Lever lever = Make(name, new Vector3(x, 400, 0)).AddComponent<Lever>();
        lever.JoystickID = hand;
        lever.ButtonID = button;
        lever.gameObject.AddComponent<Collider2D>().size = BoxSize;
    }

    // A button the hands press: an Image, a box and a sound
    static GameObject Button(string name, float x, string sprite)
    {
        GameObject button = Make(name, new Vector3(x, 400, 0));
        button.AddComponent<Image>().sprite = Art(sprite);
        button.AddComponent<Collider2D>().size = BoxSize;
        button.AddComponent<AudioSource>();
        return button;
    }

    static void Signal(string name, string button, GameObject hand, float x)
    {
        BodyTurn signal = Button(name, x, "Signal Up").AddComponent<BodyTurn>();
        signal.ButtonID = button;
        signal.handSelected = hand;
        signal.buttonUp = Art("Signal Up");
        signal.buttonDown = Art("Signal Down");
        signal.turnSound = signal.GetComponent<AudioSource>();
        // The light is its own object with only an Animator and no box, so it gets no overlap
        // messages; Report finds it by the signal's name plus " Light".
        signal.turnSignal = new GameObject(name + " Light");
        signal.turnSignal.AddComponent<Animator>();
    }

    static void Cone(string name, Vector3 position)
    {
        GameObject cone = Make(name, position);
        cone.AddComponent<Cones>().coneHonk = cone.AddComponent<AudioSource>();
        cone.AddComponent<Collider>().size = new Vector3(1, 1, 1);
    }

    // Runs one line of typed input: an optional count of steps, axes such as LeftJoystickVertical=-1
    // and the buttons held for those steps. It stops early once a scene is loaded.
    public static void Run(string line)
    {
        // For "10 LeftJoystickHorizontal=-1 L2" this gives 10 steps, that axis at -1 and L2 held.
        // Clearing releases whatever the line omits, while a button named on two lines in a row
        // stays held and so is down only once.
        int steps = 1;
        Input.axes.Clear();
        Input.held.Clear();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] axis = word.Split('=');
            // The integer test comes first, so a bare number is always a count and the last one
            // wins; zero or a negative count runs no step.
            if (int.TryParse(word, out int count)) steps = count;
            else if (axis.Length == 2) Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            else Input.held.Add(word);
        }
        // The loop ends on the step that loads a scene, dropping the rest of the count.
        for (int i = 0; i < steps && SceneManager.lastLoaded < 0; i++) Engine.Step();
    }

    public static string Report()
    {
        MainControl main = Of<MainControl>("Main Camera");
        ThirdPersonCharacter character = Of<ThirdPersonCharacter>("ThirdPersonController");
        string hands = string.Join(" | ", new[] { "Hand Left", "Hand Right" }.Select(name => name + " " + At(name) + " " + SpriteOf(name)));
        string signals = string.Join(" | ", new[] { "Left Signal", "Right Signal" }.Select(name =>
            name + " " + SpriteOf(name) + " sound " + Sound(name) + " animOn " + Of<Animator>(name + " Light").GetBool("animOn")));
        int honked = new[] { "Cone 1", "Cone 2" }.Count(name => Of<AudioSource>(name).isPlaying);
        // Invariant keeps a point as the decimal mark, and 0.## shows at most two decimals.
        return Invariant($"time {main.timerText.text} | moveAmount {main.moveAmount:0.##} turnAmount {main.turnAmount:0.#} | player {At("ThirdPersonController")} heading {character.heading:0.#} multiplier {character.m_MoveSpeedMultiplier} | camera {At("Main Camera")}\n")
            + Invariant($"{hands} | dials {GameObject.Find("Left Dial").transform.position.y} {GameObject.Find("Right Dial").transform.position.y} | {signals} | Reverse {SpriteOf("Reverse Button")} sound {Sound("Reverse Button")} | cones honked {honked}");
    }

    /// <summary>
    /// Find takes the first object with that name; a missing name gives null, which throws here.
    /// </summary>
    public static T Of<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string Invariant(FormattableString text) => text.ToString(CultureInfo.InvariantCulture);

    static string At(string name)
    {
        Vector3 p = GameObject.Find(name).transform.position;
        return Invariant($"({p.x:0.##}, {p.y:0.##}, {p.z:0.##})");
    }

    public static string SpriteOf(string name) => Of<Image>(name).sprite.name;

    static string Sound(string name) => Of<AudioSource>(name).isPlaying ? "on" : "off";
}

public static class Program
{
    public static void Main()
    {
        Level.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Level.Run(line);
            Console.WriteLine(Level.Report());
            // Stepping stopped at the load, so the report above shows that step's state.
            if (SceneManager.lastLoaded >= 0)
            {
                Console.WriteLine("loaded scene " + SceneManager.lastLoaded);
                return;
            }
        }
    }
}
