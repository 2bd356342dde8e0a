/*
 * Runs the road parking scene from text commands for trigger enters and exits, taps, hits and
 * waits, then checks which objects are shown, which animation clip is current, and where the car
 * is and what it is parented to. Each test starts the scene with Play(1) before its commands.
 */
using UnityEngine;
using Xunit;

public class RoadParkingTests : GameTest
{
    [Fact]
    public void EntranceLightsAndBarrierOpenCloseAndReArm()
    {
        Play(1);
        Do("enter NBRIP RoadParkingCar", "wait 4.1");
        Assert.True(Shown("RoadInLights0") && !Shown("RoadInLights2"));
        Assert.Equal("Barrier_In_RoadParking", Clip("RoadInBarrier"));
        Do("exit NBRIP RoadParkingCar");
        // Leaving NBRIP hides it and shows ANBIRP in its place.
        Assert.True(Shown("ANBIRP") && !Shown("NBRIP"));
        // Entering ANBIRP closes the barrier and shows NBRIP again, so the entrance can fire for
        // the next car.
        Do("enter ANBIRP RoadParkingCar");
        Assert.Equal("Barrier_In_RoadParking_Close", Clip("RoadInBarrier"));
        Assert.True(Shown("RoadInLights2") && !Shown("RoadInLights0") && Shown("NBRIP") && Shown("RoadParkingGauge"));
        Do("enter NBIRIP RoadParkingCar");
        Assert.False(Shown("NBIRIP"));
        // The lights are checked only after 9.1 seconds, so the exit sequence has time to reach
        // state 2.
        Do("enter NBORP RoadParkingCar", "wait 9.1");
        Assert.True(Shown("RoadOutLights2") && !Shown("RoadOutLights1") && !Shown("RoadOutLights0"));
    }

    [Fact]
    public void RoadBayGaugeFreezesTheCarAndMoveButtonsMoveIt()
    {
        Play(1);
        Do("enter ParkingBay RoadParkingCar", "wait 4.1");
        Assert.True(Kinematic("RoadParkingCar"));
        Assert.False(Shown("ParkingBay") || Shown("PointerArrow") || Shown("OnRoadArrows") || Shown("RoadParkingGauge"));
        Do("tap RoadParkingCar left_move", "tap RoadParkingCar up_move");
        // Expects each tap to move the car 0.04 along one axis. The check compares the position's
        // string form, so it depends on Vector3 formatting.
        Assert.Equal("(0.04, 0.00, 0.04)", Obj("RoadParkingCar").transform.position.ToString());
        Do("hit ParkedCar RoadParkingCar");
        Assert.True(Shown("ParkedCarLights") && Script<AudioSource>("CarAlarm").enabled);
        // The alarm lights and sound are expected to switch off again 7.1 seconds after the hit.
        Do("wait 7.1");
        Assert.False(Shown("ParkedCarLights") || Script<AudioSource>("CarAlarm").enabled);
    }

    [Fact]
    public void RampBarrierRampLiftAndUndergroundEntrance()
    {
        Play(1);
        Do("enter RampBarrier RoadParkingCar", "wait 5.1");
        Assert.True(Shown("RampLights2") && !Shown("RampLights0"));
        Assert.Equal("Barrier_In_Ramp_Underground", Clip("RampBarrierGate"));
        Do("exit RampBarrier RoadParkingCar");
        Assert.Equal("Barrier_In_Ramp_Underground_Close", Clip("RampBarrierGate"));
        Do("enter RampBase RoadParkingCar", "wait 3");
        // The car becomes a child of the ramp, so the ramp's animation carries it down.
        Assert.Same(Obj("RoadRamp").transform, Obj("RoadParkingCar").transform.parent);
        Assert.Equal("RampDownAnim", Clip("RoadRamp"));
        Do("enter UndergroundBay RoadParkingCar");
        // Reaching the underground bay detaches the car before the ramp plays its up animation.
        Assert.Null(Obj("RoadParkingCar").transform.parent);
        Assert.Equal("RampUpAnimation", Clip("RoadRamp"));
        Do("enter UndergroundEntrance RoadParkingCar", "wait 4.1");
        Assert.True(Shown("UndergroundLights2"));
        Assert.Equal("Barrier_In_Underground", Clip("UndergroundBarrier"));
        Do("exit UndergroundEntrance RoadParkingCar");
        Assert.True(Shown("UndergroundLights0") && !Shown("UndergroundLights2"));
        Do("enter FifthFloorBay RoadParkingCar", "wait 4.1");
        Assert.False(Shown("RoadArrowsLevel3rd") || Shown("FifthFloorBay"));
    }
}
