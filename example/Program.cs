// The console example plays the engine's part: it registers the scenes, loads GameMenu, runs the frame loop and takes
// a player's typed commands, one a line. After each command it runs a frame and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument must be a ProgramRunMode name: anything else makes Enum.Parse throw
        // before a scene exists. With no argument the mode is Game_SDKFunc.
        Scenes.Register(args.Length > 0 ? Enum.Parse<GameManager.ProgramRunMode>(args[0]) : GameManager.ProgramRunMode.Game_SDKFunc);
        // LoadScene only queues the scene. The Frame call below builds it and then runs Start and
        // Update, so the first screen printed already shows GameMenu after its Start methods.
        SceneManager.LoadScene("GameMenu");
        Engine.Frame();
        PrintScreen();
        string line;
        // The loop ends at end of input, when ReadLine gives null, or once Application.Quit has
        // set HasQuit during a command's frames.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Player.Do(line);
            PrintScreen();
        }
        if (Engine.HasQuit)
        {
            Console.WriteLine("The game quit.");
        }
    }

    /// <summary>Each active object indented under its parent, with what it shows.</summary>
    static void PrintScreen()
    {
        Console.WriteLine("--- screen");
        // ToArray takes a snapshot, so the root list can change while printing without breaking
        // the loop.
        foreach (var root in Engine.Roots.ToArray())
        {
            Print(root, 1);
        }
    }

    static void Print(GameObject go, int depth)
    {
        // An inactive object is skipped together with its whole subtree, even children whose own
        // activeSelf is true.
        if (!go.activeSelf)
        {
            return;
        }
        // Each line is the object's name followed by every component Describe has text for. For
        // example, a button label prints as `Coins | "500"`.
        var shown = go.GetComponents<Component>().Select(Describe).Where(s => s != null).Prepend(go.name);
        Console.WriteLine(new string(' ', depth * 2) + string.Join(" | ", shown));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Print(go.transform.GetChild(i).gameObject, depth + 1);
        }
    }

    /// <summary>
    /// A disabled Text or Image prints nothing. Animation and Animator always list their recorded
    /// calls. For audio, a disabled source reads off before mute is checked.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text { enabled: true } text => $"\"{text.text}\"",
        Image { enabled: true } image => $"image {image.sprite?.name}",
        Animation animation => $"animation [{string.Join(", ", animation.calls)}]",
        Animator animator => $"animator [{string.Join(", ", animator.calls)}]",
        AudioSource audio => $"audio {(!audio.enabled ? "off" : audio.mute ? "muted" : "on")}",
        LineRenderer line => $"line {string.Join(" ", Enumerable.Range(0, line.positionCount).Select(line.GetPosition))} texture {line.material.mainTexture?.name}",
        _ => null,
    };
}

/// <summary>A player's typed commands.</summary>
public static class Player
{
    /// <summary>Runs one command, then one frame.</summary>
    public static void Do(string line)
    {
        // The line splits into at most two parts, the command and the rest. For example, "wait
        // 1.5" gives ["wait", "1.5"]. A bare command gets an empty argument.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "click":
                    Click(arg);
                    break;
                case "touch":
                    Touch(arg);
                    break;
                // A key name that does not parse fails this guard and falls through to Unknown
                // command; a bad number for wait does the same.
                case "key" when Enum.TryParse(arg, out KeyCode key):
                    Engine.ReleaseKey(key);
                    break;
                case "wait" when double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                    // This advances by Engine.Step, 0.02 real seconds. The epsilon absorbs
                    // rounding: "wait 1" runs 50 frames here and one more below, while "wait 0.01"
                    // runs none here.
                    for (var t = Engine.Step; t <= seconds + 1e-9; t += Engine.Step)
                    {
                        Engine.Frame();
                    }
                    break;
                case "menu":
                    Menu(arg);
                    break;
                default:
                    Console.WriteLine($"Unknown command: {line}");
                    break;
            }
            // Every command that did not throw ends with one frame, unknown ones included. A
            // command that throws skips it, and the loop in Main goes on.
            Engine.Frame();
        }
        catch (Exception e)
        {
            Console.WriteLine($"Error: {e.Message}");
        }
    }

    /// <summary>The first active object of that name.</summary>
    public static GameObject Find(string name) => All().FirstOrDefault(go => go.name == name && go.activeInHierarchy);

    /// <summary>
    /// Objects are visited depth first, parents before children, including inactive ones; callers
    /// filter on activeInHierarchy.
    /// </summary>
    static IEnumerable<GameObject> All() => Engine.Roots.ToArray().SelectMany(Tree);
    static IEnumerable<GameObject> Tree(GameObject go) =>
        Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)).Prepend(go);

    static void Click(string name)
    {
        // This takes the first active object of that name that has a Button. Same-named objects
        // without a Button are passed over. Only enabled is checked, so a disabled button is
        // reported rather than clicked.
        var button = All().Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null)
        {
            Console.WriteLine($"No button named {name} on the screen");
        }
        else if (!button.enabled)
        {
            Console.WriteLine($"The button {name} is disabled");
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    /// <summary>The noodle meets the named object: a trigger gets OnTriggerEnter2D, a solid collider OnCollisionEnter2D.</summary>
    static void Touch(string name)
    {
        // The noodle is found by its "Noodle" tag. The target is the first active object of that
        // name and must carry a Collider2D.
        var noodle = All().FirstOrDefault(go => go.tag == "Noodle" && go.activeInHierarchy);
        var target = Find(name)?.GetComponent<Collider2D>();
        if (noodle == null || target == null)
        {
            Console.WriteLine($"The noodle has nothing named {name} to touch");
        }
        else if (target.isTrigger)
        {
            // A trigger receives the noodle's Collider2D. A solid collider instead gets a
            // Collision2D with only gameObject set.
            target.gameObject.SendMessage("OnTriggerEnter2D", noodle.GetComponent<Collider2D>());
        }
        else
        {
            target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = noodle });
        }
    }

    /// <summary>Runs GameManager's [ContextMenu] method of that name, as the editor's menu would.</summary>
    static void Menu(string name)
    {
        // This matches the attribute's menuItem text exactly and sees only public methods, since
        // GetMethods has no binding flags.
        var command = typeof(GameManager).GetMethods().FirstOrDefault(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == name);
        if (command == null)
        {
            Console.WriteLine($"No menu command named {name}");
        }
        else
        {
            // DoNotWrapExceptions lets the command's own exception reach the catch in Do, so its
            // message is printed rather than a TargetInvocationException.
            command.Invoke(GameManager.Instance, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
