// The host program: does Unity's part for the game's scripts on the stand-in. It registers the
// scenes, loads the first one, MainMenu, as a build does, and plays frames at 60 a second as
// typed commands arrive on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Reset empties the scene and axis tables, so it has to run before Register; it also reads
        // saved values from playerprefs.txt, resolved against the working folder.
        Host.Reset("playerprefs.txt");
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        // One frame is played before any input is read, so the first command meets the menu after
        // its first frame has run.
        Host.Frame();
        string line;
        // The loop ends at the end of input, or as soon as something sets Host.quit, which Run
        // also checks between frames.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces don't make extra words; blank lines and
            // lines starting with # are skipped without an echo.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            // Only read errors are caught: a bad number gives a FormatException, an unknown key
            // name or a bare "hold" gives an ArgumentException, and a missing word gives an
            // IndexOutOfRangeException. Any other exception ends the program.
            try
            {
                Play(words);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("cannot read that: " + e.Message);
            }
        }
        if (Host.quit)
        {
            Console.WriteLine("Application.Quit: the game has ended.");
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Key names match KeyCode members ignoring case, so "space" reads as KeyCode.Space.
    /// </summary>
    static KeyCode[] Keys(string[] words) => words.Select(w => Enum.Parse<KeyCode>(w, true)).ToArray();

    static void Play(string[] words)
    {
        // The target is looked up for every command, among live objects only; when names repeat,
        // the first one in Host's list wins.
        GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;
        switch (words[0])
        {
            case "hold":
                // Every word but the first and the last is a key, and the last is the time. "hold
                // Q D 0.5" holds Q and D for Frames(0.5) = 30 frames, then releases them from the
                // next frame on.
                Host.Hold(Keys(words[1..^1]));
                Host.Run(Number(words[^1]));
                Host.Hold();
                break;
            case "press":
                Host.Hold(Keys(words[1..]));
                Host.Frame();
                Host.Hold();
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "click":
                Say(target?.GetComponent<Button>(), Host.Click, words[1]);
                break;
            case "slide":
                // The value is parsed inside the action, only once the slider is found, so "slide
                // Missing" reports the missing control rather than a read error.
                Say(target?.GetComponent<Slider>(), s => Host.Slide(s, Number(words[2])), words[1]);
                break;
            case "pick":
                Say(target?.GetComponent<Dropdown>(), d => Host.Pick(d, int.Parse(words[2])), words[1]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: hold KEY... SECONDS, press KEY..., wait SECONDS, click NAME, slide NAME VALUE, pick NAME INDEX, show");
                break;
        }
    }

    /// <summary>
    /// Turns a missing control, or a false from Host's Click, Slide or Pick (which return false
    /// when Reachable fails), into a message.
    /// </summary>
    static void Say<T>(T control, Func<T, bool> act, string name) where T : Selectable
    {
        if (control == null)
        {
            Console.WriteLine("no " + typeof(T).Name + " named " + name + " here");
        }
        else if (!act(control))
        {
            Console.WriteLine(name + " can't be reached now");
        }
    }

    // Seen: active, and every CanvasGroup on it and above it lets it show.
    static bool Seen(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            // A group at alpha zero or below on any ancestor hides the object, whatever the groups
            // below it say.
            if (group != null && group.alpha <= 0f)
            {
                return false;
            }
        }
        return g.activeInHierarchy;
    }

    static void Show()
    {
        Console.WriteLine("scene " + Host.scene + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        foreach (GameObject g in Host.Live())
        {
            // Texts and images print only when Seen, and empty texts never do. Buttons print
            // whenever they are active, even when faded out, together with whether a click would
            // land.
            if (Seen(g) && g.GetComponent<Text>() != null && g.GetComponent<Text>().text != "")
            {
                Console.WriteLine("  " + g.name + ": " + g.GetComponent<Text>().text);
            }
            if (Seen(g) && g.GetComponent<Image>() != null)
            {
                Console.WriteLine("  " + g.name + ": " + g.GetComponent<Image>().color);
            }
            if (g.activeInHierarchy && g.GetComponent<Button>() != null)
            {
                Console.WriteLine("  [" + g.name + "] " + (Host.Reachable(g.GetComponent<Button>()) ? "can be clicked" : "can't be clicked"));
            }
            // Objects with a collider, renderer or camera print even when inactive, then marked
            // hidden; the z rotation is shown only when it isn't zero.
            if (g.GetComponent<Collider>() != null || g.GetComponent<Renderer>() != null || g.GetComponent<Camera>() != null)
            {
                Material material = g.GetComponent<Renderer>()?.material;
                Console.WriteLine("  " + g.name + " at " + g.transform.position + (g.transform.eulerAngles.z != 0f ? " z " + g.transform.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture) : "")
                    + (material != null ? " " + material.name : "") + (g.activeInHierarchy ? "" : " hidden"));
            }
        }
        foreach (AudioSource source in Host.Live().Select(g => g.GetComponent<AudioSource>()).Where(s => s != null))
        {
            Console.WriteLine("  sound " + source.name + " volume " + source.volume.ToString(CultureInfo.InvariantCulture)
                + (source.played.Count > 0 ? " played " + string.Join(", ", source.played.Select(c => c.name)) : ""));
            // Clearing the log makes each show list only the clips played since the previous show.
            source.played.Clear();
        }
        // Only the first enabled PostProcessingBehaviour counts. With none, or with none of its
        // seven effects enabled, the line says "off".
        PostProcessingProfile profile = UnityEngine.Object.FindObjectsOfType<PostProcessingBehaviour>().FirstOrDefault(p => p.enabled)?.profile;
        string[] effects = profile == null ? new string[0] : new[] { ("fog", profile.fog), ("antialiasing", profile.antialiasing), ("ambient occlusion", profile.ambientOcclusion),
            ("motion blur", profile.motionBlur), ("color grading", profile.colorGrading), ("grain", profile.grain), ("vignette", profile.vignette) }
            .Where(e => e.Item2.enabled).Select(e => e.Item1).ToArray();
        Console.WriteLine("  listener volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture) + ", quality level " + QualitySettings.GetQualityLevel()
            + ", post-processing: " + (effects.Length > 0 ? string.Join(", ", effects) : "off"));
        Console.WriteLine("  saved: " + string.Join(", ", Host.Prefs.Select(p => p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
    }
}
