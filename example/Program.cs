// The start: does the host's part. It builds the scenes, loads "Splash" and runs the frame loop
// through the engine stand-in with the player's input read from standard input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame is a sixtieth of a second, and both "wait" and "key" advance the game by this
    /// step.
    /// </summary>
    const float Frame = 1f / 60;

    public static void Main(string[] args)
    {
        // An optional first argument seeds UnityEngine.Random, so the same seed with the same
        // commands gives the same random draws. A non-integer argument makes int.Parse throw.
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Host.UsePrefsFile("game.prefs");
        Scenes.Register();
        // Build index 0 is the scene registered first, Splash.
        Host.Load(0);
        string line;
        // Host.quit is checked before each line is read, so reading stops at the end of input or
        // as soon as the game quits.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // The line is split at most once, so the argument keeps any inner spaces. "wait 0.5"
            // gives command "wait" and argument "0.5"; a blank line gives command "" and no
            // argument.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "": break;
                case "wait":
                    // InvariantCulture makes "0.5" parse with a dot whatever the machine's locale;
                    // a malformed number throws.
                    Host.Run(float.Parse(arg, CultureInfo.InvariantCulture), Frame);
                    Console.WriteLine("waited " + arg + " s");
                    break;
                case "click":
                    // Takes the first object in Host.Objects that has a Button with that name
                    // which is active and enabled. The printed result then depends on what Press
                    // returns.
                    Button button = Host.Objects.Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == arg && b.isActiveAndEnabled);
                    Console.WriteLine(button != null && button.Press() ? "clicked " + arg : "no active button " + arg);
                    break;
                case "touch":
                    // A touch holds the pointer down at the given x, halfway up the screen, until
                    // a "release" command.
                    Host.SetPointer(float.Parse(arg, CultureInfo.InvariantCulture), Screen.height / 2, true);
                    Console.WriteLine("touching at x " + arg);
                    break;
                case "release":
                    // The pointer is lifted where it already is, so the game sees the release at
                    // the last touch position.
                    Host.SetPointer(Input.mousePosition.x, Input.mousePosition.y, false);
                    Console.WriteLine("released");
                    break;
                case "key":
                    if (!Enum.TryParse(arg, out KeyCode key)) { Console.WriteLine("unknown key " + arg); break; }
                    Host.PressKey(key);
                    // One frame step after the press lets scripts read the key during that frame.
                    Host.Step(Frame);
                    Console.WriteLine("pressed " + key);
                    break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
        }
        if (Host.quit) Console.WriteLine("The game quit.");
    }

    /// <summary>What the screen shows: texts, UI images, buttons and the sprites in the camera's view.</summary>
    static void Show()
    {
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        // Only objects active in the hierarchy count as shown, so children of a hidden panel drop
        // out of every list below.
        GameObject[] shown = Host.Objects.Where(go => go.activeInHierarchy).ToArray();
        foreach (Text text in shown.Select(go => go.GetComponent<Text>()).Where(t => t != null && t.text != ""))
            Console.WriteLine("  text " + text.name + ": " + text.text);
        foreach (Image image in shown.Select(go => go.GetComponent<Image>()).Where(i => i != null && i.enabled && i.sprite != null))
            Console.WriteLine("  image " + image.name + " [" + image.sprite.name + "]" + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
        Console.WriteLine("  buttons: " + string.Join(", ", shown.Where(go => go.GetComponent<Button>() != null).Select(go => go.name)));
        Camera cam = Camera.main;
        // Mapping the viewport corners (0,0) and (1,1) to world space gives the rectangle the main
        // camera sees.
        Vector3 low = cam.ViewportToWorldPoint(new Vector3(0, 0, 0)), high = cam.ViewportToWorldPoint(new Vector3(1, 1, 0));
        foreach (GameObject go in shown)
        {
            Vector3 p = go.transform.position;
            // Objects up to one unit past an edge still print. With low.x at -3, an object at x
            // -3.5 is shown and one at x -4.5 is skipped.
            if (p.x < low.x - 1 || p.x > high.x + 1 || p.y < low.y - 1 || p.y > high.y + 1) continue;
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            TextMesh label = go.GetComponent<TextMesh>();
            if (sprite != null && sprite.enabled && sprite.sprite != null)
                Console.WriteLine("  " + go.name + " [" + sprite.sprite.name + "] at " + p);
            if (label != null && label.text != "")
                Console.WriteLine("  label " + go.name + " \"" + label.text + "\" at " + p);
        }
    }
}
