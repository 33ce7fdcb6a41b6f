/*
 * Checks each job end to end: every test gets a freshly built level, feeds it typed lines through
 * Level.Run and asserts positions, sprites, sounds, timer text or the loaded scene. The helpers
 * return raw values where Level's report formats text, and RuleTests reuses them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using static Level;

// The stand-in's statics are shared, so no two tests run at once
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One short test a job of ../shared/JOBS.md, each on the example's level and typed input
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each one starts from a rebuilt level with time,
    /// input and lastLoaded reset.
    /// </summary>
    public JobTests() => Level.Build();

    public static Vector3 At(string name) => GameObject.Find(name).transform.position;

    public static void Run(params string[] lines)
    {
        // Lines run one after another, so a button kept on the next line stays held rather than
        // being pressed again.
        foreach (string line in lines) Level.Run(line);
    }

    // Grabs both dials and pumps them against each other until the character is in the goal
    public static void Drive() => Run("L1 R1", "L1 R1 LeftJoystickVertical=1 RightJoystickVertical=-1",
        "L1 R1 LeftJoystickVertical=-1 RightJoystickVertical=1", "L1 R1 LeftJoystickVertical=1 RightJoystickVertical=-1");

    [Fact]
    public void SticksMoveTheHandsByATenthOfTheScreen()
    {
        Run("LeftJoystickHorizontal=1 LeftJoystickVertical=1 RightJoystickHorizontal=-0.5 RightJoystickVertical=-1");
        // A full push moves a hand a tenth of the screen, with up lowering y: 768+192=960 and
        // 400-108=292. The right hand's -0.5 and -1 give 1152-96=1056 and 400+108=508.
        Assert.Equal((960f, 292f), (At("Hand Left").x, At("Hand Left").y));
        Assert.Equal((1056f, 508f), (At("Hand Right").x, At("Hand Right").y));
        // With no input the hand goes back to its rest spot, so its position follows the stick
        // each step rather than adding up.
        Run("");
        Assert.Equal((768f, 400f), (At("Hand Left").x, At("Hand Left").y));
    }

    [Fact]
    public void HoldingL1OnTheDialLocksTheHandSidewaysAndDragsTheDial()
    {
        Run("L1", "L1 LeftJoystickVertical=1", "L1 LeftJoystickVertical=1 LeftJoystickHorizontal=1");
        Assert.Equal((768f, 292f), (At("Hand Left").x, At("Hand Left").y));
        Assert.Equal(292f, At("Left Dial").y);
        Assert.Equal("Hand Closed", SpriteOf("Hand Left"));

        // Once let go, sideways moves the hand again, while the dial keeps the height it was
        // dragged to.
        Run("LeftJoystickVertical=1", "LeftJoystickHorizontal=1");
        Assert.Equal(960f, At("Hand Left").x);
        Assert.Equal(292f, At("Left Dial").y);
        Assert.Equal("Hand Open", SpriteOf("Hand Left"));
    }

    [Fact]
    public void PumpingADialDrivesTheCharacterAndTheCameraFollows()
    {
        Run("L1 R1", "L1 R1 LeftJoystickVertical=1");
        // With the left dial 108 above centre and the right at centre, one 0.02 s step at
        // multiplier 1 moves 108 × 0.02 = 2.16 along +z.
        Assert.Equal(108f, Of<MainControl>("Main Camera").moveAmount);
        Vector3 player = At("ThirdPersonController");
        Assert.Equal(2.16f, player.z, 3);
        Assert.Equal(player.z - 14, At("Main Camera").z, 3);
        Assert.Equal(player.y + 10.9f, At("Main Camera").y, 3);
    }

    [Fact]
    public void HoldingL2OnTheLeftSignalTurnsLeftUntilLetGo()
    {
        Run("LeftJoystickHorizontal=-1", "10 LeftJoystickHorizontal=-1 L2", "L2");
        // The numbers fit a turn that grows by 0.1 in each of the 11 steps L2 is held:
        // 0.1+0.2+…+1.1 = 6.6.
        Assert.Equal(-1.1f, Of<MainControl>("Main Camera").turnAmount, 3);
        Assert.Equal(-6.6f, Of<ThirdPersonCharacter>("ThirdPersonController").heading, 3);
        Assert.Equal(576f, At("Hand Left").x); //Held still on the signal though the stick is centred
        Assert.True(Of<AudioSource>("Left Signal").isPlaying);
        Assert.True(Of<Animator>("Left Signal Light").GetBool("animOn"));
        Assert.Equal("Signal Down", SpriteOf("Left Signal"));

        Run("LeftJoystickHorizontal=-1");
        // Letting go zeroes the turn but keeps the heading already reached.
        Assert.Equal(0f, Of<MainControl>("Main Camera").turnAmount);
        Assert.Equal(-6.6f, Of<ThirdPersonCharacter>("ThirdPersonController").heading, 3);
        Assert.False(Of<AudioSource>("Left Signal").isPlaying);
        Assert.False(Of<Animator>("Left Signal Light").GetBool("animOn"));
        Assert.Equal("Signal Up", SpriteOf("Left Signal"));
    }

    [Fact]
    public void ThePressOfEitherHandOnReverseFlipsTheDirection()
    {
        Run("LeftJoystickHorizontal=1", "LeftJoystickHorizontal=1 L2");
        Assert.Equal(-1f, Of<ThirdPersonCharacter>("ThirdPersonController").m_MoveSpeedMultiplier);
        Assert.Equal("Reverse Down", SpriteOf("Reverse Button"));
        Assert.True(Of<AudioSource>("Reverse Button").isPlaying);

        // The first line of each pair carries the hand over Reverse, since a hand returns to rest
        // on any line without its axis.
        Run("RightJoystickHorizontal=-1", "RightJoystickHorizontal=-1 R2");
        Assert.Equal(1f, Of<ThirdPersonCharacter>("ThirdPersonController").m_MoveSpeedMultiplier);
        Assert.Equal("Reverse Up", SpriteOf("Reverse Button"));
        Assert.False(Of<AudioSource>("Reverse Button").isPlaying);

        // A press counts once in a frame of two physics steps, and still counts after a frame of none
        Run("RightJoystickHorizontal=-1");
        // Run cleared the held buttons, so R2 is added afterwards and is down only in the frame
        // stepped directly.
        Input.held.Add("R2");
        Engine.Step(2);
        Assert.Equal(-1f, Of<ThirdPersonCharacter>("ThirdPersonController").m_MoveSpeedMultiplier);
        Run("RightJoystickHorizontal=-1");
        Input.held.Add("R2");
        // A frame with no physics step runs only Update and LateUpdate; the flip is expected to
        // show after the next line.
        Engine.Step(0);
        Run("RightJoystickHorizontal=-1");
        Assert.Equal(1f, Of<ThirdPersonCharacter>("ThirdPersonController").m_MoveSpeedMultiplier);
    }

    [Fact]
    public void TheTimerShowsMinutesAndSeconds()
    {
        Run("6285"); //125.7 s
        // 125.7 s is 2 min 5.7 s; the fraction is dropped and the seconds take two digits.
        Assert.Equal("2:05", Of<MainControl>("Main Camera").timerText.text);
    }

    [Fact]
    public void BumpingAConeAddsTenSecondsHonksAndShakesTheCamera()
    {
        Run("L1 R1", "L1 R1 LeftJoystickVertical=0.5 RightJoystickVertical=-0.5");
        // Half pushes reach 4.32 after one step, which leaves 0.68 to Cone 1 at z 5, under the 1
        // needed, so they collide.
        Assert.Equal(4.32f, At("ThirdPersonController").z, 3);
        Assert.True(Of<AudioSource>("Cone 1").isPlaying);

        Run("40");
        // The 42 steps make 0.84 s, plus the cone's 10 s, shown as 0:10.
        Assert.Equal("0:10", Of<MainControl>("Main Camera").timerText.text);
        Assert.NotEqual(4.32f - 14, At("Main Camera").z, 3);
        Run("15");
        Assert.Equal(4.32f - 14, At("Main Camera").z, 3);
    }

    [Fact]
    public void ReachingTheGoalSoonLoadsTheFastestResults()
    {
        Drive();
        // Scene 5 is expected after only the four steps of Drive.
        Assert.Equal(5, SceneManager.lastLoaded);
    }

    [Fact]
    public void StartLoadsTheSceneOfSceneCount()
    {
        Of<SceneSwapper>("Scene Swapper").sceneCount = 3;
        // Here Start is a button held for one step, not a count or an axis.
        Run("Start");
        Assert.Equal(3, SceneManager.lastLoaded);
    }
}
