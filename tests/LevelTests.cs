/*
 * Drives the level with Level.Play lines and checks positions, pitch, held and activated state,
 * and the readout. xUnit builds a new LevelTests for each test, so the constructor's Load gives
 * every test a fresh scene and fresh input. Parallel runs are off because Input, PlayerLoop.scene
 * and Application are static. Expected values come from the frame rate of 0.02 seconds a frame and
 * the layout in Level.Load.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]   // the engine's state is static, as Unity's

public class LevelTests
{
    public LevelTests() => Level.Load();

    /// <summary>
    /// This is the same test Report uses for " held": the cube is parented to the player.
    /// </summary>
    static bool Held => Level.Cube.transform.parent == Level.Player;

    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, got {actual}");

    // Aims at the cube in front, on the floor, by looking 40 degrees down.
    static void AimDown() => Level.Play("20 0 0 0 -1");

    [Fact]
    public void WalkMovesAtSpeedAndFallsOffTheFloor()
    {
        Level.Play("26 1 0 0 0");   // the axes are read in Update, after that frame's move
        Near(new Vector3(6, 1, 0), Level.Player.position);
        // Another 25 frames would take x to about 12, past the floor's edge at 10, so the player
        // ends below y 1.
        Level.Play("25 1 0 0 0");
        Assert.True(Level.Player.position.y < 1);
    }

    [Fact]
    public void MouseTurnsThePlayerAndPitchesTheCameraUpTo90()
    {
        // At 90 degrees over 45 frames, the player turns 2 degrees a frame, which leaves forward
        // along +x.
        Level.Play("45 0 0 1 0");
        Near(Vector3.right, Level.Player.forward);
        // Sixty frames at 2 degrees would reach 120, so the pitch must stop at 90, looking
        // straight down.
        Level.Play("60 0 0 0 -1");
        Assert.Equal(90, Level.Look.Pubrotate);
        Near(new Vector3(0, -1, 0), Level.Look.transform.forward);
    }

    [Fact]
    public void AimingActivatesTheCubeAndLookingAwayClearsIt()
    {
        // Looking 40 degrees down from the camera's height of 1.6, the line of sight meets the
        // cube's top (y 0.5) about 1.71 away, at z ≈ 1.31. That is inside 1.25 to 1.75 and within
        // ReachDistance 3.
        AimDown();
        Assert.True(Level.Aim.IsActivated);
        // Twenty frames at +2 degrees bring the pitch back to level, above the cube.
        Level.Play("20 0 0 0 1");
        Assert.False(Level.Aim.IsActivated);
    }

    [Fact]
    public void EPicksUpTheAimedCubeAndDropsIt()
    {
        // E while looking level, with nothing aimed at, picks nothing up.
        Level.Play("1 0 0 0 0 E");
        Assert.False(Held);
        AimDown();
        Level.Play("1 0 0 0 0 E");
        Assert.True(Held);
        Level.Play("1 0 0 0 0 E");
        Assert.False(Held);
    }

    [Fact]
    public void HeldCubeFollowsTheTrackerAsItRises()
    {
        AimDown();
        Level.Play("30 0 0 0 0 E");
        Near(Level.Tracker.position, Level.Cube.transform.position);
        float low = Level.Cube.transform.position.y;
        // Raises the pitch from 40 degrees down to 40 degrees up.
        Level.Play("40 0 0 0 1");
        Level.Play("30 0 0 0 0");
        Assert.True(Level.Cube.transform.position.y > low + 1);
        Near(Level.Tracker.position, Level.Cube.transform.position);
    }

    [Fact]
    public void CubeReplaysItsPastAndTheFakePlayerWhereItWasHeld()
    {
        AimDown();
        Level.Play("40 0 0 0 1 E");
        Level.Play("11 1 0 0 0");
        Vector3 carried = Level.Cube.transform.position, holder = Level.Player.position;
        Level.Play("15 1 0 0 0");
        Level.Play("1 0 0 0 0 E");
        Level.Play("10 1 0 0 0");
        // The dropped cube settles with its centre 0.25 above the floor's top at y 0.
        Assert.Equal(0.25f, Level.Cube.transform.position.y, 0.01f);
        Level.Play("27 -1 0 0 0");
        Near(holder, Level.Player.position);
        Near(carried, Level.Cube.transform.position);
        Near(holder, Level.FakePlayer.position);
    }

    [Fact]
    public void ReadoutShowsTimeToOneDecimal()
    {
        Level.Play("26 1 0 0 0");
        // The expected value implies that one more moving frame adds 0.24 (12 units a second ×
        // 0.02), so 6.24 shows as 6.2.
        Assert.Equal("T = 6.0", Level.Readout.text);
        Level.Play("1 1 0 0 0");
        Assert.Equal("T = 6.2", Level.Readout.text);
    }

    [Fact]
    public void EscapeEndsTheRun()
    {
        // The quit lands in the first frame. Movement reads the axes after that frame's move, so x
        // stays 0.
        Assert.False(Level.Play("5 1 0 0 0 Escape"));
        Assert.Equal(0, Level.Player.position.x);
    }

    [Fact]
    public void MemoryFillsTheTimesAFrameSkipped()
    {
        AimDown();
        Level.Play("40 0 0 0 1 E");
        Level.Play("11 1 0 0 0");       // 0.24 of time a frame: most tenths are skipped
        Level.Play("1 0 0 0 0 E");
        float dropped = Level.Cube.transform.position.x;
        Level.Play("10 1 0 0 0");
        Level.Play("3 -1 0 0 0");       // back among the times it fell
        Assert.Equal(dropped, Level.Cube.transform.position.x, 0.01f);
        Level.Play("10 -1 0 0 0");      // back among the times it was held
        // The tolerance here is looser than Near's 0.01.
        Assert.Equal(Level.Player.position.x, Level.Cube.transform.position.x, 0.05f);
    }
}
