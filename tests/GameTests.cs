/*
 * Drives the example's scene through Program.Frame and checks what the car, wheels, sounds, timer,
 * menu and camera report. Each test calls Load or Main first, because Program keeps the scene in
 * static fields that all tests share. Frames runs identical frames and drops their output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

public class GameTests
{
    static void Frames(int count, string line)
    {
        for (int i = 0; i < count; i++)
            Frame(line);
    }

    [Fact]
    public void StartSetsCenterOfMassAndPlaysOnlySlow()
    {
        Load();
        Assert.Equal(new Vector3(0, -0.5f, 0), car.GetComponent<Rigidbody>().centerOfMass);
        Assert.Equal("slow", Clip());
    }

    [Fact]
    public void DriveSetsTorqueOnAllWheelsAndSteersFrontWheelsSeventyPercentEachFrame()
    {
        Load();
        Frame("1 1 0");
        Assert.All(wheels, w => Assert.Equal(40000, w.collider.motorTorque, 0.1));
        // Expected values fit a 70% step toward 80 from zero: 56, then 56 + 0.7 × 24 = 72.8.
        Assert.Equal(new[] { 56f, 56f, 0f, 0f }, wheels.ConvertAll(w => w.collider.steerAngle));
        Frame("1 1 0");
        Assert.Equal(72.8, wheels[0].collider.steerAngle, 0.01);
    }

    [Fact]
    public void WheelModelsFollowTheirColliders()
    {
        Load();
        foreach (var w in wheels)
        {
            w.collider.transform.position = new Vector3(1, 2, 3);
            w.collider.transform.rotation = new Quaternion { y = 0.7f, w = 0.7f };
        }
        Frame("0 0 0");
        Assert.All(wheels, w => Assert.Equal((w.collider.transform.position, w.collider.transform.rotation), (w.model.transform.position, w.model.transform.rotation)));
    }

    /// <summary>
    /// The speed field moves the body speed × 0.016 per frame; rows pin the switch points, with 100
    /// still midrange after 21 frames and fast after 22.
    /// </summary>
    [Theory]
    [InlineData(14, 30, "slow")]
    [InlineData(79, 30, "midrange")]
    [InlineData(100, 21, "midrange")]
    [InlineData(100, 22, "fast")]
    public void EngineSoundPlaysOneClipByAverageSpeed(int speed, int frames, string clip)
    {
        Load();
        Frames(frames, $"0 0 {speed}");
        Assert.Equal(clip, Clip());
    }

    [Fact]
    public void TimerCountsFrames()
    {
        Load();
        Frames(3, "0 0 0");
        Assert.Equal("time:3", car.txt.text);
    }

    [Fact]
    public void FinishFreezesTimerAndShowsButtonsOtherCollisionsDoNot()
    {
        Load();
        Frame("0 0 0 wall");
        Assert.False(car.bt1.activeSelf);
        // Collisions reach the car before Update, so no finish frame is counted and the timer
        // holds the wall frame's single tick.
        Frames(3, "0 0 0 finish");
        Assert.Equal("time:1", car.txt.text);
        Assert.True(car.bt1.activeSelf && car.bt2.activeSelf);
    }

    [Fact]
    public void EscapeShowsButtons()
    {
        Load();
        Frame("0 0 0");
        Assert.False(car.bt2.activeSelf);
        Frame("0 0 0 escape");
        Assert.True(car.bt1.activeSelf && car.bt2.activeSelf);
    }

    [Fact]
    public void RestartReloadsTheScene()
    {
        Load();
        Frames(5, "0 0 50");
        Frame("0 0 0 escape");
        Frame("0 0 0 restart");
        // The rebuilt scene hides the menu, plays only slow and counts from zero again.
        Assert.False(car.bt1.activeSelf);
        Assert.Equal("slow", Clip());
        Frame("0 0 0");
        Assert.Equal("time:1", car.txt.text);
    }

    [Fact]
    public void ExitEndsTheGame()
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader("0 0 0\n0 0 0 exit\n0 0 0\n"));
        Console.SetOut(output);
        Main();
        // Three input lines give two outputs: the exit frame still prints, then the loop stops.
        Assert.Equal(2, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }

    [Fact]
    public void CameraMovesAnEighthTowardTargetPlusOffset()
    {
        Load();
        // The body ends at z 1.6, so target plus offset is (0, 3, -6.4); an eighth of that from
        // the origin gives y 0.375 and z -0.8.
        Frame("0 0 100");
        Assert.Equal(0.375f, cam.transform.position.y, 0.001);
        Assert.Equal(-0.8f, cam.transform.position.z, 0.001);
    }
}
