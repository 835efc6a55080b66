// One test for each job the scripts offer, played on the example's own scenes as typed commands,
// then tests of the rules that the jobs rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        Time.timeScale = 1;
        OpenMenu.counter_ = 0;
        GameManager.fixTime = false;
        AudioListener.volume = 1;
        Application.quitRequested = false;
        Cursor.lockState = CursorLockMode.Locked;
        SwapController.duality = SwapController.switch_camera_ = false;
        Example.Boot();
    }

    static string Run(string line) => Example.Run(line);
    /// <summary>
    /// The click frame plus 410 frames, 8.2 s of game time, take the level past its intro without
    /// pressing q.
    /// </summary>
    static void AfterIntro() { Run("click PlayGame"); Run("410"); }
    /// <summary>
    /// Sylvie starts 6 units left of Gromm, at the respawn points. After switching to her, 1.2 s of
    /// walking right brings her box into his trigger.
    /// </summary>
    static void Join() { AfterIntro(); Run("q"); Run("60 right"); Assert.True(SwapController.duality); }
    static Vector3 At(GameObject go) => go.transform.position;
    static Rigidbody Body(GameObject go) => go.GetComponent<Rigidbody>();
    /// <summary>
    /// A bool the scripts never set reads as false.
    /// </summary>
    static bool On(GameObject model, string name) => model.GetComponent<Animator>().bools.GetValueOrDefault(name);

    [Fact]
    public void MainMenuFreesTheCursorIgnoresEscapeAndPlaysTheLevel()
    {
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Escape in the main menu queues no scene and leaves time running.
        Assert.StartsWith("scenes 0 active 0 | time 1 |", Run("escape"));
        Assert.StartsWith("scenes 2 active 2", Run("click PlayGame"));
    }

    [Fact]
    public void MainMenuQuitAsksTheEngineToQuit()
    {
        Run("click CloseGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void IntroHoldsTheShotIgnoresQThenHandsOverToGromm()
    {
        Run("click PlayGame");
        Run("390 q");
        Assert.Equal("(-25.68, 4.69, -21.65)", At(Example.cameraController.gameObject).ToString());
        Assert.False(Example.gromm.activeSelf || Example.sylvie.activeSelf);
        Assert.True(Example.introGromm && Example.introSylvie);
        // Holding q through the 390 frames pressed it only in the first of them. This is a fresh
        // press.
        Run("q");
        Assert.Equal(1, Example.cameraController.move_cam_);
        Run("20");
        Assert.False(Example.introGromm || Example.introSylvie);
        Assert.True(Example.gromm.activeSelf && Example.sylvie.activeSelf && Example.player.Gromm);
        Assert.Contains("control Gromm", Run("1"));
    }

    [Fact]
    public void LevelStartPutsTheGolemsAtTheRespawnPoints()
    {
        Run("click PlayGame");
        var corruption = Object.FindObjectOfType<Corruption_Script>();
        Assert.Equal(At(corruption.respawn_big_golem_.gameObject), At(Example.gromm));
        Assert.Equal(At(corruption.respawn_little_golem_.gameObject), At(Example.sylvie));
    }

    [Fact]
    public void WalkingPushesTheControlledGolemOnTheGroundAndLessInTheAir()
    {
        AfterIntro();
        var sylvieAt = At(Example.sylvie);
        Run("2 right"); // the push of the first frame's input comes in the second frame
        // The walk force goes into the body's acceleration and is spent in the next physics step:
        // 50 × 0.02 = 1.0, then drag 6 scales it by 1 - 6 × 0.02 = 0.88.
        Assert.Equal(50 * 0.02f * (1 - 6 * 0.02f), Body(Example.gromm).velocity.x, 3);
        Assert.Equal(6, Body(Example.gromm).drag);
        Assert.Equal(sylvieAt, At(Example.sylvie));
        Run("w");
        Run("5");
        // Clearing the speed from the ground run lets the push in the air be measured alone: 50 ×
        // 0.1 × 0.02 × (1 - 3 × 0.02) = 0.094.
        Body(Example.gromm).velocity.x = 0;
        Run("2 right");
        Assert.Equal(50 * 0.1f * 0.02f * (1 - 3 * 0.02f), Body(Example.gromm).velocity.x, 3);
        Assert.Equal(3, Body(Example.gromm).drag);
        Run("50");
        Run("q");
        Run("1");
        Run("2 left");
        // Sylvie's push is 80, so -80 × 0.02 × 0.88 = -1.408.
        Assert.Equal(-80 * 0.02f * (1 - 6 * 0.02f), Body(Example.sylvie).velocity.x, 3);
        Assert.Equal(0, At(Example.gromm).z + At(Example.sylvie).z);
    }

    [Fact]
    public void JumpingLeavesTheGroundOnceAndNotInTheAir()
    {
        AfterIntro();
        Run("w");
        // The jump impulse is added in Update, after that frame's physics step, so the full 15 is
        // still there when the frame ends.
        Assert.Equal(15, Body(Example.gromm).velocity.y, 3);
        Run("5");
        var rising = Body(Example.gromm).velocity.y;
        Run("w");
        // A second w in the air adds nothing, so only gravity has acted since.
        Assert.True(Body(Example.gromm).velocity.y < rising);
        Run("100 q");
        Run("w");
        Assert.Equal(28, Body(Example.sylvie).velocity.y, 3);
    }

    [Fact]
    public void SwitchingHandsControlOverAndOnlyGrommTurns()
    {
        AfterIntro();
        Run("10 left");
        // eulerAngles gives values from 0 to 360, so facing left reads as a yaw of 180.
        Assert.Equal(180, Example.gromm.transform.rotation.eulerAngles.y, 2);
        Run("10 right");
        // Back at yaw 0, forward is (0, 0, 1).
        Assert.Equal(1, Example.gromm.transform.forward.z, 3);
        Run("q");
        Assert.Contains("control Sylvi", Run("1"));
        Assert.Equal(2, Example.cameraController.move_cam_);
        Run("10 left");
        // Sylvie walking left does not turn Gromm.
        Assert.Equal(1, Example.gromm.transform.forward.z, 3);
        Run("q");
        Assert.Contains("control Gromm", Run("1"));
    }

    [Fact]
    public void CameraFollowsTheControlledGolemAfterTheDelay()
    {
        AfterIntro();
        Run("100");
        var camera = Example.cameraController.gameObject;
        // With zero digits of precision, the two are equal once rounded to whole units.
        Assert.Equal(At(Example.gromm).x, At(camera).x, 0);
        Run("q");
        Run("30");
        // After 0.6 s the camera still trails Sylvie by more than 2 units.
        Assert.True(At(camera).x - At(Example.sylvie).x > 2);
        Run("120");
        Assert.Equal(At(Example.sylvie).x, At(camera).x, 0);
    }

    [Fact]
    public void SylvieJoinsGrommIgnoresQAndSplitsOnSpace()
    {
        Join();
        Assert.False(Example.sylvie.activeSelf || Example.golemSolo.activeSelf);
        Assert.True(Example.golemMontado.activeSelf && Example.player.Gromm);
        var rotation = Example.gromm.GetComponent<PlayerRotation>();
        var turning = rotation.big_golem_;
        Run("q");
        // Comparing tuples checks both at once: q while joined neither moves the camera nor flips
        // big_golem_.
        Assert.Equal((1, turning), (Example.cameraController.move_cam_, rotation.big_golem_));
        Assert.Contains("control Gromm joined", Run("1"));
        Run("space");
        // On the split, Sylvie appears at Ptracking, 6 units behind Gromm's feet and 1 up.
        Assert.Equal(At(Example.ptracking), At(Example.sylvie));
        Assert.True(Example.sylvie.activeSelf && Body(Example.sylvie).velocity.y > 20);
        Assert.Contains("control Sylvi", Run("2"));
        Assert.Equal(2, Example.cameraController.move_cam_);
    }

    [Fact]
    public void GrommWalkingIntoSylvieDoesNotJoinThem()
    {
        AfterIntro();
        Run("60 left");
        Assert.True(At(Example.gromm).x < At(Example.sylvie).x);
        Assert.False(SwapController.duality);
    }

    [Fact]
    public void AnimatorsShowTheControlledGolemAndTheOtherIdlesThenSulks()
    {
        AfterIntro();
        Assert.True(On(Example.golemSolo, "grommIdle") && On(Example.sylvie, "sylvIdle"));
        Run("2 right");
        Assert.True(On(Example.golemSolo, "grommWalk"));
        Run("w");
        Run("2");
        Assert.True(On(Example.golemSolo, "grommJump") && !On(Example.golemSolo, "grommWalk"));
        Run("200");
        Assert.True(On(Example.sylvie, "sylvSad") && !On(Example.sylvie, "sylvIdle"));
        Run("q");
        Run("60 right");
        Assert.True(On(Example.golemMontado, "grommWalk"));
    }

    [Fact]
    public void TurretFiresAfterItsCadenceAlongItsForward()
    {
        Run("click PlayGame");
        Run("98");
        // 98 frames are 1.96 s, short of the cadence of 2.
        Assert.Empty(Object.FindObjectsOfType<BasicBulletMove>());
        Run("5");
        var first = Object.FindObjectOfType<BasicBulletMove>().gameObject;
        var from = At(first);
        Run("50");
        // 50 frames are 1 s. At speed 10 along the turret's forward, -x, the bullet moves 10
        // units, and with no Rigidbody it never falls.
        Assert.Equal(from.x - 10, At(first).x, 1);
        Assert.Equal(from.y, At(first).y, 3);
        Assert.Equal(from.z, At(first).z, 3);
        Run("250"); // its 5 seconds are up while the golems are still hidden
        Assert.False(first);
        // Bullets travel toward -x from x 30, so the one with the largest x is the newest.
        var newest = Object.FindObjectsOfType<BasicBulletMove>().OrderBy(b => b.transform.position.x).Last().gameObject;
        Run("75"); // it hits Gromm, well before its timer
        Assert.False(newest);
    }

    [Fact]
    public void GoalNeedsBothGolemsAndThenLoadsTheMainMenu()
    {
        Join();
        Run("380 right");
        // While Sylvie rides hidden, only Gromm is at the goal, so the level stays loaded.
        Assert.StartsWith("scenes 2 active 2", Run("1"));
        Run("space");
        Assert.StartsWith("scenes 0 active 0", Run("1"));
    }

    [Fact]
    public void HudShowsTheLives()
    {
        Run("click PlayGame");
        Assert.EndsWith("lives 3", Run("1"));
        Example.deadController.lifes = 2;
        // The count is set directly, and the HUD shows it after one more frame.
        Assert.EndsWith("lives 2", Run("m"));
    }

    [Fact]
    public void PauseFreezesOnceResumesAndReturnsToTheMainMenu()
    {
        AfterIntro();
        var grommAt = At(Example.gromm);
        // The pause menu loads over the level without replacing it, stops time and frees the
        // cursor.
        Assert.StartsWith("scenes 2,3 active 2 | time 0 | cursor None", Run("escape"));
        Run("20 right");
        // With timeScale 0 the frame skips FixedUpdate and the physics step, and deltaTime is 0,
        // so holding right moves nothing.
        Assert.Equal(grommAt, At(Example.gromm));
        Run("escape");
        // A second escape leaves exactly one pause menu.
        Assert.Single(Object.FindObjectsOfType<EscapeMenu>());
        Assert.StartsWith("scenes 2 active 2 | time 1 | cursor Locked", Run("click ResumeGame"));
        Run("escape");
        Assert.StartsWith("scenes 0 active 0 | time 1", Run("click ReturnToMainMenu"));
    }

    [Fact]
    public void OptionsShowAndSetTheVolumeThenGoBack()
    {
        // The volume is set before the level so that the slider can show a value already in force
        // when the options open.
        AudioListener.volume = 0.6f;
        AfterIntro();
        Run("escape");
        var pause = Object.FindObjectOfType<EscapeMenu>();
        // Run finds a public method named OptionsMenu by name. The OptionsMenu class sits on an
        // inactive object and is not searched.
        Run("click OptionsMenu");
        var options = pause.optionsMenu_.GetComponent<OptionsMenu>();
        Assert.False(pause.gameObject.activeSelf);
        Assert.Equal(0.6f, options.VolumeBar1.value);
        Run("slide 0.25");
        // One slide sets both the GameManager's master volume and the listener's.
        Assert.Equal((0.25f, 0.25f), (options.GM_.masterVolume_, AudioListener.volume));
        Run("click GoBack");
        Assert.True(pause.gameObject.activeSelf && !options.gameObject.activeSelf);
    }
}
