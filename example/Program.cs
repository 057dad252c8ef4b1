// The start: builds a level on the stand-in and plays it from commands typed on standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        // Level-1 is the default when no argument is given. Sounds are printed with a "sound "
        // prefix, and printed lines go straight to the console.
        Begin(args.Length > 0 ? args[0] : "Level-1", s => Console.WriteLine("sound " + s), Console.WriteLine);
        string line;
        // QuitCalled is checked before each read, so a quit stops the loop without reading another
        // line.
        while (!Host.QuitCalled && (line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Play.Command(line)) Console.WriteLine("unknown command: " + line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // Reached for a malformed number, a missing word (w[1] out of range), an unknown
                // key name, or a missing object or method. The line is reported and reading goes
                // on, while any other exception ends the program.
                Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
            }
        }
        // Printed only when the loop ended through a quit, not at the end of input.
        if (Host.QuitCalled) Console.WriteLine("quit");
        return 0;
    }

    // A fresh world with the levels registered, the sounds and printed lines handed on, and the level loaded.
    public static void Begin(string level, Action<string> onSound, Action<string> onPrint)
    {
        // Order matters: the host is reset before the hooks are set and the scenes registered, and
        // the level is loaded last, once its name has been registered.
        Host.Reset();
        Host.OnSound = onSound;
        Host.OnPrint = onPrint;
        Levels.Register();
        Host.Load(level);
    }
}

// One typed command: input for a frame, a UI button, or time passing.
public static class Play
{
    /// <summary>
    /// A blank line counts as handled, and false is returned only for an unknown first word. For
    /// example, "wait 1.5" passes 1.5 to Host.Run and then prints the status line.
    /// </summary>
    public static bool Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "wait":
                Host.Run(Number(w[1]));
                Console.WriteLine(Status());
                return true;
            // press and rpress move the mouse first when coordinates are given; release and
            // rrelease let go wherever the mouse is. move runs one plain frame, so a held button
            // drags to the new point. click presses and releases in two separate input frames.
            case "press": Mouse(w); Input(() => Host.Button(0, true)); return true;
            case "move": Mouse(w); Host.Frames(1); return true;
            case "release": Input(() => Host.Button(0, false)); return true;
            case "click":
                Mouse(w);
                Input(() => Host.Button(0, true));
                Input(() => Host.Button(0, false));
                return true;
            case "rpress": Mouse(w); Input(() => Host.Button(1, true)); return true;
            case "rrelease": Input(() => Host.Button(1, false)); return true;
            case "scroll": Input(() => Host.Scroll(Number(w[1]))); return true;
            case "key": Input(() => Host.Key(Key(w[1]), true)); return true;
            case "keyup": Input(() => Host.Key(Key(w[1]), false)); return true;
            case "button": Button(w[1], w[2], w.Length > 3 ? w[3] : null); return true;
        }
        return false;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Left and Right are short for the arrow keys. Any other name must match a KeyCode member
    /// exactly, or Enum.Parse throws.
    /// </summary>
    static KeyCode Key(string k) => k == "Left" ? KeyCode.LeftArrow : k == "Right" ? KeyCode.RightArrow : Enum.Parse<KeyCode>(k);

    // The mouse at a world point, through the main camera of this moment.
    static void Mouse(string[] w)
    {
        // With fewer than three words the mouse stays put, so "press" alone presses at the current
        // point. Because the camera can move between commands, one world point can map to
        // different screen points.
        if (w.Length < 3) return;
        Host.Mouse(Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), Number(w[2]), 0)));
    }

    // One-frame input is given in a frame that runs a fixed step, so FixedUpdate sees it too.
    static void Input(Action set)
    {
        while (Time.timeScale > 0 && !Host.FixedStepNext) Host.Frames(1);
        set();
        // This is the frame that carries the input. When timeScale is 0 the wait before it is
        // skipped, so a paused game still takes the input in the very next frame.
        Host.Frames(1);
    }

    // What a UI button does: the public method on the object's scripts, with its argument.
    static void Button(string name, string method, string arg)
    {
        // Calls every script on the object that has a public instance method of that name, not
        // just the first. An exception thrown inside one is printed and the rest still run. Only
        // the first parameter gets the typed argument, and a parameterless method gets none. One
        // frame runs afterwards.
        GameObject go = Host.Object(name) ?? throw new ArgumentException("no object " + name);
        bool found = false;
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            found = true;
            ParameterInfo[] ps = m.GetParameters();
            try { m.Invoke(c, ps.Length == 0 ? null : new[] { Argument(ps[0].ParameterType, arg) }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }
        if (!found) throw new ArgumentException("no method " + method + " on " + name);
        Host.Frames(1);
    }

    /// <summary>
    /// Reads int, float, and GameObject by name. Any other type is read as "x,y" with z 0, so
    /// "1.5,-2" gives (1.5, -2, 0), cast to Vector2 when that is the parameter type.
    /// </summary>
    static object Argument(Type type, string arg)
    {
        if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return Number(arg);
        if (type == typeof(GameObject)) return Host.Object(arg) ?? throw new ArgumentException("no object " + arg);
        string[] xy = arg.Split(',');
        var v = new Vector3(Number(xy[0]), Number(xy[1]), 0);
        return type == typeof(Vector2) ? (object)(Vector2)v : v;
    }

    /// <summary>
    /// Builds one line: time, scene and, while a GameCenter exists, its score and counts, the
    /// loaded bird and the flying bird's position, then the camera's x and size, the menu and the
    /// pause.
    /// </summary>
    public static string Status()
    {
        Camera cam = Camera.main;
        string s = $"t={Time.time:F2} scene={SceneManager.GetActiveScene().name}";
        GameObject center = GameObject.Find("GameCenter");
        string menu = "none";
        if (center != null)
        {
            GameCenter gc = center.GetComponent<GameCenter>();
            string loaded = gc.弹弓 != null && gc.弹弓.Bird != null ? gc.弹弓.Bird.name : "none";
            // flying shows the first Drag with isshoot set, and eggs counts only entries of 张全蛋
            // that are not null.
            Transform f = Host.All<Drag>().FirstOrDefault(d => d.isshoot)?.transform;
            string flying = f != null ? $"{f.position.x:F2},{f.position.y:F2}" : "none";
            s += $" score={gc.score} birds={gc.飞鸟集.Count} pigs={gc.全猪集.Count} blocks={gc.建筑集.Count}"
                + $" eggs={gc.张全蛋.Count(x => x != null)} loaded={loaded} flying={flying}";
            // won when the level-end menu and its next-level button are both active, lost when
            // only the menu is, and none otherwise.
            if (gc.界面 != null && gc.界面.过关菜单.activeSelf) menu = gc.界面.过关的下一关按钮.activeSelf ? "won" : "lost";
        }
        if (cam != null) s += $" cam={cam.transform.position.x:F2}/{cam.orthographicSize:F2}";
        return s + $" menu={menu} paused={(Time.timeScale == 0 ? "yes" : "no")}";
    }
}
