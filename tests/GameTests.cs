/*
 * Drives GameGUI and the brake zones through the example host and reads back what each Repaint
 * drew, the PlayerPrefs, game time, the scene-load requests and the captured ad lines. The
 * constructor resets the static engine state that earlier tests leave behind, then loads the
 * scene. Every test then calls Host methods in order, as frames, and asserts after them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from fresh PlayerPrefs and a fresh level scene, loaded by the example host, and
// drives the scripts through the host's frames. Clicks at the dialogs' buttons: the first column at
// x 500, the second at 900 (failed dialog: 600), the third at 1300 (failed dialog: 1100), all at y 600.
public class GameTests : IDisposable
{
    /// <summary>
    /// Kept so that Dispose can put the real console back.
    /// </summary>
    readonly TextWriter standardOut = Console.Out;
    readonly StringWriter console = new StringWriter();

    public GameTests()
    {
        // Redirected before the scene loads, so AdRequests also counts the ad lines written while
        // the scene loads.
        Console.SetOut(console);
        PlayerPrefs.DeleteAll();
        // LoadLevelScene resets timeSinceLevelLoad but not Time.time, so this is reset here.
        Time.time = 0;
        Time.timeScale = 1;
        Application.levelToLoad = null;
        Controller2.woodfall = 0;
        Rewarded.show = false;
        Gizmos.cubes.Clear();
        Host.ended = false;
        Host.LoadLevelScene();
    }

    public void Dispose()
    {
        Console.SetOut(standardOut);
    }

    // What the last Repaint pass drew, a word each: a texture's name or a box's label.
    static string[] Drawn()
    {
        // A button entry is "name rect", so its first word is the texture name, and "Time:  04:49"
        // becomes "Time:".
        return GUI.drawn.Select(item => item.Split(' ')[0]).ToArray();
    }

    // What the last Repaint pass drew after the HUD's nine items: the dialog.
    static string[] Dialog()
    {
        // Nine is the default-steering HUD count asserted in the first test, so this holds only
        // while Steering is unset.
        return Drawn().Skip(9).ToArray();
    }

    int AdRequests(string request)
    {
        // Trim drops a trailing '\r', so each line counts on either line ending.
        return console.ToString().Split('\n').Count(line => line.Trim() == "ad: " + request);
    }

    static void Complete()
    {
        Host.Trigger("levelcomplete");
        // One second, because the success dialog only appears that long after the trigger.
        Host.Wait(1);
    }

    [Fact]
    public void HudDrawsTheControlsWithTheirTexturesAndTheButtonSteeringOnlyWhenChosen()
    {
        Host.Frame();
        Assert.Equal(34, GameGUI.instance.labels.fontSize);
        Assert.Equal(new[] { "accel-off", "reverse-off", "horn", "hdn", "time", "time", "pause-off", "Chances:", "Time:" }, Drawn());
        Assert.Equal("Horn-Hover", GameGUI.instance.Horn.hover.background.name);
        Assert.NotNull(GameGUI.instance.breaksound);
        Assert.Equal(1, AdRequests("ShowBannerAtTop"));

        PlayerPrefs.SetString("Steering", "button");
        Host.Frame();
        Assert.Equal(new[] { "accel-off", "reverse-off", "left-off", "Right-off", "horn", "hdn" }, Drawn().Take(6));
    }

    [Fact]
    public void CountdownShowsTheTimeLeftAndFailsTheLevelWhenItRunsOut()
    {
        Host.Frame();
        Host.Wait(10);
        // 10 s in, the label shows 289 seconds: 289 / 60 = 4 and 289 % 60 = 49.
        Assert.Contains("Time:  04:49", GUI.drawn);
        Assert.Contains("Chances:  5", GUI.drawn);
        Assert.Empty(Dialog());

        Host.Wait(290);
        // Skip(6), not Dialog(), because once time runs out the Chances and Time boxes are not
        // drawn.
        Assert.Equal(new[] { "pause-off", "failed-frame", "restart-btn-off", "main-menu-btn-off" }, Drawn().Skip(6));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OnlyTheLevelCompleteTriggerShowsTheSuccessDialogOneSecondLater()
    {
        Host.Frame();
        Host.Trigger("Untagged");
        // Two seconds is longer than the success delay, so nothing is waiting to show.
        Host.Wait(2);
        Assert.Empty(Dialog());

        Host.Trigger("levelcomplete");
        Host.Wait(0.5f);
        Assert.Empty(Dialog());
        // The half-second steps show the Invoke is due at exactly 1 s, since RunDueInvokes runs
        // calls whose time is at most Time.time.
        Host.Wait(0.5f);
        Assert.Equal(new[] { "level-cmplted-frame", "main-menu-btn-off", "restart-btn-off", "next-btn-off" }, Dialog());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CompletionUnlocksTheNextLevelAndAwardsTheWoodOncePerSceneLoad()
    {
        PlayerPrefs.SetInt("level", 3);
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        PlayerPrefs.SetInt("TOTALCOINS", 10);
        Controller2.woodfall = 7;
        Complete();
        Host.Wait(1);
        // The later waits prove the award isn't repeated: 10 + 7 = 17.
        Host.Wait(1);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(17, PlayerPrefs.GetInt("TOTALCOINS"));

        // The reload by name, which clears the Invokes. Completing again adds 7 more (24), and
        // level 1 leaves UnlockedLevel at 4.
        Assert.Equal("Gameplay", Host.Frame((900, 600)));
        PlayerPrefs.SetInt("level", 1);
        Complete();
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(24, PlayerPrefs.GetInt("TOTALCOINS"));
    }

    [Fact]
    public void NextRaisesTheLevelAndReloadsTheSceneUntilLevelEightGoesToTheMenu()
    {
        PlayerPrefs.SetInt("level", 3);
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        Complete();
        // Next requests index 1, and the host reloads the scene: level 3 becomes 4.
        Assert.Equal(1, Host.Frame((500, 600)));
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));

        PlayerPrefs.SetInt("level", 8);
        Complete();
        // At level 8 the request is scene 0, so the host sets ended, and level stays 8.
        Assert.Equal(0, Host.Frame((500, 600)));
        Assert.Equal(8, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void CrashAfterCompletionKeepsTheSuccessDialogAndItsButtons()
    {
        Complete();
        GameGUI.instance.Crashed();
        Host.Wait(0.1f);
        Assert.Equal(new[] { "level-cmplted-frame", "main-menu-btn-off", "restart-btn-off", "next-btn-off" }, Dialog());
        Assert.Equal(0, Host.Frame((1300, 600)));
    }

    [Fact]
    public void CrashShowsTheFailedDialogWhoseButtonsRestartOrLeave()
    {
        Host.Frame();
        GameGUI.instance.Crashed();
        Host.Frame();
        Assert.Equal(new[] { "failed-frame", "restart-btn-off", "main-menu-btn-off" }, Dialog());
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        // Only checks that an interstitial was asked for, not how many times.
        Assert.NotEqual(0, AdRequests("ShowInterstitial"));

        // The restart button reloads the scene, and timeScale is back to 1.
        Assert.Equal("Gameplay", Host.Frame((600, 600)));
        Assert.Equal(1, Time.timeScale);
        Host.Wait(1);
        Assert.True(Rewarded.show);
        GameGUI.instance.Crashed();
        Assert.Equal(0, Host.Frame((1100, 600)));
    }

    [Fact]
    public void PauseStopsTimeAsksForItsAdOnceAndResumeStartsTimeAgain()
    {
        Host.Frame();
        // (100, 60) falls inside the pause button.
        Host.Frame((100, 60));
        Assert.Equal(new[] { "pause-menu-frame", "resume-btn-off", "restart-btn-off", "main-menu-btn-off" }, Dialog());
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);

        Host.Frame((500, 600));
        Assert.Empty(Dialog());
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);

        Host.Frame((100, 60));
        // Two pauses, one ShowUnityAdd request.
        Assert.Equal(1, AdRequests("ShowUnityAdd"));
        Assert.Equal("Gameplay", Host.Frame((900, 600)));
    }

    [Fact]
    public void DelayAsksForTheRewardedVideo()
    {
        // Called by name through reflection, as GameGUI's method may be private.
        Host.Send(Host.gui, "delay");
        Assert.True(Rewarded.show);
    }

    [Fact]
    public void BrakeZoneGizmosAreRedCubesInEachZonesOwnSpaceAndNeedABoxCollider()
    {
        // Corner (2, 1, 3) is scaled to (4, 1, 3), turned 90° about y to (3, 1, -4), then moved by
        // (10, 0, 5) to (13, 1, 1).
        Host.AddZone(new Vector3(10, 0, 5), 90, new Vector3(4, 2, 6)).localScale = new Vector3(2, 1, 1);
        Host.zones.SendMessage("OnDrawGizmos");
        var cube = Assert.Single(Gizmos.cubes);
        Assert.Equal("RGBA(1.000, 0.000, 0.000, 0.250)", cube.color.ToString());
        Assert.Equal("(4.00, 2.00, 6.00)", cube.size.ToString());
        Assert.Equal("(10.00, 0.00, 5.00)", cube.matrix.MultiplyPoint(cube.center).ToString());
        Assert.Equal("(13.00, 1.00, 1.00)", cube.matrix.MultiplyPoint(new Vector3(2, 1, 3)).ToString());

        Host.AddZone(Vector3.zero, 0, null);
        // Called without Host.Send's guard, and DoNotWrapExceptions lets the script's
        // NullReferenceException reach the assert unwrapped.
        Assert.Throws<NullReferenceException>(() => Host.zones.SendMessage("OnDrawGizmos"));
    }
}
