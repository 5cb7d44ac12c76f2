// The start: builds the assets, loads Home and reads the user's commands, one a line, from standard
// input until its end or quit, with frames running between.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using uCPf;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // Host.quit is tested before ReadLine, so after a quit command the loop ends without
        // waiting for another line of input.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                // A missing word (IndexOutOfRangeException) or an argument that int.Parse or
                // Enum.Parse rejects is reported as a bad command; any other exception leaves
                // Main.
                Run(line);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Host.Print("bad command: " + line);
            }
        }
    }

    public static void Start()
    {
        // Assets are built before the scenes, since the scene builders hand out the music object,
        // row template and colour button that BuildAssets makes.
        Host.Reset();
        World.BuildAssets();
        World.RegisterScenes();
        Host.LoadScene("Home");
        Frames(2);
    }

    static void Frames(int count)
    {
        // Stops early once a frame sets Host.quit.
        for (int i = 0; i < count && !Host.quit; i++) Host.Frame();
    }

    /// <summary>
    /// Runs one command. An input takes its frames and one more, and one more after each scene it
    /// loads, so that what it starts (a scene's Start) has run when the next command is read.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Counts how many words after the command are object paths: all of them for drag, one for
        // click, tap, hold, color and show, and none otherwise. For "hold Canvas/Play 5" only
        // Canvas/Play is a path, and "show" alone takes none, because Take stops at the end of the
        // words.
        int paths = words[0] == "drag" ? words.Length : new[] { "click", "tap", "hold", "color", "show" }.Contains(words[0]) ? 1 : 0;
        GameObject[] targets = words.Skip(1).Take(paths).Select(Find).ToArray();
        // IndexOf gives -1 when every path resolved; otherwise missing + 1 is the word the failed
        // path came from, because words[0] is the command.
        if (Array.IndexOf(targets, null) is int missing && missing >= 0)
        {
            Host.Print("nothing at " + words[missing + 1]);
            return;
        }
        switch (words[0])
        {
            case "frames":
                Frames(int.Parse(words[1]));
                return;
            case "click":
                Host.Frame(() =>
                {
                    if (!Host.Click(targets[0])) Host.Print("not clickable: " + words[1]);
                });
                break;
            case "key":
                Host.Key(Enum.Parse<KeyCode>(words[1], true));
                Host.Frame();
                break;
            case "tap":
            case "hold":
            case "drag":
                // Counts the frames held after the press frame: "hold X 3" runs a press frame,
                // three held frames and a release frame, while tap runs only the press and release
                // frames.
                int held = words[0] == "hold" ? int.Parse(words[2]) : 0;
                Host.pointerOver = targets[0];
                Host.pointerDown = true;
                Host.Frame();
                Frames(held);
                // A drag keeps the pointer down and moves it over each later target for one frame
                // each: "drag A B C" presses on A, then passes over B and C.
                foreach (GameObject target in words[0] == "drag" ? targets.Skip(1) : new GameObject[0])
                {
                    Host.pointerOver = target;
                    Host.Frame();
                }
                Host.pointerOver = null;
                Host.pointerDown = false;
                Host.Frame();
                break;
            case "color":
                ColorUtility.TryParseHtmlString(words[2], out Color color);
                // ColorPicker.color raises onValueChanged only when the colour differs, so setting
                // the colour it already holds notifies nothing.
                Host.Frame(() => targets[0].GetComponent<ColorPicker>().color = color);
                break;
            case "show":
                // With no path every root is listed, except inactive roots, which Show skips.
                foreach (GameObject root in targets.Length > 0 ? targets : Roots()) Show(root, 0);
                return;
            case "prefs":
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                // Prints the stored lines as they are, one "type key=value" each, and prints
                // nothing when no file exists yet.
                if (File.Exists(file)) foreach (string pref in File.ReadAllLines(file)) Host.Print(pref);
                return;
            case "quit":
                Host.quit = true;
                return;
            default:
                Host.Print("unknown command: " + words[0]);
                return;
        }
        // After the command's frames, one more frame runs, and another for as long as the last
        // frame loaded a scene. A click that loads List gets a frame for the load and one more
        // that loads nothing. The frames, show, prefs and quit commands and unknown commands
        // returned earlier and run none of these.
        int loaded;
        do
        {
            loaded = Host.scenesLoaded;
            Frames(1);
        }
        while (loaded != Host.scenesLoaded && !Host.quit);
    }

    /// <summary>A '/'-joined path of names from a root of the scene; "#n" picks the n-th child.</summary>
    public static GameObject Find(string path)
    {
        GameObject found = null;
        foreach (string name in path.Split('/'))
        {
            // The first name is looked up among the roots, and each later one among the children
            // of the previous match.
            var children = found == null ? Roots() : found.transform.Cast<Transform>().Select(t => t.gameObject);
            // "#n" picks the n-th child by position, active or not, and gives null past the end. A
            // name prefers an active match and falls back to an inactive one; "#x", where x is not
            // a number, is matched as a name.
            found = name.StartsWith("#") && int.TryParse(name.Substring(1), out int index)
                ? children.ElementAtOrDefault(index)
                : children.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? children.FirstOrDefault(g => g.name == name);
            if (found == null) return null;
        }
        return found;
    }

    static IEnumerable<GameObject> Roots() => Host.All().Where(g => g.transform.parent == null);

    static void Show(GameObject go, int depth)
    {
        // An inactive object hides its whole subtree from the listing.
        if (!go.activeInHierarchy) return;
        string line = new string(' ', depth * 2) + go.name + (go.tag == "Untagged" ? "" : " [" + go.tag + "]");
        if (go.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
        if (go.GetComponent<Image>() is Image image)
            line += " " + Hex(image.color) + (image.sprite == null ? "" : " sprite=" + image.sprite.name) + (image.enabled ? "" : " hidden");
        if (go.GetComponent<Toggle>() is Toggle toggle) line += toggle.isOn ? " on" : " off";
        if (go.GetComponent<Button>() is Button button && !button.interactable) line += " disabled";
        if (go.GetComponent<CanvasGroup>() is CanvasGroup group) line += " alpha=" + group.alpha.ToString(CultureInfo.InvariantCulture);
        if (go.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) line += " hidden";
        if (go.GetComponent<Renderer>() is Renderer renderer && renderer.sharedMaterial != null)
            line += " material " + Hex(renderer.sharedMaterial.color) + (renderer.sharedMaterial.mainTexture == null ? "" : " " + renderer.sharedMaterial.mainTexture.name);
        Host.Print(line);
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }

    /// <summary>
    /// Alpha is dropped, and each channel is clamped to 0..1, scaled by 255 and rounded: (1, 0.5,
    /// 0) gives 127.5 for green, which Math.Round makes 128, so the result is #FF8000.
    /// </summary>
    static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(Mathf.Clamp01(v) * 255)).ToString("X2")));
}
