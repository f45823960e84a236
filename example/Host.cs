// The host's part, which the Unity player would play: it starts the Loading scene, runs the frames
// and turns typed commands into touches and button taps. The scenes are built in Scenes.cs.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Reads commands until input ends, a line reads quit, or Application.Quit has set
    /// Engine.quitting. A bad number or a missing argument throws FormatException or
    /// IndexOutOfRangeException, which prints the usage and the loop goes on; any other exception
    /// ends Main.
    /// </summary>
    public static void Main()
    {
        Start();
        const string usage = "commands: wait S, touch X Y, drag X Y, release, tap NAME, show, quit";
        Console.WriteLine(usage);
        string line;
        // Engine.quitting is tested before ReadLine, so a quit during the last command stops at
        // once instead of waiting for another line.
        while (!Engine.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { Run(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine(usage); }
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        Engine.Load("Loading");
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so doubled or leading spaces still give "touch 3 4" three
        // tokens, and a blank line does nothing.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // Invariant culture reads "2.5" the same on any locale.
        float Number(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a[0])
        {
            case "wait": Wait(Number(1)); break;
            // Each finger command queues its change on Input and then steps one frame, so the game
            // can see it before the next command.
            case "touch": Input.Press(new Vector2(Number(1), Number(2))); Engine.Step(); break;
            case "drag": Input.Move(new Vector2(Number(1), Number(2))); Engine.Step(); break;
            case "release": Input.Release(); Engine.Step(); break;
            case "tap": Tap(a[1]); break;
            case "show": Show(); break;
            default: throw new FormatException();
        }
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / Engine.FrameTime, rounded; with a frame time of 0.02, "wait
        // 1.5" steps 75 frames, and a zero or negative wait steps none.
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Step();
    }

    // A press and a release on the button of the object with that name.
    public static bool Tap(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no button " + name + " is shown");
            return false;
        }
        // The press is flagged as on a button, so Input reports the pointer as over UI. One frame
        // passes with the finger down, then the release is queued and the click handler runs, and
        // the last step lets the release reach the game.
        Input.Press(Vector2.zero, true);
        Engine.Step();
        Input.Release();
        bool answered = button.Click();
        if (!answered) Console.WriteLine(name + " ignores the tap");
        Engine.Step();
        return answered;
    }

    // The scene as a player sees it.
    public static void Show()
    {
        // Objects with MultipleTimer and the Sound object are left out: both are made on first use
        // and kept across scene loads.
        foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && g.GetComponent<MultipleTimer>() == null && g.name != "Sound"))
        {
            Show(g, "");
        }
    }

    static void Show(GameObject g, string indent)
    {
        // An inactive object is printed as hidden, and its children are not shown.
        if (!g.activeSelf)
        {
            Console.WriteLine(indent + g.name + ": hidden");
            return;
        }
        Transform t = g.transform;
        string s = indent + g.name + " " + t.position;
        // Scale and angle appear only when they differ from 1 and 0, and only the x of the scale
        // is printed.
        if (t.localScale.x != 1) s += " scale " + t.localScale.x.ToString("0.##");
        if (t.eulerAngles.z != 0) s += " angle " + t.eulerAngles.z.ToString("0");
        if (g.GetComponent<Camera>() is Camera c) s += " size " + c.orthographicSize.ToString("0.##");
        if (g.GetComponent<Text>() is Text text) s += " \"" + text.text + "\"" + (text.enabled ? "" : " (blinked off)");
        if (g.GetComponent<TextMesh>() is TextMesh mesh) s += " \"" + mesh.text + "\" colour " + mesh.color;
        if (g.GetComponent<Renderer>() is Renderer r && !r.enabled) s += " (blinked off)";
        if (g.GetComponent<Button>() is Button b && !b.enabled) s += " (button off)";
        if (g.GetComponent<ParticleSystem>() is ParticleSystem p && p.isPlaying) s += " (playing)";
        Console.WriteLine(s);
        foreach (Transform child in t) Show(child.gameObject, indent + "  ");
    }
}
