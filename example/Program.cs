// The host's part, which Unity plays on the device: it registers the game's scenes, starts "Intro" and reads
// one command a line from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Piece of the current drag gesture, kept across input lines so that drop can end it.
    /// </summary>
    static DragDrop dragged;

    public static void Main()
    {
        Scenes.Register();
        PlayerLoop.Launch("Intro");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A quoted run stays one word without its quotes: send A B "x y" gives send, A, B and
            // x y.
            string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
            try
            {
                if (words.Length > 0) Run(words);
            }
            catch (Exception e)
            {
                // A failing command, one with too few words too, prints its exception type and
                // message, and reading goes on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            // Seconds become frames of PlayerLoop.FrameTime: wait 0.5 runs 25 frames.
            case "wait": PlayerLoop.Run(Number(words[1])); break;
            case "send": Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null); break;
            // The key counts as held for just the frame run here, since every frame clears the
            // held keys.
            case "key": PlayerLoop.Hold(Enum.Parse<KeyCode>(words[1])); PlayerLoop.Frame(); break;
            case "drag": Drag(words[1], new Vector2(Number(words[2]), Number(words[3]))); break;
            // OnEndDrag snaps the piece onto its outline or returns it; clearing dragged makes the
            // next drag a new gesture.
            case "drop": dragged.OnEndDrag(new PointerEventData()); dragged = null; break;
            case "pick":
                // A category is matched by its name, the text of a PuzzleCategory, so pick Animals
                // 1 takes the second Animals puzzle.
                Category category = GameManager.instance.Mydata.categories.First(c => c.name == words[1]);
                Camera.main.GetComponent<LevelSelect>().LockedPuzzleClicked(category, int.Parse(words[2]));
                break;
            // A load takes effect at the next frame, so one is run at once.
            case "load": SceneManager.LoadScene(words[1]); PlayerLoop.Frame(); break;
            case "pause": PlayerLoop.Pause(true); break;
            case "resume": PlayerLoop.Pause(false); break;
            case "show": Show(words[1]); break;
            case "prefs":
                string text = PlayerPrefs.GetString(words[1]);
                // A stored int reads as an empty string yet has its key, so it prints as a number,
                // as does a stored empty string (0); other strings and missing keys print quoted.
                Console.WriteLine(words[1] + " = " + (text != "" || !PlayerPrefs.HasKey(words[1]) ? "\"" + text + "\"" : PlayerPrefs.GetInt(words[1]).ToString()));
                break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static GameObject Find(string path)
    {
        // Find gives null for a missing or inactive object; the exception lets the command loop
        // report it.
        return GameObject.Find(path) ?? throw new ArgumentException("no active GameObject " + path);
    }

    // The pointer is at (x, y) from the table's centre.
    static void Drag(string piece, Vector2 onTable)
    {
        playSceneController controller = Camera.main.GetComponent<playSceneController>();
        // With the table at (0, 0), drag Part 100 -50 puts the pointer at (100, -50).
        PointerEventData pointer = new PointerEventData { position = controller.table.position + (Vector3)onTable };
        // A new name begins a gesture on that piece; the same name only moves it on.
        if (dragged == null || dragged.name != piece)
        {
            dragged = controller.scrollContent.Cast<Transform>().First(t => t.name == piece).GetComponent<DragDrop>();
            dragged.OnBeginDrag(pointer);
        }
        dragged.OnDrag(pointer);
    }

    // The last part of the path may be a hidden child.
    static void Show(string path)
    {
        int slash = path.LastIndexOf('/');
        // With a slash, the parent must be active but the last part is any direct child of that
        // name, hidden or not.
        GameObject go = slash < 0 ? Find(path) : Find(path.Substring(0, slash)).transform.Cast<Transform>().First(t => t.name == path.Substring(slash + 1)).gameObject;
        RectTransform rect = go.GetComponent<RectTransform>();
        Image image = go.GetComponent<Image>();
        Text text = go.GetComponent<Text>();
        Console.WriteLine(path + ": active " + go.activeSelf + ", position " + rect.localPosition + ", size " + rect.sizeDelta
            + ", anchored " + rect.anchoredPosition + ", offsetMax " + rect.offsetMax
            + (image != null ? ", fill " + image.fillAmount + ", image enabled " + image.enabled : "")
            + (text != null ? ", text \"" + text.text + "\"" : "") + ", children " + go.transform.Cast<Transform>().Count());
    }
}
