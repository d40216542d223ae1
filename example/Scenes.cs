// The game's scenes and input axes, built in code with the field values that Unity's inspector
// would hold. There is no art: materials, sprites and clips are blank, with names.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Every Ui object gets these three components first, ahead of its own types. Level relies on
    /// this to take a UI_Fader and a UI_AnchorAnimator from plain text objects.
    /// </summary>
    static readonly Type[] UI = { typeof(RectTransform), typeof(UI_Fader), typeof(UI_AnchorAnimator) };

    public static void Register()
    {
        // For each axis, the first key gives the negative direction and the second the positive
        // one.
        Host.AddAxis("PlayerOneHorizontal", KeyCode.Q, KeyCode.D);
        Host.AddAxis("PlayerTwoHorizontal", KeyCode.LeftArrow, KeyCode.RightArrow);
        // Host takes the index it sends with OnLevelWasLoaded from its scene table's keys, so
        // changing the order of these calls can change the numbers that scripts receive.
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("LoadScene", LoadScene);
        Host.AddScene("Level1", () => Level(1));
        Host.AddScene("Level2", () => Level(2));
    }

    // An object under parent at (x, y) with the given components, added in order.
    static GameObject Make(string name, Transform parent, float x, float y, params Type[] types)
    {
        GameObject made = new GameObject(name);
        foreach (Type type in types)
        {
            // Components go on in the order given. During a scene build, Host holds back Awake
            // until the builder returns, so every field this file sets after AddComponent is
            // already in place when each script wakes.
            made.AddComponent(type);
        }
        // Parenting comes after the components, and a null parent leaves a root object; the
        // position is then local to the parent, with z at 0.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    static GameObject Ui(string name, Transform parent, params Type[] types) => Make(name, parent, 0f, 0f, UI.Concat(types).ToArray());

    static Material Blank(string name) => new Material { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Takes the first live object with that name, so button labels must be unique within a scene;
    /// a name that isn't there fails at this line.
    /// </summary>
    static Button Find(string name) => Host.Find(name).GetComponent<Button>();

    /// <summary>
    /// Builds one menu under the switcher: a title Text and a buttons holder with one Button per
    /// label, each object named by its label. The holder is made with Make, so unlike the title and
    /// the buttons it has no fader or animator.
    /// </summary>
    static UI_MenuManager Menu(Transform switcher, string name, string title, params string[] buttons)
    {
        UI_MenuManager menu = Ui(name, switcher, typeof(UI_MenuManager)).GetComponent<UI_MenuManager>();
        menu.titleHolder = Ui(name + "Title", menu.transform, typeof(Text)).transform;
        menu.titleHolder.GetComponent<Text>().text = title;
        menu.buttonsHolder = Make(name + "Buttons", menu.transform, 0f, 0f, typeof(RectTransform)).transform;
        foreach (string button in buttons)
        {
            Ui(button, menu.buttonsHolder, typeof(Button));
        }
        return menu;
    }

    /// <summary>
    /// Builds the main menu scene: a Canvas with the intro, three menus and two settings panels,
    /// then root objects for sound and the post-processed camera. Buttons are found by name and
    /// wired only after all the menus exist, because Find sees only objects already made.
    /// </summary>
    static void MainMenu()
    {
        Transform canvas = Make("Canvas", null, 0f, 0f, typeof(RectTransform)).transform;

        GameObject intro = Ui("Intro", canvas, typeof(UI_IntroAnyKey));
        // Both delays of 1 second come to Frames(1) = ceil(60 - 0.001) = 60 frames in Host's loop.
        intro.GetComponent<UI_IntroAnyKey>().autoStart = true;
        intro.GetComponent<UI_IntroAnyKey>().timeBeforePressing = 1f;
        intro.GetComponent<UI_IntroAnyKey>().timeBeforeEnablingMenu = 1f;
        // The blink text sits under Intro, so deactivating Intro hides it too.
        UI_Blink blink = Ui("PressAnyKey", intro.transform, typeof(UI_Blink), typeof(Text)).GetComponent<UI_Blink>();
        blink.GetComponent<Text>().text = "Press any key";
        blink.autoStart = true;
        blink.fadeSpeed = 2f;
        blink.inTime = 0.5f;
        blink.outTime = 0.5f;

        // The switcher itself is made with Make, so it carries no UI_Fader of its own; each menu
        // under it does.
        UI_MenusSwitcher switcher = Make("Menus", canvas, 0f, 0f, typeof(RectTransform), typeof(UI_MenusSwitcher)).GetComponent<UI_MenusSwitcher>();
        UI_MenuManager main = Menu(switcher.transform, "MenuMain", "Main menu", "Play", "Settings", "Quit");
        UI_MenuManager levels = Menu(switcher.transform, "MenuLevels", "Levels", "Level1", "Level2", "LevelsBack");
        UI_MenuManager settings = Menu(switcher.transform, "MenuSettings", "Settings", "Audio", "Quality", "SettingsBack");
        Find("Quit").gameObject.AddComponent<ExitGame>();

        UI_PanelsHolder panels = Make("Panels", canvas, 0f, 0f, typeof(RectTransform), typeof(UI_PanelsHolder)).GetComponent<UI_PanelsHolder>();
        SettingsAudio audio = Ui("AudioPanel", panels.transform, typeof(SettingsAudio)).GetComponent<SettingsAudio>();
        // The four names map in order to the panel's fields on the next line. The start values 1,
        // 0.5, 0.5 and 0.75 are set before SettingsAudio wakes.
        Slider[] sliders = new[] { "GlobalVolume", "MusicVolume", "EffectVolume", "InterfaceVolume" }
            .Select(n => Ui(n, audio.transform, typeof(Slider)).GetComponent<Slider>()).ToArray();
        (audio.globalVolume, audio.musicVolume, audio.effectVolume, audio.interfaceVolume) = (sliders[0], sliders[1], sliders[2], sliders[3]);
        (sliders[0].value, sliders[1].value, sliders[2].value, sliders[3].value) = (1f, 0.5f, 0.5f, 0.75f);
        Ui("AudioClose", audio.transform, typeof(Button));
        QualityParameters quality = Ui("QualityPanel", panels.transform, typeof(QualityParameters)).GetComponent<QualityParameters>();
        Dropdown[] dropdowns = new[] { "QualityLevel", "ImageEffectLevel" }.Select(n => Ui(n, quality.transform, typeof(Dropdown)).GetComponent<Dropdown>()).ToArray();
        foreach (Dropdown dropdown in dropdowns)
        {
            // Each dropdown gets its own option list; a value of 2 picks "High", the third option.
            dropdown.options = new[] { "Low", "Medium", "High" }.Select(o => new Dropdown.OptionData(o)).ToList();
            dropdown.value = 2;
        }
        (quality.qualityLevel, quality.imageEffectLevel) = (dropdowns[0], dropdowns[1]);
        Ui("QualityClose", quality.transform, typeof(Button));

        // SelectLevel and SceneLoader sit on the levels menu object itself, so they run only while
        // that menu is active.
        SelectLevel select = levels.gameObject.AddComponent<SelectLevel>();
        levels.gameObject.AddComponent<SceneLoader>();
        select.levels = new[] { "Level1", "Level2" }.Select(Find).ToList();
        // Play and the two back buttons switch menus, Audio and Quality open a panel, and the
        // close buttons shut the current one. Each level button hands its scene name to
        // SelectLevel.
        Find("Play").onClick.AddListener(() => switcher.LoadMenu(levels));
        Find("Settings").onClick.AddListener(() => switcher.LoadMenu(settings));
        Find("Level1").onClick.AddListener(() => select.Select("Level1"));
        Find("Level2").onClick.AddListener(() => select.Select("Level2"));
        Find("LevelsBack").onClick.AddListener(() => switcher.LoadMenu(main));
        Find("Audio").onClick.AddListener(() => panels.LoadOne(audio.gameObject));
        Find("Quality").onClick.AddListener(() => panels.LoadOne(quality.gameObject));
        Find("SettingsBack").onClick.AddListener(() => switcher.LoadMenu(main));
        Find("AudioClose").onClick.AddListener(panels.CloseCurrent);
        Find("QualityClose").onClick.AddListener(panels.CloseCurrent);

        Make("AudioGlobal", null, 0f, 0f, typeof(AudioGlobal));
        // Music carries DontDestroyForXLoads with a target of 3, and nine clips: three named for
        // the menu, then six for the game, in that order.
        GameObject music = Make("Music", null, 0f, 0f, typeof(AudioSource), typeof(AudioMusic), typeof(DontDestroyForXLoads));
        music.GetComponent<AudioMusic>().clips = new[] { "Menu1", "Menu2", "Menu3", "Game1", "Game2", "Game3", "Game4", "Game5", "Game6" }.Select(Clip).ToArray();
        music.GetComponent<DontDestroyForXLoads>().target = 3;
        Make("InterfaceSound", null, 0f, 0f, typeof(AudioSource), typeof(AudioInterface)).GetComponent<AudioInterface>().clips =
            new[] { "Build", "Press1", "Press2" }.Select(Clip).ToArray();
        Make("ButtonsSound", null, 0f, 0f, typeof(AudioSource), typeof(Buttons_Sound)).GetComponent<Buttons_Sound>().baseClip = Clip("Click");

        // All seven effects start enabled, so Show lists every one of them until a script turns
        // some off.
        PostProcessingProfile profile = new PostProcessingProfile();
        foreach (PostProcessingModel model in new[] { profile.fog, profile.antialiasing, profile.ambientOcclusion, profile.motionBlur, profile.colorGrading, profile.grain, profile.vignette })
        {
            model.enabled = true;
        }
        Make("MainCamera", null, 0f, 0f, typeof(Camera), typeof(PostProcessingBehaviour)).GetComponent<PostProcessingBehaviour>().profile = profile;
    }

    static void LoadScene()
    {
        // The loader scene holds only this root object, with sceneToLoad pointing at a Text child.
        Loader loader = Make("Loader", null, 0f, 0f, typeof(SceneLoader), typeof(Loader)).GetComponent<Loader>();
        loader.sceneToLoad = Ui("SceneToLoad", loader.transform, typeof(Text)).GetComponent<Text>();
    }

    /// <summary>
    /// Builds level 1 or level 2 from the same layout; only the level number and the lives counts
    /// differ between them.
    /// </summary>
    static void Level(int levelIndex)
    {
        Transform canvas = Make("Canvas", null, 0f, 0f, typeof(RectTransform)).transform;
        GameController game = Make("GameController", null, 0f, 0f, typeof(GameController)).GetComponent<GameController>();
        game.levelIndex = levelIndex;
        game.maxPlayTime = 60f;
        game.timeLineScore = 20f;
        // The chained assignment gives both players the same count: 1 on level 2, and 3 otherwise.
        game.blueLifesCount = game.redLifesCount = levelIndex == 2 ? 1 : 3;

        // GameUI has no types beyond the UI set, so it is only a fading holder for the in-game
        // texts.
        UI_Fader gameUi = Ui("GameUI", canvas).GetComponent<UI_Fader>();
        // Every text is a Ui object, so it also carries the UI_Fader and UI_AnchorAnimator that
        // the lines below hand to the game controller in pairs.
        Func<string, string, Transform, GameObject> text = (name, caption, parent) =>
        {
            GameObject made = Ui(name, parent, typeof(Text));
            made.GetComponent<Text>().text = caption;
            return made;
        };
        // A timer is made with Make, so it has no fader; it gets two Text children that both start
        // at "00".
        Func<string, UI_Timer> timer = name =>
        {
            UI_Timer made = Make(name, gameUi.transform, 0f, 0f, typeof(RectTransform), typeof(UI_Timer)).GetComponent<UI_Timer>();
            made.minutesDisplay = text(name + "Minutes", "00", made.transform).GetComponent<Text>();
            made.secondsDisplay = text(name + "Seconds", "00", made.transform).GetComponent<Text>();
            return made;
        };
        game.maxPlayTimeTimer = timer("MaxTime");
        game.currentTimeTimer = timer("CurrentTime");
        game.blueLifes = text("BlueLifes", "", gameUi.transform).GetComponent<Text>();
        game.redLifes = text("RedLifes", "", gameUi.transform).GetComponent<Text>();
        GameObject ready = text("Ready", "Ready", gameUi.transform), go = text("Go", "Go", gameUi.transform);
        GameObject over = text("GameOver", "Game over", gameUi.transform), reason = text("Reason", "", gameUi.transform), status = text("Status", "", gameUi.transform);
        (game.readyFrameFader, game.readyFrameAnchor) = (ready.GetComponent<UI_Fader>(), ready.GetComponent<UI_AnchorAnimator>());
        (game.goFrameFader, game.goFrameAnchor) = (go.GetComponent<UI_Fader>(), go.GetComponent<UI_AnchorAnimator>());
        (game.gameOverFader, game.gameOverAnchor) = (over.GetComponent<UI_Fader>(), over.GetComponent<UI_AnchorAnimator>());
        (game.reasonFader, game.reasonAnchor) = (reason.GetComponent<UI_Fader>(), reason.GetComponent<UI_AnchorAnimator>());
        (game.gameStatusFader, game.gameStatusAnchor) = (status.GetComponent<UI_Fader>(), status.GetComponent<UI_AnchorAnimator>());

        // The score group holds the two time texts, copies of the lives counts and three star
        // Images; its own fader is handed over as well.
        game.scoresFader = Ui("Scores", gameUi.transform).GetComponent<UI_Fader>();
        Transform scores = game.scoresFader.transform;
        (game.yourTime, game.bestTime) = (text("YourTime", "", scores).GetComponent<Text>(), text("BestTime", "", scores).GetComponent<Text>());
        (game.blueLifesBis, game.redLifesBis) = (text("BlueLifesBis", "", scores).GetComponent<Text>(), text("RedLifesBis", "", scores).GetComponent<Text>());
        (game.firstStar, game.secondStar, game.thirdStar) = (Ui("FirstStar", scores, typeof(Image)).GetComponent<Image>(),
            Ui("SecondStar", scores, typeof(Image)).GetComponent<Image>(), Ui("ThirdStar", scores, typeof(Image)).GetComponent<Image>());
        game.choiceFader = Ui("Choice", gameUi.transform).GetComponent<UI_Fader>();
        // The Restart and MainMenu buttons pass those strings to Choice. This MainMenu is a button
        // name, not the scene, and nothing looks it up with Find.
        Ui("Restart", game.choiceFader.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => game.Choice("Restart"));
        Ui("MainMenu", game.choiceFader.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => game.Choice("MainMenu"));
        // The source is a root object whose clip is Tick, so Play on it logs Tick.
        game.tickingClock = Make("TickingClock", null, 0f, 0f, typeof(AudioSource)).GetComponent<AudioSource>();
        game.tickingClock.clip = Clip("Tick");

        // This CanvasGroup is what Program.Seen and Host.Reachable consult: an alpha of 0 hides
        // the pause texts, and blocksRaycasts set to false makes the pause buttons unclickable.
        game.pauseMenu = Make("PauseMenu", canvas, 0f, 0f, typeof(RectTransform), typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        Transform pauseMenus = Make("PauseMenus", game.pauseMenu.transform, 0f, 0f, typeof(RectTransform), typeof(UI_MenusSwitcher)).transform;
        Menu(pauseMenus, "PauseMain", "Pause", "PauseMainMenu");
        Find("PauseMainMenu").onClick.AddListener(() => game.Choice("MainMenu"));
        Make("PausePanels", game.pauseMenu.transform, 0f, 0f, typeof(RectTransform), typeof(UI_PanelsHolder));

        // The travelling camera starts at (-10, 5) heading right. Its UI is a fader holding a fade
        // layer and a text holder with the level name, and otherUI points at GameUI.
        CameraTravelling travelling = Make("TravellingCamera", null, -10f, 5f, typeof(Camera), typeof(CameraTravelling)).GetComponent<CameraTravelling>();
        travelling.speed = 4f;
        travelling.direction = Vector3.right;
        travelling.timeBeforeFadeOutText = 2f;
        travelling.timeBeforeStoppingTravel = 3f;
        travelling.travellingUI = Ui("Travelling", canvas).GetComponent<UI_Fader>();
        travelling.travellingFader = Ui("TravellingFade", travelling.travellingUI.transform).GetComponent<UI_Fader>();
        travelling.textsHolder = Ui("LevelTexts", travelling.travellingUI.transform).GetComponent<UI_Fader>();
        travelling.levelName = text("LevelName", "", travelling.textsHolder.transform).GetComponent<Text>();
        travelling.otherUI = gameUi;
        game.cameraTravelling = travelling.transform;

        // Templates are root objects flagged as prefabs, so Live, Find and the frame loop pass
        // over them and their children; only copies take part in play.
        Func<string, Type[], Transform> prefab = (name, types) =>
        {
            GameObject made = Make(name, null, 0f, 0f, types);
            Host.Prefab(made);
            return made.transform;
        };
        Transform explosion = prefab("Explosion", new[] { typeof(Renderer) });
        explosion.GetComponent<Renderer>().material = Blank("Explosion");
        game.gameCamera = prefab("GameCamera", new[] { typeof(Camera), typeof(CameraController) }).gameObject;
        // Each player template is tagged Player and gets a Body child with the coloured material,
        // three effect clips, two hit clips, a move speed of 5 and a jump force of 300.
        Func<string, PlayerController.Player, GameObject> player = (colour, which) =>
        {
            Transform made = prefab(colour + "Player", new[] { typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(AudioEffect), typeof(PlayerPhysic), typeof(PlayerController) });
            made.gameObject.tag = "Player";
            Make(colour + "Body", made, 0f, 0f, typeof(Renderer)).GetComponent<Renderer>().material = Blank(colour);
            made.GetComponent<AudioEffect>().clips = new[] { "Jump", "Ground", "Switch" }.Select(Clip).ToArray();
            made.GetComponent<PlayerPhysic>().hitClips = new[] { "Hit1", "Hit2" }.Select(Clip).ToArray();
            made.GetComponent<PlayerPhysic>().explosionParticles = explosion.gameObject;
            PlayerController controller = made.GetComponent<PlayerController>();
            (controller.player, controller.moveSpeed, controller.jumpForce) = (which, 5f, 300f);
            controller.effectsSource = made.GetComponent<AudioEffect>();
            return made.gameObject;
        };
        game.bluePlayer = player("Blue", PlayerController.Player.playerOne);
        game.redPlayer = player("Red", PlayerController.Player.playerTwo);
        // Spawns are bare transforms: blue at (2, 1), red at (0, 1).
        game.bluePlayerSpawn = Make("BlueSpawn", null, 2f, 1f).transform;
        game.redPlayerSpawn = Make("RedSpawn", null, 0f, 1f).transform;

        // The level: ground from x -15 to 65, plates and switches on the way to the End at x 30,
        // the platforms they act on above the way.
        Func<string, float, float, Type[], GameObject> solid = (name, x, y, types) =>
        {
            // Every solid has a BoxCollider and a Renderer ahead of its extra types, and a
            // material named after the object.
            GameObject made = Make(name, null, x, y, new[] { typeof(BoxCollider), typeof(Renderer) }.Concat(types).ToArray());
            made.GetComponent<Renderer>().material = Blank(name);
            return made;
        };
        // A centre of 25 and a width of 80 give the span named above, 25 ± 40. Centred at y -0.5
        // with a height of 1, its top lies at y 0, where the plates stand.
        solid("Ground", 25f, -0.5f, new Type[0]).GetComponent<BoxCollider>().size = new Vector3(80f, 1f, 1f);
        // A plate is a trigger solid 1 wide and 0.5 high with its own sound. Its only child is an
        // empty object named after it plus Top, 0.25 below its centre, and that child is what
        // GetChild(0) hands to each plate script.
        Func<string, float, Type, GameObject> plate = (name, x, type) =>
        {
            GameObject made = solid(name, x, 0f, new[] { typeof(AudioSource), typeof(AudioEffect), type });
            made.GetComponent<BoxCollider>().isTrigger = true;
            made.GetComponent<BoxCollider>().size = new Vector3(1f, 0.5f, 1f);
            made.GetComponent<AudioEffect>().clips = new[] { "Jump", "Ground", "Switch" }.Select(Clip).ToArray();
            Make(name + "Top", made.transform, 0f, -0.25f);
            return made;
        };
        // Door, Bridge and Light hang at y 6, straight above their plates at x 5, 8 and 11; the
        // bridge plate alone gets a wait, of 2.
        ButtonDisableObject door = plate("PlateDoor", 5f, typeof(ButtonDisableObject)).GetComponent<ButtonDisableObject>();
        (door.button, door.objectToActOn, door.audioSource) = (door.transform.GetChild(0), solid("Door", 5f, 6f, new Type[0]).transform, door.GetComponent<AudioSource>());
        wait_disable bridge = plate("PlateBridge", 8f, typeof(wait_disable)).GetComponent<wait_disable>();
        (bridge.button, bridge.objectToActOn, bridge.audioSource, bridge.wait) = (bridge.transform.GetChild(0), solid("Bridge", 8f, 6f, new Type[0]).transform, bridge.GetComponent<AudioSource>(), 2f);
        SwitchDisableObject light = plate("SwitchLight", 11f, typeof(SwitchDisableObject)).GetComponent<SwitchDisableObject>();
        (light.switcher, light.objectToActOn, light.audioSource) = (light.transform.GetChild(0), solid("Light", 11f, 6f, new Type[0]).transform, light.GetComponent<AudioSource>());
        // The hold plate at x 14 acts on the horizontal platform above it (speed 2, maxOut 2); the
        // toggle switch at x 17 acts on the vertical one (1, 1).
        ButtonTriggerPlateform hold = plate("PlateFreeze", 14f, typeof(ButtonTriggerPlateform)).GetComponent<ButtonTriggerPlateform>();
        PlateformHorizontal horizontal = solid("PlatformHorizontal", 14f, 5f, new[] { typeof(PlateformHorizontal) }).GetComponent<PlateformHorizontal>();
        (horizontal.moveSpeed, horizontal.maxOut) = (2f, 2f);
        (hold.button, hold.plateformToActOn, hold.audioSource) = (hold.transform.GetChild(0), horizontal.transform, hold.GetComponent<AudioSource>());
        SwitchTriggerPlateform toggle = plate("SwitchFreeze", 17f, typeof(SwitchTriggerPlateform)).GetComponent<SwitchTriggerPlateform>();
        PlateformVertical vertical = solid("PlatformVertical", 17f, 6f, new[] { typeof(PlateformVertical) }).GetComponent<PlateformVertical>();
        (vertical.moveSpeed, vertical.maxOut) = (1f, 1f);
        (toggle.switcher, toggle.plateformToActOn, toggle.audioSource) = (toggle.transform.GetChild(0), vertical.transform, toggle.GetComponent<AudioSource>());

        // The beam is a plain solid. The trigger generator below it gets two materials (its
        // enabled here is its own Material field, given LaserOn) and two clips.
        GameObject beam = solid("LaserBeam", 20f, 3f, new Type[0]);
        LaserGenerator laser = solid("LaserGenerator", 20f, 0.5f, new[] { typeof(AudioSource), typeof(LaserGenerator) }).GetComponent<LaserGenerator>();
        laser.GetComponent<BoxCollider>().isTrigger = true;
        (laser.disabled, laser.enabled, laser.laser) = (Blank("LaserOff"), Blank("LaserOn"), beam);
        (laser.audioSource, laser.onClip, laser.offClip) = (laser.GetComponent<AudioSource>(), Clip("LaserOn"), Clip("LaserOff"));

        // After the plates come a waiting platform at x 22, the enemy at 24 and a back-and-forth
        // platform at 26, all before the End at 30.
        move_wait wait = solid("PlatformWait", 22f, 5f, new[] { typeof(move_wait) }).GetComponent<move_wait>();
        (wait.type, wait.max_y, wait.wait_time, wait.speed) = (move_wait.move_type.MOVE_RIGHT, 2f, 1f, 1f);
        // The enemy is a trigger tagged Enemy, moving right at 0.5 with a delayer of 2.
        MovingEnemy enemy = solid("Enemy", 24f, 0.5f, new[] { typeof(MovingEnemy) }).GetComponent<MovingEnemy>();
        (enemy.gameObject.tag, enemy.GetComponent<BoxCollider>().isTrigger) = ("Enemy", true);
        (enemy.direction, enemy.speed, enemy.delayer) = (Vector3.right, 0.5f, 2f);
        plateforme_mouvement backAndForth = solid("PlatformBackForth", 26f, 5f, new[] { typeof(plateforme_mouvement) }).GetComponent<plateforme_mouvement>();
        (backAndForth.min_x, backAndForth.max_x, backAndForth.speed) = (0, 2, 1f);
        // End is a trigger tagged End, 2 high and centred at y 1, so it reaches from the ground at
        // 0 up to 2.
        GameObject end = solid("End", 30f, 1f, new Type[0]);
        (end.tag, end.GetComponent<BoxCollider>().isTrigger, end.GetComponent<BoxCollider>().size) = ("End", true, new Vector3(1f, 2f, 1f));
        // The spinning platform, the moving platform and the Box, a solid with a Rigidbody tagged
        // Box, stand past the End, between x 33 and 38.
        rotation_platforme spin = solid("PlatformSpin", 34f, 4f, new[] { typeof(rotation_platforme) }).GetComponent<rotation_platforme>();
        (spin.type, spin.speed) = (rotation_platforme.PlateformeType.FREE_MOVE, 1f);
        MovingPlateform moving = solid("PlatformMoving", 38f, 5f, new[] { typeof(MovingPlateform) }).GetComponent<MovingPlateform>();
        (moving.type, moving.direction, moving.plateformSpeed) = (MovingPlateform.PlateformType.horizontalTranslation, Vector3.right, 1f);
        solid("Box", 33f, 0.5f, new[] { typeof(Rigidbody) }).tag = "Box";
    }
}
