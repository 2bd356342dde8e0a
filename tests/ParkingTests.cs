/*
 * Drives the car into parking bays, lifts, floors and the checkpoint, mostly through enter and
 * exit steps on trigger objects, and checks what the level shows and saves. Completing a level
 * writes LevelNo and UnlockLevels to PlayerPrefs, which the tests read back directly. Each test
 * starts its level through Play, and the lift tests step through the ramp trigger, a lowering wait
 * and the trigger that sends the lift back up, in that order.
 */
using UnityEngine;
using Xunit;

public class ParkingTests : GameTest
{
    [Fact]
    public void FullGaugeInTheBayFreezesTheCarAndCompletesTheLevel()
    {
        Play(1);
        Do("enter ParkingBay");
        Assert.True(Shown("ParkingGauge"));
        // 4.5 s in the bay fills the gauge; the car is then frozen, the bay marker, arrow and
        // gauge are hidden, and level 2 is stored and opened.
        Do("wait 4.5");
        Assert.True(Shown("LevelCompleteDialog") && Kinematic("Car1"));
        Assert.False(Shown("ParkingGauge") || Shown("BayMarker") || Shown("BayArrow"));
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("LevelNo"), PlayerPrefs.GetInt("UnlockLevels")));
        Assert.Contains("showing STATIC_INTERSTITIAL", output.ToString());
    }

    [Fact]
    public void LeavingTheBayResetsTheGauge()
    {
        Play(1);
        Do("enter ParkingBay", "wait 1");
        // One second in gives over 0.3 of the gauge; leaving drops it straight to 0 rather than
        // draining it.
        Assert.True(Fill("ParkingGauge") > 0.3f);
        Do("exit ParkingBay");
        Assert.Equal(0, Fill("ParkingGauge"));
    }

    [Fact]
    public void LastLevelShowsTheAllLevelsDialogAndSavesNothing()
    {
        Play(10);
        Do("enter ParkingBay", "wait 4");
        Assert.True(Shown("AllLevelCompleteDialog"));
        Assert.False(Shown("LevelCompleteDialog"));
        // Play(10) already stored 10 open levels, and finishing the last one moves neither value
        // to 11.
        Assert.Equal((10, 10), (PlayerPrefs.GetInt("LevelNo"), PlayerPrefs.GetInt("UnlockLevels")));
    }

    [Fact]
    public void ReplayingALowerLevelKeepsTheLevelsAlreadyOpen()
    {
        PlayerPrefs.SetInt("UnlockLevels", 3);
        Play(1);
        Do("enter ParkingBay", "wait 4.5");
        // UnlockLevels stays at 3 instead of dropping to 2: finishing level 1 only ever raises it.
        Assert.Equal((2, 3), (PlayerPrefs.GetInt("LevelNo"), PlayerPrefs.GetInt("UnlockLevels")));
    }

    [Fact]
    public void CheckpointRunsCheckerPoliceDogLightsAndBarrier()
    {
        Play(1);
        Do("enter Checkpoint");
        Assert.False(Script<Animator>("Checker").GetBool("isIdle") || Script<Animator>("Police").GetBool("isStand"));
        // 6.1 s after entering, the dog, signal lights and barrier have finished their sequence;
        // the exit step then reverses each of them.
        Do("wait 6.1");
        Assert.Equal("Enjoy standing", Clip("Dog"));
        Assert.True(Shown("SignalLights2") && Shown("CanvasSignalLights"));
        Assert.Equal("BarrierOpenAnim", Clip("Barrier"));
        Do("exit Checkpoint");
        Assert.Equal("BarrierCloseAnim", Clip("Barrier"));
        Assert.True(Script<Animator>("Checker").GetBool("isIdle"));
        Assert.Equal("Enjoy Seating", Clip("Dog"));
        Assert.False(Shown("SignalLights2") || Shown("CanvasSignalLights"));
    }

    [Fact]
    public void RampBaseLowersTheCarAndTheUndergroundBayLiftsItAndCompletes()
    {
        Play(2);
        Assert.False(Shown("LiftGate"));
        Do("enter RampBase", "wait 3");
        // While lowering, the car is parented to the lift, so moving the lift's transform carries
        // the car with it.
        Assert.Same(Obj("Lift").transform, Obj("Car1").transform.parent);
        Assert.True(Kinematic("Car1") && Shown("LiftText1") && Script<AudioSource>("Lift").isPlaying);
        Assert.Equal("RampDownAnim", Clip("Lift"));
        Assert.False(Shown("RampBase"));
        Do("enter RampAnim Lift");
        // RampAnim fires with the Lift as second argument, switching the message and making the
        // stopper non-kinematic.
        Assert.True(Shown("LiftText0") && !Shown("LiftText1") && !Kinematic("LiftCarStopper"));
        Do("enter UndergroundBay");
        // Entering the underground bay unparents the car and starts the lift back up; the level
        // then completes as in an ordinary bay.
        Assert.Null(Obj("Car1").transform.parent);
        Assert.Equal("RampUpAnimation", Clip("Lift"));
        Assert.False(Shown("LiftMessage"));
        Do("wait 4.5");
        Assert.True(Shown("LevelCompleteDialog"));
        Assert.False(Shown("UndergroundMarker"));
        // Staying in the bay fills the gauge again; it starts over instead of staying full.
        Do("wait 40");
        Assert.True(Fill("ParkingGauge") < 1);
    }

    [Fact]
    public void LevelSixLiftGoesDownThenUp()
    {
        Play(6);
        Assert.False(Shown("LiftRamp"));
        Do("enter Level6FirstFloor", "exit Level6FirstFloor");
        Assert.True(Shown("LiftText2"));
        Assert.Equal("RampDownLevel6Anim", Clip("Lift"));
        Do("enter RampBase6", "wait 3");
        Assert.True(Shown("LiftText3") && !Shown("LiftText2") && Kinematic("Car1"));
        // After three seconds on level 6 the car must sit at LiftSpotLevel6, compared as
        // two-decimal text.
        Assert.Equal(Obj("LiftSpotLevel6").transform.position.ToString(), Obj("Car1").transform.position.ToString());
        Assert.Equal("RampUpLevel6Anim", Clip("Lift"));
    }

    [Fact]
    public void LevelTenLiftGoesDownWithItsMessagesAndUp()
    {
        Play(10);
        Assert.True(Shown("LiftGate10") && !Shown("LiftRamp") && !Shown("LiftGate"));
        Do("enter RampBase10", "wait 3");
        Assert.True(Shown("LiftText5"));
        Assert.Equal("RampLevel10Anim", Clip("Lift"));
        Do("wait 4");
        // Level 10's messages change over time: text 5 after the lowering, text 7 four seconds
        // later, and the message box gone after three more.
        Assert.True(Shown("LiftText7") && !Shown("LiftText5"));
        Do("wait 3");
        Assert.False(Shown("LiftMessage"));
        Do("enter LiftUp10");
        Assert.Null(Obj("Car1").transform.parent);
        Assert.Equal("RampLevel10UpAnim", Clip("Lift"));
    }

    [Fact]
    public void LiftCameraTriggerReleasesTheStopperAndShowsItsMessageForFourSeconds()
    {
        Play(1);
        Do("enter LiftCamera Lift");
        // activeSelf reads the text's own flag, so the result does not depend on whether a parent
        // is shown.
        Assert.True(Obj("LiftText4").activeSelf);
        Assert.Null(Obj("LiftCarStopper").transform.parent);
        Assert.False(Shown("LiftGate") || Kinematic("LiftCarStopper"));
        Do("wait 4.1");
        Assert.False(Obj("LiftText4").activeSelf);
    }

    [Fact]
    public void FloorMessagesFollowTheFloorsAndTheGroundFloorCloses()
    {
        Play(1);
        Do("enter Floor1", "exit Floor1");
        Assert.True(Shown("1stFloorText"));
        Assert.Equal("MssageBoxAnim", Clip("FloorMessageBox"));
        foreach (var floor in new[] { "2", "3", "4", "5", "6" }) Do($"enter Floor{floor}", $"exit Floor{floor}");
        // Each floor's enter and exit leaves only that floor's text shown, so after floor 6 the
        // fifth text is gone.
        Assert.True(Shown("6thFloorText") && !Shown("5thFloorText"));
        Do("enter GroundFloor");
        Assert.True(Shown("GroundFloorText") && !Shown("6thFloorText"));
        Do("exit GroundFloor");
        Assert.False(Shown("FloorMessageBox"));
    }

    [Fact]
    public void RampDropSlowsTimeAndTheUndergroundGroundFailsTheLevel()
    {
        Play(1);
        Do("enter RampDrop");
        // The drop sets slow motion at 0.3, and the failed level then stops time at 0.
        Assert.Equal(0.3f, Time.timeScale);
        Do("enter UndergroundGround");
        Assert.True(Shown("LevelFailedDialog"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void MirrorsTurnOnAndOff()
    {
        Play(1);
        Do("tap Mirrors LeftMirrorViewOn", "tap Mirrors RightMirrorViewOn", "tap Mirrors RearMirrorViewOn");
        Assert.True(Shown("LeftMirror1") && Shown("RightMirror1") && Shown("RearMirror1") && Shown("LeftMirrorOff"));
        Assert.False(Shown("LeftMirrorOn"));
        Do("tap Mirrors LeftMirrorViewOff", "tap Mirrors RightMirrorViewOff", "tap Mirrors RearMirrorViewOff");
        Assert.False(Shown("LeftMirror1") || Shown("RightMirror1") || Shown("RearMirror1") || Shown("RearMirrorOff"));
        Assert.True(Shown("RearMirrorOn"));
        // A mirror left on is off again after a restart, and the first On press turns it on.
        Do("tap Mirrors LeftMirrorViewOn", "tap GameManager OnRestart", "wait 0.6", "tap Mirrors LeftMirrorViewOn");
        Assert.True(Shown("LeftMirror1"));
    }

    [Fact]
    public void HornPlaysItsSound()
    {
        Play(1);
        Do("tap Horn HornPress");
        Assert.Equal("HornSound", Script<AudioSource>("Horn").lastOneShot);
    }

    [Fact]
    public void ParkingPointSensorFreezesTheCarWhenFull()
    {
        Play(1);
        Do("enter ParkingBay ParkingPoint");
        Assert.True(Shown("PointGauge"));
        // With the ParkingPoint sensor the freeze comes after 3 s, and its gauge is hidden once
        // full.
        Do("wait 3");
        Assert.True(Kinematic("Car1"));
        Assert.False(Shown("PointGauge"));
    }
}
