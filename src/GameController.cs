/*
 * Drives one level's cycle. Start hides the end-of-game UI and either starts the camera intro,
 * which calls Begin when it ends, or calls Begin directly. Begin spawns the players and the game
 * camera, then runs a ready/go sequence with the players frozen; after it, isTiming runs the
 * clocks in Update. The first MakeWin or MakeLose call launches GameIsOverUI, which chains into
 * ScoresUI and ChoiceUI. Those save the best time and progress to PlayerPrefs and show the stars,
 * and Choice reloads or leaves through a SceneLoader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    /// <summary>
    /// These are assigned only in Begin, and BeReadyUI and GameIsOverUI freeze or unfreeze players
    /// through them, so Begin must run first.
    /// </summary>
    PlayerController bluePlayerInstance, redPlayerInstance;

    [Header("TO SET FOR THIS LEVEL")]
    public int levelIndex;

    [Header("START THINGS")]
    public UI_Fader readyFrameFader;
    public UI_Fader goFrameFader;
    public UI_AnchorAnimator readyFrameAnchor;
    public UI_AnchorAnimator goFrameAnchor;

    [Header("TIMER THINGS")]
    public float maxPlayTime;
    /// <summary>
    /// Elapsed play time. On a win, it is saved as the best time when lower and compared with
    /// timeLineScore for the second star.
    /// </summary>
    public float currentTime;
    public UI_Timer maxPlayTimeTimer;
    public UI_Timer currentTimeTimer;
    /// <summary>
    /// Threshold for the second star: a win with currentTime strictly below it earns the star, e.g.
    /// 45 s against 60.
    /// </summary>
    public float timeLineScore;

    [Header("GAME OVER THINGS")]
    public UI_Fader gameOverFader;
    public UI_AnchorAnimator gameOverAnchor;
    public UI_Fader reasonFader;
    public UI_AnchorAnimator reasonAnchor;
    public UI_Fader gameStatusFader;
    public UI_AnchorAnimator gameStatusAnchor;

    [Header("SCORES THINGS")]
    public UI_Fader scoresFader;
    public Text yourTime;
    public Text bestTime;
    public Text blueLifes;
    public Text redLifes;
    public Text blueLifesBis;
    public Text redLifesBis;
    /// <summary>
    /// Shown with the "00" format, so 3 appears as "03" and 120 as "120".
    /// </summary>
    public int blueLifesCount;
    public int redLifesCount;
    public Image firstStar;
    public Image secondStar;
    public Image thirdStar;

    [Header("CHOICE THINGS")]
    public UI_Fader choiceFader;

    [Header("OTHERS")]
    public CanvasGroup pauseMenu;

    [Header("TO INSTANTIATE")]
    public GameObject bluePlayer;
    public GameObject redPlayer;
    public GameObject gameCamera;

    [Header("DEPENDENCIES")]
    public Transform cameraTravelling;
    public Transform bluePlayerSpawn;
    public Transform redPlayerSpawn;
    public AudioSource tickingClock;

    [Header("PLAYERS'S DEADS")]
    public int bluePlayerDeads;
    public int redPlayersDeads;

    [Header("GAME CYCLE")]
    public bool isTiming;
    public bool isPaused;
    public bool hasWon;
    public bool hasLaserReachedGoal;
    /// <summary>
    /// When false, Start skips the camera intro and calls Begin itself.
    /// </summary>
    public bool playTravelling = true;

    void Awake()
    {
        // Set in Awake so that it is already assigned when any Start, including CameraTravelling's
        // path back into Begin, reaches it.
        instance = this;
    }

    void Start()
    {
        // The pause menu and the choice panel start unclickable; Escape and ChoiceUI turn their
        // raycasts on.
        pauseMenu.blocksRaycasts = false;

        gameOverFader.Alpha = 0f;
        reasonFader.Alpha = 0f;
        gameStatusFader.Alpha = 0f;
        scoresFader.Alpha = 0f;
        choiceFader.Alpha = 0f;
        
        choiceFader.GetComponent<CanvasGroup>().blocksRaycasts = false;

        if (playTravelling)
        {
            CameraTravelling.instance.BeginTravel();
        }
        else
        {
            Begin();
        }
    }

    public void Begin()
    {
        maxPlayTimeTimer.DisplaysTime(maxPlayTime);
        currentTimeTimer.DisplaysTime(currentTime);

        blueLifes.text = instance.blueLifesCount.ToString("00");
        redLifes.text = instance.redLifesCount.ToString("00");

        GameObject bluePlayerObject = Instantiate(bluePlayer, bluePlayerSpawn.position, Quaternion.identity);
        GameObject redPlayerObject = Instantiate(redPlayer, redPlayerSpawn.position, Quaternion.identity);
        bluePlayerInstance = bluePlayerObject.GetComponent<PlayerController>();
        redPlayerInstance = redPlayerObject.GetComponent<PlayerController>();

        // The game camera spawns at the travel camera's final position and takes over from it, and
        // the travel camera is then destroyed.
        GameObject gameCameraObject = Instantiate(gameCamera, cameraTravelling.position, Quaternion.identity);

        gameCameraObject.GetComponent<CameraController>().size = 10;
        gameCameraObject.GetComponent<CameraController>().playerOne = bluePlayerObject.transform;
        gameCameraObject.GetComponent<CameraController>().playerTwo = redPlayerObject.transform;

        Destroy(cameraTravelling.gameObject);

        // The players stay frozen until BeReadyUI finishes, 1 + 2 + 1 + 2 + 1 = 7 seconds of
        // waiting later.
        bluePlayerInstance.freezeAll = true;
        redPlayerInstance.freezeAll = true;

        StartCoroutine(BeReadyUI());
    }

    void TimersPhase()
    {
        isTiming = true;
    }

    IEnumerator BeReadyUI()
    {
        readyFrameFader.Alpha = 0f;
        goFrameFader.Alpha = 0f;

        yield return new WaitForSeconds(1f);

        readyFrameFader.FadeIn(2f);
        readyFrameAnchor.MoveBy(1f, new Vector2(0f, 200f));
        yield return new WaitForSeconds(2f);
        readyFrameFader.FadeOut(2f);
        readyFrameAnchor.MoveBy(1f, new Vector2(0f, 200f));
        yield return new WaitForSeconds(1f);

        goFrameFader.FadeIn(2f);
        goFrameAnchor.MoveBy(1f, new Vector2(0f, 200f));
        yield return new WaitForSeconds(2f);
        goFrameFader.FadeOut(2f);
        goFrameAnchor.MoveBy(1f, new Vector2(0f, 200f));
        yield return new WaitForSeconds(1f);

        bluePlayerInstance.freezeAll = false;
        redPlayerInstance.freezeAll = false;

        // Timing starts only here, after the go frame, so the intro adds nothing to currentTime.
        TimersPhase();
    }

    IEnumerator GameIsOverUI()
    {
        // No later step in this class unfreezes the players; the scene is left through Choice.
        bluePlayerInstance.freezeAll = true;
        redPlayerInstance.freezeAll = true;

        gameOverFader.FadeIn(1f);
        // The end sequence runs for three 2-second waits, 6 seconds in all, before the scores
        // appear.
        gameOverAnchor.MoveBy(3f, new Vector2(0f, 500f));

        yield return new WaitForSeconds(2f);

        gameOverFader.FadeOut(1f);
        gameOverAnchor.MoveBy(3f, new Vector2(0f, 500f));
        
        reasonFader.FadeIn(1f);
        reasonAnchor.MoveBy(3f, new Vector2(0f, 500f));

        yield return new WaitForSeconds(2f);

        reasonFader.FadeOut(1f);
        reasonAnchor.MoveBy(3f, new Vector2(0f, 500f));

        gameStatusFader.FadeIn(1f);
        gameStatusAnchor.MoveBy(3f, new Vector2(0f, 500f));

        yield return new WaitForSeconds(2f);

        gameStatusFader.FadeOut(1f);
        gameStatusAnchor.MoveBy(3f, new Vector2(0f, 500f));

        StartCoroutine(ScoresUI());
    }

    IEnumerator ScoresUI()
    {
        // All stars are reset to white; the ones earned turn yellow below.
        firstStar.color = new Color32(255, 255, 255, 255);
        secondStar.color = new Color32(255, 255, 255, 255);
        thirdStar.color = new Color32(255, 255, 255, 255);

        scoresFader.FadeIn(1f);

        float bestTimeValue = 0f;

        // Lower is better. Each level has its own key, and only a won level's time is written.
        string bestTimeKey = "BestTime" + levelIndex;
        // With a saved best, the new time replaces it only if it is strictly lower, e.g. a best of
        // 80 s and a time of 72 s saves 72.
        if (hasWon && PlayerPrefs.HasKey(bestTimeKey))
        {
            bestTimeValue = PlayerPrefs.GetFloat(bestTimeKey);

            if (currentTime < bestTimeValue)
            {
                PlayerPrefs.SetFloat(bestTimeKey, currentTime);
                PlayerPrefs.Save();
            }
        }
        else if (hasWon)
        {
            // The first win on this level saves its time without any comparison.
            PlayerPrefs.SetFloat(bestTimeKey, currentTime);
            PlayerPrefs.Save();
        }

        // The third star needs every LaserGenerator in the scene enabled; with no generators at
        // all, the flag stays true.
        hasLaserReachedGoal = true;

        LaserGenerator[] generators = FindObjectsOfType<LaserGenerator>();

        foreach(LaserGenerator generator in generators)
        {
            if (!generator.isEnabled)
            {
                hasLaserReachedGoal = false;
            }
        }

        if (hasWon)
        {
            firstStar.color = new Color32(255, 255, 0, 255);

            if (currentTime < timeLineScore)
            {
                secondStar.color = new Color32(255, 255, 0, 255);
            }

            if (hasLaserReachedGoal)
            {
                thirdStar.color = new Color32(255, 255, 0, 255);
            }
        }

        // Read back after any save, so a new record shows as the best. For a level never won there
        // is no key, GetFloat gives 0 and "00 : 00" is shown.
        bestTimeValue = PlayerPrefs.GetFloat(bestTimeKey);

        // Shows whole minutes and whole seconds, each as two digits; e.g. 125.7 s gives
        // floor(2.095) = 2 and floor(5.7) = 5, shown as "02 : 05".
        yourTime.text = Mathf.Floor(currentTime / 60f).ToString("00") + " : " + Mathf.Floor(currentTime % 60f).ToString("00");
        bestTime.text = Mathf.Floor(bestTimeValue / 60f).ToString("00") + " : " + Mathf.Floor(bestTimeValue % 60f).ToString("00");

        blueLifes.text = instance.blueLifesCount.ToString("00");
        redLifes.text = instance.redLifesCount.ToString("00");

        blueLifesBis.text = instance.blueLifesCount.ToString("00");
        redLifesBis.text = instance.redLifesCount.ToString("00");

        // The scores stay for 5 seconds, then the choice panel opens.
        yield return new WaitForSeconds(5f);

        scoresFader.FadeOut(1f);

        StartCoroutine(ChoiceUI());
    }

    IEnumerator ChoiceUI()
    {
        if (hasWon)
        {
            // Only ever raised. GetInt gives 0 when the key is missing, so the first win always
            // saves. "CurrentLevel" holds the chosen scene's name, so progress has its own key.
            int currentLevel = PlayerPrefs.GetInt("Progress");
            if (currentLevel < levelIndex)
            {
                PlayerPrefs.SetInt("Progress", levelIndex);
                PlayerPrefs.Save();
            }
        }

        choiceFader.FadeIn(1f);
        // The choice buttons take clicks only from this point on.
        choiceFader.GetComponent<CanvasGroup>().blocksRaycasts = true;

        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Expects "Restart" or "MainMenu". Restart reloads the scene named in "CurrentLevel". Any
    /// other string adds a SceneLoader and loads nothing.
    /// </summary>
    public void Choice(string choice)
    {
        SceneLoader loader = gameObject.AddComponent<SceneLoader>();

        // Restart
        if (choice == "Restart")
        {
            loader.LoadAsync(PlayerPrefs.GetString("CurrentLevel"), true);
        } 
        
        // Menu
        else if (choice == "MainMenu")
        {
            loader.LoadAsync("MainMenu", true);
        }
    }

    /// <summary>
    /// Each end method acts only while isTiming is set and clears it first, so only the first call
    /// in a game counts; the methods differ only in texts and hasWon.
    /// </summary>
    public void MakeLoseByOutOfView()
    {
        if (isTiming)
        {
            isTiming = false;
            hasWon = false;

            // reasonFader and gameStatusFader must also carry a Text component for these messages.
            reasonFader.GetComponent<Text>().text = "Out of camera's view";
            gameStatusFader.GetComponent<Text>().text = "You lose !";
            StartCoroutine(GameIsOverUI());
        }
    }

    public void MakeLoseByOutOfLifes()
    {
        if (isTiming)
        {
            isTiming = false;
            hasWon = false;

            reasonFader.GetComponent<Text>().text = "Someone died";
            gameStatusFader.GetComponent<Text>().text = "You lose !";
            StartCoroutine(GameIsOverUI());
        }
    }

    public void MakeLoseByOutofTime()
    {
        if (isTiming)
        {
            isTiming = false;
            hasWon = false;

            reasonFader.GetComponent<Text>().text = "Out of time";
            gameStatusFader.GetComponent<Text>().text = "You lose !";
            StartCoroutine(GameIsOverUI());
        }
    }

    public void MakeWin()
    {
        if (isTiming)
        {
            isTiming = false;
            hasWon = true;

            reasonFader.GetComponent<Text>().text = "You reached the end";
            gameStatusFader.GetComponent<Text>().text = "You win !";
            StartCoroutine(GameIsOverUI());
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles the pause menu. Both directions clear all menus and panels first, and
        // opening also loads the first menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
            {
                isPaused = false;
                pauseMenu.blocksRaycasts = false;

                UI_MenusSwitcher.instance.DisableEach();
                UI_PanelsHolder.instance.DisableEach();
            }
            else
            {
                isPaused = true;
                pauseMenu.blocksRaycasts = true;

                UI_MenusSwitcher.instance.DisableEach();
                UI_PanelsHolder.instance.DisableEach();
                UI_MenusSwitcher.instance.LoadFirstOne();
            }
        }

        if (isTiming)
        {
            // The tick loop starts on the first timed frame and the else branch stops it as soon
            // as isTiming goes false.
            if (!tickingClock.isPlaying)
            {
                tickingClock.Play();
            }

            // Both clocks move by the same delta, so with a 90 s limit, after 30 s the countdown
            // reads 60 and the elapsed time reads 30.
            maxPlayTime -= Time.deltaTime;
            currentTime += Time.deltaTime;

            maxPlayTimeTimer.DisplaysTime(maxPlayTime);
            currentTimeTimer.DisplaysTime(currentTime);

            if (maxPlayTime <= 0f)
            {
                // On timeout both displays are forced to zero, which hides any overshoot below
                // zero; e.g. 0.2 s left and a 0.5 s frame would give -0.3.
                currentTimeTimer.DisplaysTime(0f);
                maxPlayTimeTimer.DisplaysTime(0f);

                MakeLoseByOutofTime();
            }
        }
        else
        {
            if (tickingClock.isPlaying)
            {
                tickingClock.Stop();
            }
        }
    }
}
