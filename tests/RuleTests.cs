/*
 * Checks the rules the jobs rest on, one script at a time, each on a freshly built level driven by
 * typed lines: the time bands that choose the results scene, cones counting once and only for the
 * player, how the two dials weigh the drive, the signals, the dials and Reverse.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using static JobTests;
using static Level;

// The rules that the jobs rest on, grouped by script
public class RuleTests
{
    public RuleTests() => Level.Build();

    /// <summary>
    /// Steps are 0.02 s, so 8990 and 9010 idle steps put the finish just under and over 180 s
    /// (179.8 and 180.2 s, plus Drive's 0.08 s), and 36100 steps make 722 s.
    /// </summary>
    [Theory]
    [InlineData(8990, false, 5)]
    [InlineData(9010, false, 6)]
    [InlineData(8600, true, 6)] //172 s and a cone's 10 s
    [InlineData(36100, false, 9)]
    public void GoalLoadsTheResultsSceneOfTheTimeBand(int idleSteps, bool bumpCone, int scene)
    {
        Run(idleSteps.ToString());
        if (bumpCone) Run("L1 R1", "L1 R1 LeftJoystickVertical=0.5 RightJoystickVertical=-0.5");
        Drive();
        Assert.Equal(scene, SceneManager.lastLoaded);
    }

    [Fact]
    public void ConeCountsOnceAndOnlyForThePlayer()
    {
        Run("L1 R1", "L1 R1 LeftJoystickVertical=0.5 RightJoystickVertical=-0.5");
        Transform player = GameObject.Find("ThirdPersonController").transform;
        // Moving to z 8, 3 from the cone, parts them, and back at 5 they overlap afresh, yet only
        // one 10 s is expected.
        player.position = new Vector3(0, 0, 8);
        Run("");
        player.position = new Vector3(0, 0, 5);
        Run("");

        // The crate's solid box on Cone 2 collides with it, and the cone is expected to stay
        // silent.
        var crate = new GameObject("Crate");
        crate.transform.position = At("Cone 2");
        crate.AddComponent<Collider>().size = new Vector3(1, 1, 1);
        Run("2");
        Assert.Equal(10.12f, Of<MainControl>("Main Camera").mcTime, 3); //Six steps and one cone
        Assert.False(Of<AudioSource>("Cone 2").isPlaying);
    }

    [Fact]
    public void DrivingWeighsTheDialsMoveByTheirDistanceFromCentre()
    {
        Run("L1 R1", "L1 R1 LeftJoystickVertical=1 RightJoystickVertical=1");
        Assert.Equal(0f, Of<MainControl>("Main Camera").moveAmount); //Both a full tenth off centre
        Run("L1 R1");
        Assert.Equal(432f, Of<MainControl>("Main Camera").moveAmount); //Both back at the centre
    }

    [Fact]
    public void RightSignalTurnsRightOnlyWhileR2IsHeld()
    {
        Run("RightJoystickHorizontal=1", "5 RightJoystickHorizontal=1 R2");
        // Five held steps growing by 0.1 give 0.1+0.2+0.3+0.4+0.5 = 1.5 degrees.
        Assert.Equal(0.5f, Of<MainControl>("Main Camera").turnAmount, 3);
        Assert.Equal(1.5f, Of<ThirdPersonCharacter>("ThirdPersonController").heading, 3);

        Run("5 RightJoystickHorizontal=1 L2");
        Assert.Equal(0f, Of<MainControl>("Main Camera").turnAmount);
        Assert.False(Of<AudioSource>("Right Signal").isPlaying);
    }

    [Fact]
    public void RightDialAnswersR1Only()
    {
        // Only R1 is held, so the left push leaves the left dial at 400, while the right hand
        // stays at x 1152 and drags its dial to 508.
        Run("R1", "R1 LeftJoystickVertical=1 RightJoystickVertical=-1", "R1 RightJoystickVertical=-1 RightJoystickHorizontal=-1");
        Assert.Equal((1152f, 508f), (At("Hand Right").x, At("Hand Right").y));
        Assert.Equal(508f, At("Right Dial").y);
        Assert.Equal(400f, At("Left Dial").y);
        Assert.Equal("Hand Open", SpriteOf("Hand Left"));
    }

    [Fact]
    public void ReverseFlipsOncePerPressOfTheHandsOwnButton()
    {
        Run("LeftJoystickHorizontal=1", "4 LeftJoystickHorizontal=1 L2"); //Held for an even number of steps
        Assert.Equal(-1f, Of<ThirdPersonCharacter>("ThirdPersonController").m_MoveSpeedMultiplier);

        // The left hand rests on Reverse, but R2 belongs to the right hand, so no flip back is
        // expected.
        Run("LeftJoystickHorizontal=1 R2");
        Assert.Equal(-1f, Of<ThirdPersonCharacter>("ThirdPersonController").m_MoveSpeedMultiplier);
        Assert.Equal("Reverse Down", SpriteOf("Reverse Button"));
    }
}
