/*
 * Checks one rule at a time behind the jobs: when endings count, how best times, stars and
 * progress are saved, who loses a life, how the fader and anchor animator move, which menu takes
 * clicks, how platforms move or stop, what plates accept and how a scene load is held. Most tests
 * set a component's public fields directly, then advance Host time and compare.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Play
{
    /// <summary>
    /// At 6 s the countdown is still running, so both endings are ignored; at 12 s the first call,
    /// a loss, stands and the later MakeWin changes nothing.
    /// </summary>
    [Fact]
    public void EndingsCountOnlyWhileTiming()
    {
        PlayerPrefs.SetString("CurrentLevel", "Level1");
        Load("Level1");
        Host.Run(6f);
        GameController.instance.MakeWin();
        GameController.instance.MakeLoseByOutOfLifes();
        Assert.Equal(new[] { "", "" }, new[] { Text("Reason"), Text("Status") });
        Host.Run(6f);
        GameController.instance.MakeLoseByOutOfLifes();
        GameController.instance.MakeWin();
        Assert.Equal(new[] { "Someone died", "You lose !" }, new[] { Text("Reason"), Text("Status") });
    }

    /// <summary>
    /// The saved 0.5 s beats this one-second run, so BestTime1 stays 0.5, shown as 00 : 00 beside
    /// 00 : 01.
    /// </summary>
    [Fact]
    public void BestTimeKeepsTheLowestAndStarsNeedStrictTimeAndEveryLaser()
    {
        PlayerPrefs.SetFloat("BestTime1", 0.5f);
        PlayerPrefs.SetInt("Progress", 2);
        GameController game = Started();
        Host.Run(1f);
        // A time equal to timeLineScore leaves the second star white; enabling the laser turns the
        // third yellow.
        game.timeLineScore = game.currentTime;
        Get<LaserGenerator>("LaserGenerator").EnableGenerator();
        game.MakeWin();
        Host.Run(12f);
        Assert.Equal(new[] { Yellow, White, Yellow }, new[] { "FirstStar", "SecondStar", "ThirdStar" }.Select(n => Get<Image>(n).color));
        Assert.Equal(new[] { "00 : 01", "00 : 00" }, new[] { Text("YourTime"), Text("BestTime") });
        Assert.Equal(new object[] { 0.5f, 2 }, new object[] { PlayerPrefs.GetFloat("BestTime1"), PlayerPrefs.GetInt("Progress") });

        PlayerPrefs.SetFloat("BestTime2", 100f);
        game = Started("Level2");
        Host.Run(1f);
        game.MakeLoseByOutofTime();
        Host.Run(12f);
        Assert.Equal(new[] { 0.5f, 100f }, new[] { PlayerPrefs.GetFloat("BestTime1"), PlayerPrefs.GetFloat("BestTime2") });
        // Neither winning Level1 nor losing Level2 lowers Progress 2 or touches the best times.
        Assert.Equal(2, PlayerPrefs.GetInt("Progress"));
    }

    [Fact]
    public void EachPlayerLosesItsOwnColoursLives()
    {
        Started();
        Assert.Equal(0.5f, Get<AudioSource>("RedPlayer").volume);
        // Red walks into the enemy at x -2; only red loses a life and timing goes on.
        Find("Enemy").transform.position = new Vector3(-2f, 0.5f, 0f);
        Hold(0.5f, KeyCode.LeftArrow);
        Assert.Equal(new[] { "03", "02" }, new[] { Text("BlueLifes"), Text("RedLifes") });
        Assert.True(GameController.instance.isTiming);
    }

    /// <summary>
    /// After 10/60 + 38/60 = 0.8 s at speed 1, alpha is 0.8, so the mid-fade FadeIn(5) was ignored;
    /// at speed 5 it would already be 1.
    /// </summary>
    [Fact]
    public void FaderStopsExactlyAtItsEndsAndKeepsTheFirstSpeed()
    {
        UI_Fader fader = new GameObject("Fader").AddComponent<UI_Fader>();
        fader.Alpha = 0f;
        fader.FadeIn(1f);
        Host.Run(10f / 60f);
        fader.FadeIn(5f);
        Host.Run(38f / 60f);
        Assert.Equal(0.8f, fader.Alpha, 3);
        Host.Run(14f / 60f);
        Assert.True(fader.Alpha == 1f && !fader.isFadingIn);
        fader.FadeIn(1f);
        // FadeOut stops the fade-in at once; 32/60 s at speed 2 is a drop of about 1.07, so alpha
        // lands exactly on 0.
        fader.FadeOut(2f);
        Assert.False(fader.isFadingIn);
        Host.Run(32f / 60f);
        Assert.True(fader.Alpha == 0f && !fader.isFadingOut);
    }

    [Fact]
    public void AnchorAnimatorEasesToItsTargetAndStops()
    {
        GameObject made = new GameObject("Anchor");
        made.AddComponent<RectTransform>();
        UI_AnchorAnimator animator = made.AddComponent<UI_AnchorAnimator>();
        animator.SetPos(new Vector2(0f, -200f));
        animator.MoveBy(5f, new Vector2(0f, 200f));
        // Moving from y -200 by +200, it is between -30 and 0 after 1 s and still moving, and
        // within 0.01 of the origin, stopped, after 4 s.
        Host.Run(1f);
        Assert.True(animator.isPerformingMovement);
        Assert.True(animator.rect.anchoredPosition.y > -30f && animator.rect.anchoredPosition.y < 0f);
        Host.Run(3f);
        Assert.False(animator.isPerformingMovement);
        Assert.True(animator.rect.anchoredPosition.magnitude < 0.01f);
    }

    [Fact]
    public void OnePanelAndOneMenuTakeClicksAtATime()
    {
        Menu();
        Click("Settings");
        Assert.Equal(new[] { false, false, true }, new[] { "MenuMain", "MenuLevels", "MenuSettings" }.Select(n => Get<CanvasGroup>(n).blocksRaycasts));
        Click("Audio");
        // Quality closes Audio; clicking Quality again keeps it open rather than toggling.
        Click("Quality");
        Assert.False(Get<CanvasGroup>("AudioPanel").blocksRaycasts);
        Assert.Equal("QualityPanel", UI_PanelsHolder.instance.current.name);
        Click("Quality");
        Assert.True(Reachable("QualityLevel"));
        Click("QualityClose");
        Assert.Null(UI_PanelsHolder.instance.current);
        Host.Run(3f);
        Assert.Equal(-500f, Find("QualityPanel").GetComponent<RectTransform>().anchoredPosition.y, 0);
    }

    [Fact]
    public void FrozenOrStoppedPlatformsStandStill()
    {
        Load("Level1");
        Host.Run(0.5f);
        // Each type has its own stop field; set, positions stay unchanged for a second.
        Get<PlateformHorizontal>("PlatformHorizontal").shouldMove = false;
        Get<move_wait>("PlatformWait").isFrozen = true;
        Get<MovingPlateform>("PlatformMoving").isFroze = true;
        string[] names = { "PlatformHorizontal", "PlatformWait", "PlatformMoving" };
        string[] before = names.Select(n => Find(n).transform.position.ToString()).ToArray();
        Host.Run(1f);
        Assert.Equal(before, names.Select(n => Find(n).transform.position.ToString()));
    }

    [Fact]
    public void MoveWaitTravelsAlongEachTypeAndBack()
    {
        Load("Level1");
        move_wait wait = Get<move_wait>("PlatformWait");
        // From (22, 5) at speed 1, each type reaches the point 2 units away within 2.5 s and is
        // back 3 s later; the Vector2 cast ignores z.
        foreach ((move_wait.move_type type, Vector3 far) in new[] { (move_wait.move_type.MOVE_UP, new Vector3(22f, 7f, 0f)),
            (move_wait.move_type.MOVE_DOWN, new Vector3(22f, 3f, 0f)), (move_wait.move_type.MOVE_LEFT, new Vector3(20f, 5f, 0f)) })
        {
            wait.transform.position = new Vector3(22f, 5f, 0f);
            (wait.type, wait.speed) = (type, 1f);
            Host.Run(2.5f);
            Assert.True(((Vector2)(wait.transform.position - far)).magnitude < 0.05f, type + " " + wait.transform.position);
            Host.Run(3f);
            Assert.True(((Vector2)(wait.transform.position - new Vector3(22f, 5f, 0f))).magnitude < 0.05f, type + " " + wait.transform.position);
            Host.Run(1f);
        }
    }

    [Fact]
    public void MovingPlateformTranslatesOnceByItsType()
    {
        Load("Level1");
        MovingPlateform moving = Get<MovingPlateform>("PlatformMoving");
        (moving.direction, moving.plateformSpeed) = (new Vector3(1f, 1f, 0f), 3f);
        Host.Run(1f);
        Assert.Equal(new Vector3(41f, 5f, 0f).ToString(), moving.transform.position.ToString());
        moving.type = MovingPlateform.PlateformType.verticalTranslation;
        Host.Run(1f);
        Assert.Equal(new Vector3(41f, 8f, 0f).ToString(), moving.transform.position.ToString());
        moving.type = MovingPlateform.PlateformType.freeTranslation;
        Host.Run(1f);
        Assert.Equal(new Vector3(44f, 11f, 0f).ToString(), moving.transform.position.ToString());
    }

    [Fact]
    public void RotationPlatformSwingsBetweenItsLimits()
    {
        Load("Level1");
        rotation_platforme spin = Get<rotation_platforme>("PlatformSpin");
        (spin.type, spin.min_rotation, spin.max_rotation, spin.speed) = (rotation_platforme.PlateformeType.LIMIT_MOVE, 10f, 40f, 1f);
        Host.Run(1f);
        float low = 360f, high = 0f;
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
            (low, high) = (System.Math.Min(low, spin.transform.eulerAngles.z), System.Math.Max(high, spin.transform.eulerAngles.z));
        }
        Assert.Equal(new[] { 9f, 41f }, new[] { low, high });
    }

    [Fact]
    public void PlatesTakeOnlyPlayersAndBoxesAndCanInvert()
    {
        Started();
        // An untagged box on the door plate does not count; disableOnPush changes the door on the
        // next frame.
        Find("Box").tag = "Untagged";
        Find("Box").transform.position = new Vector3(5f, 0.5f, 0f);
        Host.Run(0.2f);
        Assert.False(Find("Door").activeInHierarchy);
        Get<ButtonDisableObject>("PlateDoor").disableOnPush = true;
        Host.Frame();
        Assert.True(Find("Door").activeInHierarchy);
        Find("Box").tag = "Box";
        Find("Box").transform.position = new Vector3(14f, 0.5f, 0f);
        Get<ButtonTriggerPlateform>("PlateFreeze").plateformToActOn = Find("PlatformWait").transform;
        Get<SwitchTriggerPlateform>("SwitchFreeze").plateformToActOn = Find("PlatformHorizontal").transform;
        Host.Run(0.2f);
        // Moving the box from the plate to the switch at x 17 unfreezes PlatformWait and freezes
        // PlatformHorizontal.
        Assert.True(Get<move_wait>("PlatformWait").isFrozen);
        Find("Box").transform.position = new Vector3(17f, 0.5f, 0f);
        Host.Run(0.2f);
        Assert.False(Get<move_wait>("PlatformWait").isFrozen);
        Assert.True(Get<PlateformHorizontal>("PlatformHorizontal").isFrozen);
    }

    [Fact]
    public void SceneLoaderHoldsAtNinetyPercentUntilAllowed()
    {
        Load("LoadScene");
        SceneLoader loader = new GameObject("Holder").AddComponent<SceneLoader>();
        // With false, the load waits: canLoad is true but the scene unchanged until
        // allowSceneActivation is set.
        loader.LoadAsync("MainMenu", false);
        Host.Run(0.5f);
        Assert.True(loader.canLoad);
        Assert.Equal("LoadScene", Host.scene);
        loader.async.allowSceneActivation = true;
        Host.Run(0.1f);
        Assert.Equal("MainMenu", Host.scene);
    }
}
