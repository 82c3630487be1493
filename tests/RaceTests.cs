/*
 * Xunit tests that drive the race scene through Program.Frame with a fixed set of held keys per
 * frame, then check the balls, cameras, sound, GUI label and Application flags. Each test starts
 * from a freshly loaded race scene.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Xunit builds a new instance for every test, so each test begins with the race scene just
    /// loaded.
    /// </summary>
    public RaceTests()
    {
        Program.Load("default");
    }

    static Player[] Play(string keys, int frames = 1)
    {
        // The same key line is sent every frame, so each listed key counts as held throughout and
        // GetKeyDown sees it only on the first frame, unless the previous frame already held it.
        for (var i = 0; i < frames; i++)
        {
            Program.Frame(keys);
        }
        return Program.Find<Player>();
    }

    [Fact]
    public void EscapeQuitsAndSpaceLeavesOnlyTheSplash()
    {
        foreach (var scene in new[] { "splash", "default" })
        {
            Program.Load(scene);
            // quitAsked is static and Load does not clear it, so it is reset here for each scene.
            Application.quitAsked = false;
            Play("Escape");
            Play("Space");
            Assert.True(Application.quitAsked && Program.scene == "default");
        }
    }

    [Fact]
    public void BallsSteeredIntoEachOtherPlaySoundsAndBrake()
    {
        var balls = Play("W D UpArrow LeftArrow", 40);
        Assert.True(balls[0].audio.played && balls[1].audio.played);
        var speed = balls[0].rigidbody.velocity.magnitude;
        // Holding only S for 10 frames must cut ball 0's speed by more than 1 from the speed
        // reached in the collision run.
        Play("S", 10);
        Assert.True(balls[0].rigidbody.velocity.magnitude < speed - 1);
    }

    [Fact]
    public void CameraEasesBehindItsBallAndLooksAtIt()
    {
        var ball = Play("", 300)[0].transform.position;
        var eye = Program.Find<Camera>()[0].transform;
        Assert.True((eye.position - ball - new Vector3(0, 2, -3)).magnitude < 0.5f && eye.forward == (ball - eye.position).normalized);
    }

    [Fact]
    public void BallOffTheTrackFallsBackToItsStart()
    {
        var ball = Play("W A", 61)[0];
        Play("");
        Assert.True(ball.transform.position == new Vector3(-2, 0.5f, 0) && ball.rigidbody.velocity == Vector3.zero
            && (ball.mCamera.transform.position - new Vector3(-2, 2.5f, -3)).magnitude < 0.5f);
    }

    [Fact]
    public void FirstBallOverTheLineWinsAndTheNextRaceRuns()
    {
        var balls = Play("UpArrow", 200);
        Assert.True(Time.timeScale == 0 && !balls[0].mCamera.enabled && balls[1].mCamera.enabled && GUI.label != null);
        Play("Space", 2);
        // A z between 0.01 and 1 after 10 frames of W shows the next race has started from z 0 and
        // that time runs again.
        Assert.InRange(Play("W", 10)[0].transform.position.z, 0.01f, 1);
    }
}
