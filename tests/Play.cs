using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts afresh, with the example's scenes and nothing saved, and plays them as the
// example does: keys held over frames, clicks through the pointer rule.
public abstract class Play
{
    protected static readonly Color Yellow = new Color(1f, 1f, 0f, 1f), White = new Color(1f, 1f, 1f, 1f);

    protected Play()
    {
        Host.Reset(null);
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    protected static GameObject Find(string name) => Host.Find(name);

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static string Text(string name) => Get<Text>(name).text;

    protected static float X(string name) => Find(name).transform.position.x;

    protected static List<string> Played(string source) => Get<AudioSource>(source).played.Select(c => c.name).ToList();

    protected static bool Reachable(string name) => Host.Reachable(Get<Selectable>(name));

    protected static void Click(string name) => Assert.True(Host.Click(Get<Button>(name)), name + " can't be clicked");

    protected static void Hold(float seconds, params KeyCode[] keys)
    {
        Host.Hold(keys);
        Host.Run(seconds);
        Host.Hold();
    }

    // The main menu, once the intro has let a key through and the first menu has come in.
    protected static void Menu()
    {
        Load("MainMenu");
        Host.Run(1.5f);
        Hold(0.02f, KeyCode.Z);
        Host.Run(2f);
    }

    // A level chosen from the menu, played until the players can move: 4 s of pan, 7 s of
    // countdown.
    protected static GameController Started(string level = "Level1")
    {
        PlayerPrefs.SetString("CurrentLevel", level);
        Load(level);
        Host.Run(11.5f);
        return GameController.instance;
    }
}
