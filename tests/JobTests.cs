/*
 * Plays each job of the example end to end: a test loads a scene through the Play helpers,
 * advances the shared Host clock with Run, Frame and held keys, clicks through Host's pointer
 * rule, then checks components, texts, played clip names and saved PlayerPrefs. Time within a test
 * is cumulative, so each check rests on the sum of the durations before it, and changing one step
 * shifts what later checks see. Host is static and reset by Play's constructor, so tests must run
 * one at a time, as the assembly attribute in Play.cs sets.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// One test a job of JOBS.md, played through the example's scenes.
public class JobTests : Play
{
    /// <summary>
    /// The intro prompt must blink, an early key must be ignored, and the accepted key must give
    /// way to menus that open one at a time.
    /// </summary>
    [Fact]
    public void IntroWaitsForAKeyThenMenusSwitchAndPanelsOpen()
    {
        Load("MainMenu");
        Host.Run(0.5f);
        List<float> blink = new List<float>();
        for (int i = 0; i < 150; i++)
        {
            Host.Frame();
            blink.Add(Get<CanvasGroup>("PressAnyKey").alpha);
        }
        // Skipping to the peak before taking the minimum demands a fall below 0.1 after the rise
        // above 0.9, so a prompt that only fades in fails.
        Assert.True(blink.Max() > 0.9f && blink.Skip(blink.IndexOf(blink.Max())).Min() < 0.1f);
        // Reloading restarts the intro, so the keys below come about 0.5 s and 1.5 s into a fresh
        // scene.
        Load("MainMenu");
        Host.Run(0.5f);
        Hold(0.02f, KeyCode.Z);
        // No Build sound means the early key was ignored; the later key plays it once.
        Assert.Empty(Played("InterfaceSound"));
        Host.Run(1f);
        Hold(0.02f, KeyCode.Z);
        Assert.Equal(new[] { "Build" }, Played("InterfaceSound"));
        // Right after the accepted key the menu has not come in, so Play is not reachable yet.
        Assert.False(Reachable("Play"));
        Host.Run(2f);
        // Two seconds on, the intro fader is exactly 0, the title fully shown above y 250, Play
        // past x -5 and Quit fully shown.
        Assert.True(Get<UI_Fader>("Intro").Alpha == 0f && Get<CanvasGroup>("MenuMainTitle").alpha == 1f);
        Assert.True(Find("MenuMainTitle").GetComponent<RectTransform>().anchoredPosition.y > 250f);
        Assert.True(Find("Play").GetComponent<RectTransform>().anchoredPosition.x > -5f && Get<CanvasGroup>("Quit").alpha == 1f);
        Assert.True(Reachable("Play") && !Reachable("Audio"));
        Click("Settings");
        Assert.True(Reachable("Audio") && !Reachable("Play"));
        Click("Audio");
        Assert.True(Reachable("GlobalVolume") && !Reachable("QualityLevel"));
        Click("AudioClose");
        Assert.False(Reachable("GlobalVolume"));
        // Settings, Audio and AudioClose each play one Click, giving three.
        Assert.Equal(3, Played("ButtonsSound").Count(c => c == "Click"));
    }

    /// <summary>
    /// Each audio slider must save under its key, apply at once to the listener or its source, and
    /// be restored on reload.
    /// </summary>
    [Fact]
    public void AudioSlidersSaveAndApplyAtOnceAndAtTheNextStart()
    {
        Menu();
        // The effect source exists before the sliders move, so the effect volume is checked on it
        // too.
        AudioSource effect = new GameObject("Effect").AddComponent<AudioSource>();
        effect.gameObject.AddComponent<AudioEffect>();
        Click("Settings");
        Click("Audio");
        // The four values differ, so a slider wired to the wrong key or source shows as a mismatch
        // below.
        Assert.True(Host.Slide(Get<Slider>("GlobalVolume"), 0.3f) && Host.Slide(Get<Slider>("MusicVolume"), 0.2f));
        Assert.True(Host.Slide(Get<Slider>("EffectVolume"), 0.1f) && Host.Slide(Get<Slider>("InterfaceVolume"), 0.4f));
        Assert.Equal(new[] { 0.3f, 0.2f, 0.1f, 0.4f }, new[] { "globalVolume", "musicVolume", "effectVolume", "interfaceVolume" }.Select(PlayerPrefs.GetFloat));
        Assert.Equal(new[] { 0.3f, 0.2f, 0.1f, 0.4f }, new[] { AudioListener.volume, Get<AudioSource>("Music").volume, effect.volume, Get<AudioSource>("InterfaceSound").volume });
        // Forcing the listener back to 1 before the reload means reading 0.3 afterwards proves the
        // saved value was reapplied.
        AudioListener.volume = 1f;
        Load("MainMenu");
        Host.Run(0.1f);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.2f, Get<Slider>("MusicVolume").value);
        Assert.Equal(0.4f, Get<AudioSource>("InterfaceSound").volume);
    }

    /// <summary>
    /// Image-effect level 0 turns post-processing off, 1 turns on fog, motion blur and vignette
    /// only, and 2 adds antialiasing and grain.
    /// </summary>
    [Fact]
    public void QualityDropdownsSaveAndSetTheLevelAndEffects()
    {
        Menu();
        Click("Settings");
        Click("Quality");
        PostProcessingBehaviour post = Get<PostProcessingBehaviour>("MainCamera");
        Assert.True(Host.Pick(Get<Dropdown>("QualityLevel"), 1) && Host.Pick(Get<Dropdown>("ImageEffectLevel"), 0));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.False(post.enabled);
        Host.Pick(Get<Dropdown>("ImageEffectLevel"), 1);
        Assert.True(post.enabled && post.profile.fog.enabled && post.profile.motionBlur.enabled && post.profile.vignette.enabled);
        Assert.False(post.profile.antialiasing.enabled || post.profile.ambientOcclusion.enabled || post.profile.grain.enabled);
        Host.Pick(Get<Dropdown>("ImageEffectLevel"), 2);
        Assert.True(post.profile.antialiasing.enabled && post.profile.grain.enabled);
        Host.Pick(Get<Dropdown>("ImageEffectLevel"), 0);
        // The level is changed outside the menu before reloading; reading 1 again proves the start
        // reapplies the saved level.
        QualitySettings.SetQualityLevel(2);
        Load("MainMenu");
        Host.Run(0.1f);
        Assert.Equal(new[] { 1, 0 }, new[] { QualitySettings.GetQualityLevel(), Get<Dropdown>("ImageEffectLevel").value });
        Assert.False(Get<PostProcessingBehaviour>("MainCamera").enabled);
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        Menu();
        Click("Quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void OnlyOpenLevelsLoadThroughTheLoadingScene()
    {
        Load("MainMenu");
        // Before the menu has come in, the Level2 button refuses the click.
        Assert.False(Host.Click(Get<Button>("Level2")));
        Menu();
        Click("Play");
        Assert.False(Reachable("Level2"));
        Click("Level1");
        Assert.Equal("Level1", PlayerPrefs.GetString("CurrentLevel"));
        // At 0.1 s the loading scene names its target and the music has survived; at 1.9 s it is
        // still loading, and by 2.2 s Level1 has replaced it without the music.
        Host.Run(0.1f);
        Assert.Equal("LoadScene", Host.scene);
        Assert.Equal("Level1", Text("SceneToLoad"));
        Assert.NotNull(Find("Music"));
        Host.Run(1.8f);
        Assert.Equal("LoadScene", Host.scene);
        Host.Run(0.3f);
        Assert.Equal("Level1", Host.scene);
        Assert.Null(Find("Music"));
        // Saving Progress 1 is enough to unlock Level2 on the next visit.
        PlayerPrefs.SetInt("Progress", 1);
        Menu();
        Click("Play");
        Assert.True(Reachable("Level2"));
    }

    [Fact]
    public void LevelPansThenCountsDownThenTimes()
    {
        PlayerPrefs.SetString("CurrentLevel", "Level2");
        Load("Level2");
        Host.Run(1f);
        Assert.Equal("Level2", Text("LevelName"));
        // One second in, the pan is under way and the game UI is hidden; by 5 s the travelling
        // camera is gone and the game camera and UI are in place.
        Assert.True(X("TravellingCamera") > -7f && Get<CanvasGroup>("GameUI").alpha == 0f);
        Host.Run(4f);
        Assert.Null(Find("TravellingCamera"));
        Assert.Equal(1f, Get<CanvasGroup>("GameUI").alpha);
        Assert.NotNull(Find("GameCamera"));
        // Holding D until 10.9 s leaves blue at x 2 with the timer off; by 11.9 s timing has
        // begun.
        Hold(5.9f, KeyCode.D);
        Assert.Equal(2f, X("BluePlayer"));
        Assert.False(GameController.instance.isTiming);
        Host.Run(1f);
        Assert.True(GameController.instance.isTiming);
        Host.Run(0.5f);
        // At 12.4 s the clock reads 00:01 of a 00:58 maximum and has ticked once.
        Assert.Equal(new[] { "00", "58", "00", "01" }, new[] { "MaxTimeMinutes", "MaxTimeSeconds", "CurrentTimeMinutes", "CurrentTimeSeconds" }.Select(Text));
        Assert.True(Get<AudioSource>("TickingClock").isPlaying);
        Assert.Equal(new[] { "Tick" }, Played("TickingClock"));
    }

    /// <summary>
    /// Blue answers to D and Z, red to the arrows, and a jump needs the ground.
    /// </summary>
    [Fact]
    public void PlayersMoveOnTheirOwnKeysAndJumpOnlyFromTheGround()
    {
        Started();
        Transform blue = Find("BluePlayer").transform, red = Find("RedPlayer").transform;
        Assert.Equal(0.5f, blue.position.y, 2);
        Hold(1f, KeyCode.D);
        Hold(1f, KeyCode.LeftArrow);
        // One second of each key, rounded to one decimal, puts blue at 7 and red at -5; Z then
        // lifts only blue.
        Assert.Equal(new[] { 7f, -5f }, new[] { blue.position.x, red.position.x }.Select(x => (float)System.Math.Round(x, 1)));
        Hold(0.3f, KeyCode.Z);
        Assert.True(blue.position.y > 1.5f && red.position.y < 0.6f);
        // A key-free frame makes the second Z a fresh press in mid-air; a single Jump sound shows
        // it was refused.
        Host.Frame();
        Hold(0.1f, KeyCode.Z);
        Assert.Equal(new[] { "Jump" }, Played("BluePlayer"));
        Host.Run(1.5f);
        Assert.Equal(0.5f, blue.position.y, 2);
        Hold(0.3f, KeyCode.UpArrow);
        Assert.True(red.position.y > 1.5f);
        // The game camera sits at the midpoint of the players' x positions.
        Assert.Equal((blue.position.x + red.position.x) / 2f, X("GameCamera"), 2);
    }

    [Fact]
    public void ReachingTheEndWinsAndScores()
    {
        Started();
        Hold(6f, KeyCode.D, KeyCode.RightArrow);
        Assert.Equal(new[] { "You reached the end", "You win !" }, new[] { Text("Reason"), Text("Status") });
        Host.Run(6.1f);
        // With no laser generator switched on, the third star stays white; RuleTests switches one
        // on and gets it yellow.
        Assert.Equal(new[] { Yellow, Yellow, White }, new[] { "FirstStar", "SecondStar", "ThirdStar" }.Select(n => Get<Image>(n).color));
        // Nothing was saved before, so this time becomes the best time.
        Assert.Equal(Text("YourTime"), Text("BestTime"));
        Assert.Equal(new[] { "02", "03" }, new[] { Text("BlueLifesBis"), Text("RedLifesBis") });
        // The restart choice is missing 12.1 s after the end and present 5.1 s later, once
        // Progress 1 is saved.
        Assert.False(Reachable("Restart"));
        Host.Run(5.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Progress"));
        Assert.True(Reachable("Restart") && Reachable("MainMenu"));
    }

    /// <summary>
    /// The enemy costs blue one life, is destroyed and leaves an explosion that is gone 2 s later,
    /// while timing goes on.
    /// </summary>
    [Fact]
    public void AnEnemyCostsALifeAndTheLastLifeEndsTheRound()
    {
        GameController game = Started();
        Hold(4.6f, KeyCode.D);
        Assert.Equal(new[] { "02", "03" }, new[] { Text("BlueLifes"), Text("RedLifes") });
        Assert.StartsWith("Hit", Played("BluePlayer").Single());
        Assert.Null(Find("Enemy"));
        Assert.NotNull(Find("Explosion"));
        Host.Run(2f);
        Assert.Null(Find("Explosion"));
        Assert.True(game.isTiming);

        Started("Level2");
        Hold(4.6f, KeyCode.D);
        // In Level2 the same walk leaves blue at 00, deactivates both players and loses the round.
        Assert.Equal(new[] { "Someone died", "You lose !", "00" }, new[] { Text("Reason"), Text("Status"), Text("BlueLifes") });
        Assert.False(Find("BluePlayer").activeInHierarchy || Find("RedPlayer").activeInHierarchy);
        Host.Run(12f);
        Assert.Equal(new[] { White, White, White }, new[] { "FirstStar", "SecondStar", "ThirdStar" }.Select(n => Get<Image>(n).color));
        // A loss earns no stars, so BestTime reads 00 : 00.
        Assert.Equal("00 : 00", Text("BestTime"));
        Assert.True(Reachable("Restart"));
    }

    [Fact]
    public void LeavingTheViewOrRunningOutOfTimeLoses()
    {
        Started();
        // Red off to the left for 4.5 s has not yet lost; 2.5 s later the round is lost as out of
        // view.
        Hold(4.5f, KeyCode.LeftArrow);
        Assert.True(GameController.instance.isTiming);
        Host.Run(2.5f);
        Assert.Equal(new[] { "Out of camera's view", "You lose !" }, new[] { Text("Reason"), Text("Status") });

        GameController game = Started();
        // A one-second limit runs out within 1.1 s, and every time readout then shows 00.
        game.maxPlayTime = 1f;
        Host.Run(1.1f);
        Assert.Equal(new[] { "Out of time", "You lose !" }, new[] { Text("Reason"), Text("Status") });
        Assert.Equal(new[] { "00", "00", "00", "00" }, new[] { "MaxTimeMinutes", "MaxTimeSeconds", "CurrentTimeMinutes", "CurrentTimeSeconds" }.Select(Text));
        // A win after the loss keeps the lose status, sets no hasWon and leaves the clock silent.
        game.MakeWin();
        Host.Run(0.1f);
        Assert.Equal("You lose !", Text("Status"));
        Assert.False(game.hasWon || Get<AudioSource>("TickingClock").isPlaying);
    }

    [Fact]
    public void ChoiceRestartsTheLevelOrGoesToTheMenu()
    {
        GameController game = Started();
        // Restart refuses clicks during play and works only after the end.
        Assert.False(Host.Click(Get<Button>("Restart")));
        game.MakeWin();
        Host.Run(12f);
        Click("Restart");
        Host.Run(0.1f);
        Assert.Equal("Level1", Host.scene);
        Host.Run(1f);
        Assert.Equal("Level1", Text("LevelName"));
        Started().MakeWin();
        Host.Run(12f);
        Click("MainMenu");
        Host.Run(0.1f);
        Assert.Equal("MainMenu", Host.scene);
    }

    [Fact]
    public void EscapeOpensAndClosesThePauseMenu()
    {
        Started();
        Assert.False(Reachable("PauseMainMenu"));
        Hold(0.02f, KeyCode.Escape);
        Assert.True(Get<CanvasGroup>("PauseMenu").blocksRaycasts && Reachable("PauseMainMenu"));
        Host.Run(1f);
        Assert.Equal(1f, Get<CanvasGroup>("PauseMainTitle").alpha);
        Hold(0.02f, KeyCode.Escape);
        Assert.False(Reachable("PauseMainMenu"));
        // A key-free frame lets the next Escape count as a new press, reopening the menu.
        Host.Frame();
        Hold(0.02f, KeyCode.Escape);
        Click("PauseMainMenu");
        Host.Run(0.1f);
        Assert.Equal("MainMenu", Host.scene);
    }

    [Fact]
    public void PlatformsAndEnemiesMoveWithinTheirBounds()
    {
        // Only the level is loaded, so platforms and enemy move on their own; positions are taken
        // every frame for 600 frames.
        Load("Level1");
        string[] names = { "PlatformHorizontal", "PlatformVertical", "PlatformWait", "PlatformBackForth", "Enemy" };
        Dictionary<string, List<Vector3>> seen = names.ToDictionary(n => n, n => new List<Vector3>());
        for (int i = 0; i < 600; i++)
        {
            Host.Frame();
            foreach (string name in names)
            {
                seen[name].Add(Find(name).transform.position);
            }
        }
        // Exact equality at 16, 12 and 5 checks the platforms stop on their ends, not past them.
        Assert.True(seen["PlatformHorizontal"].Min(p => p.x) > 11.95f && seen["PlatformHorizontal"].Max(p => p.x) == 16f);
        Assert.True(seen["PlatformHorizontal"].Any(p => p.x == 12f) && seen["PlatformVertical"].Any(p => p.y == 5f));
        Assert.True(seen["PlatformVertical"].Min(p => p.y) > 4.95f && seen["PlatformVertical"].Max(p => p.y) == 7f);
        List<float> wait = seen["PlatformWait"].Select(p => p.x).ToList();
        // The waiting platform must rest just over 24 for more than 60 frames and be heading back
        // by the last frame.
        Assert.True(wait.Max() > 24f && wait.Max() < 24.05f && wait.Count(x => x == wait.Max()) > 60 && wait.Last() < 24f);
        List<float> backAndForth = seen["PlatformBackForth"].Select(p => p.x).ToList();
        Assert.True(backAndForth.Max() > 27.9f && backAndForth.Max() < 28.1f && backAndForth.Min() > 25.9f && backAndForth.Min() < 26f);
        List<float> enemy = seen["Enemy"].Select(p => p.x).ToList();
        Assert.True(enemy.Max() - enemy.Min() > 0.9f && enemy.Max() - enemy.Min() < 1.1f);
        // After 600 frames the spin is expected at 600 % 360 = 240 degrees.
        Assert.Equal(600 % 360, Find("PlatformSpin").transform.eulerAngles.z, 1);
        // Compared as strings, so equality is only to Vector3.ToString's precision.
        Assert.Equal(new Vector3(48f, 5f, 0f).ToString(), Find("PlatformMoving").transform.position.ToString());
    }

    [Fact]
    public void PlatesAndSwitchesActWhileStoodOnOrOnEachEntry()
    {
        Started();
        // The door is still on after 0.6 s of walking and off after 1.1 s.
        Hold(0.6f, KeyCode.D);
        Assert.True(Find("Door").activeInHierarchy);
        Hold(0.5f, KeyCode.D);
        Assert.False(Find("Door").activeInHierarchy);
        Assert.True(Find("Bridge").activeInHierarchy);
        Hold(0.6f, KeyCode.D);
        // The bridge is still there 1.5 s after the next step and gone 0.3 s later; by then the
        // light is on and its switch has sounded once.
        Host.Run(1.5f);
        Assert.True(Find("Bridge").activeInHierarchy);
        Host.Run(0.3f);
        Assert.False(Find("Bridge").activeInHierarchy);
        Assert.True(Find("Light").activeInHierarchy);
        Assert.Equal(new[] { "Switch" }, Played("SwitchLight"));
        Hold(0.6f, KeyCode.D);
        // The horizontal platform stays still here for 0.5 s and moves after the next step; the
        // vertical one stays still through the following 1.4 s.
        float x = X("PlatformHorizontal");
        Host.Run(0.5f);
        Assert.Equal(x, X("PlatformHorizontal"));
        Hold(0.6f, KeyCode.D);
        Assert.NotEqual(x, X("PlatformHorizontal"));
        float y = Find("PlatformVertical").transform.position.y;
        Hold(1.4f, KeyCode.D);
        Assert.Equal(y, Find("PlatformVertical").transform.position.y);
        Find("Box").transform.position = new Vector3(5f, 0.5f, 0f);
        Host.Run(0.1f);
        Assert.True(Find("Door").activeInHierarchy);
    }

    [Fact]
    public void LaserGeneratorTogglesOnEachEntry()
    {
        Started();
        Assert.False(Find("LaserBeam").activeInHierarchy);
        Hold(3.5f, KeyCode.D);
        Assert.True(Find("LaserBeam").activeInHierarchy && Get<LaserGenerator>("LaserGenerator").isEnabled);
        Assert.Equal("LaserOn", Get<Renderer>("LaserGenerator").material.name);
        // Stepping back with Q and forward with D makes the second entry, which turns the laser
        // off.
        Hold(0.5f, KeyCode.Q);
        Hold(0.5f, KeyCode.D);
        Assert.False(Find("LaserBeam").activeInHierarchy);
        Assert.Equal("LaserOff", Get<Renderer>("LaserGenerator").material.name);
        Assert.Equal(new[] { "LaserOn", "LaserOff" }, Played("LaserGenerator"));
    }

    [Fact]
    public void AnnouncementsShowOneAtATime()
    {
        UI_AnnounceDisplayer Prefab(string name)
        {
            GameObject made = new GameObject(name);
            made.AddComponent<RectTransform>();
            made.AddComponent<UI_Fader>();
            made.AddComponent<UI_AnchorAnimator>();
            UI_AnnounceDisplayer displayer = made.AddComponent<UI_AnnounceDisplayer>();
            (displayer.title, displayer.content, displayer.sprite) = (made.AddComponent<Text>(), new GameObject("Content").AddComponent<Text>(), made.AddComponent<Image>());
            displayer.content.transform.parent = made.transform;
            // The sprites' names show which SpritesNames value an announcement used.
            displayer.sprites = new[] { "Load", "Error", "Success" }.Select(n => new Sprite { name = n }).ToList();
            Host.Prefab(made);
            return displayer;
        }
        UI_AnnounceProvider provider = new GameObject("Announcer").AddComponent<UI_AnnounceProvider>();
        (provider.small, provider.medium, provider.large) = (Prefab("Small"), Prefab("Medium"), Prefab("Large"));
        Host.Frame();
        UI_AnnounceProvider.instance.Small("Saved", UI_AnnounceProvider.SpritesNames.success);
        UI_AnnounceDisplayer small = provider.current;
        Assert.Equal(new[] { "Saved", "Success" }, new[] { small.content.text, small.sprite.sprite.name });
        Host.Run(1f);
        Assert.Equal(1f, small.GetComponent<CanvasGroup>().alpha);
        Assert.True(small.GetComponent<RectTransform>().anchoredPosition.y > -5f);
        // A large announcement replaces the small one within a frame, leaving one child.
        UI_AnnounceProvider.instance.Large("Level", "Won");
        Host.Frame();
        Assert.True(small == null);
        Assert.Equal(1, provider.transform.childCount);
        Assert.Equal(new[] { "Level", "Won" }, new[] { provider.current.title.text, provider.current.content.text });
        // After 3.5 s it has begun to fade, and 0.6 s later it is gone.
        Host.Run(3.5f);
        Assert.True(provider.current.GetComponent<CanvasGroup>().alpha < 1f);
        Host.Run(0.6f);
        Assert.Equal(0, provider.transform.childCount);
    }
}
