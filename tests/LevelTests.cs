/*
 * Plays single levels started from the menu and checks the level screen, timer, health, pause and
 * revive flow through the objects the scene holds. Each test calls Play, which stores the unlocked
 * level when it is above 1, launches, then taps the car and level buttons on Menu. Steps are text
 * commands: tap names an object, a method and an optional argument, and wait lets the given
 * seconds pass. Later checks rest on the waits before them, so their order matters.
 */
using GameAnalyticsSDK;
using Tapdaq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartsWithTheChosenCarAtItsSpawnFollowedByTheCamera()
    {
        Play(7, car: 2);
        var car = Obj("Car2").transform;
        // Position and rotation are joined as their two-decimal text, so one assertion checks both
        // and tiny float differences at the spawn do not fail it.
        Assert.Equal(Obj("Spawn7").transform.position.ToString() + Obj("Spawn7").transform.rotation, car.position.ToString() + car.rotation);
        Assert.Same(car, Script<RCC_Camera>("RCCCamera").playerCar);
        Assert.Equal((6.4f, 1.3f), (Script<RCC_CameraConfig>("Car2").distance, Script<RCC_CameraConfig>("Car2").height));
        Assert.Equal(Quaternion.LookRotation(Obj("Target7").transform.position - car.position).ToString(), Obj("Pointer2").transform.rotation.ToString());
        Assert.True(Script<TimerScript>("GameManager").enabled);
        Assert.Contains("progression Start, LevelNo: 7, Car: 2", GameAnalytics.events);
        Assert.NotEqual(Quaternion.identity.ToString(), Obj("Car2Wheel1").transform.rotation.ToString());
        // At level 7 the standard lift ramp and gate are up and the level-10 gate is not; the
        // level-10 test expects the reverse.
        Assert.True(Shown("LiftRamp") && Shown("LiftGate") && !Shown("LiftGate10"));
    }

    [Fact]
    public void StartEngineButtonTurnsGreenAndGoes_UIButtonsShow_LiftSoundStops()
    {
        Play(1);
        Do("tap GameManager StartButtonAnim", "tap GameManager ShowUIButtons", "tap Lift LifterSoundOn", "tap GameManager SoundsOff");
        Assert.Equal(1f, Script<Image>("StartEngineButton").color.g);
        Assert.True(Shown("PauseButton") && Shown("MirrorButtons"));
        Assert.False(Script<AudioSource>("Lift").isPlaying);
        Do("wait 0.3");
        Assert.False(Shown("StartEngineButton"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Play(1);
        Do("tap GameManager OnPause");
        Assert.True(Shown("PauseDialog") && Shown("TransparentImage"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Script<RCC_CarControllerV3>("Car1").engineRunning);
        Assert.Equal(TDBannerPosition.BOTTOM, AdManager.banner);
        var fill = Fill("TimerBar");
        // With the time scale at 0 a whole second passes and the timer bar must not move.
        Do("wait 1");
        Assert.Equal(fill, Fill("TimerBar"));
        Do("tap GameManager OnResume", "wait 1.1");
        Assert.False(Shown("PauseDialog"));
        Assert.Null(AdManager.banner);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Script<TimerScript>("GameManager").enabled && Script<RCC_CarControllerV3>("Car1").engineRunning);
    }

    [Fact]
    public void RestartHomeAndNextLoadTheirScenes()
    {
        Play(1);
        var first = Obj("GameManager");
        Do("tap GameManager OnRestart", "wait 0.6");
        Assert.NotSame(first, Obj("GameManager"));
        Do("tap GameManager OnNext", "wait 1.2");
        Assert.True(Shown("Level1"));
        Do("tap GameManager OnHome", "wait 0.6");
        Assert.Null(Obj("GameManager"));
        Assert.NotNull(Obj("Menu"));
    }

    [Fact]
    public void TimerDrainsAtTheLevelRateWarnsAndOffersARevive()
    {
        Play(4);
        Do("wait 1");
        // After one second level 4 expects the bar down by 51 steps of 0.0003, 1 − 0.0153 =
        // 0.9847, checked to four decimals.
        Assert.Equal(1 - 51 * 0.0003f, Fill("TimerBar"), 4);
        // Setting the fill by hand skips the drain: at 0.4 the warning clip must start within one
        // short wait, and at 0 the revive dialog opens with the car frozen.
        Script<Image>("TimerBar").fillAmount = 0.4f;
        Do("wait 0.02");
        Assert.Equal("TimeBarFillerAnimation", Clip("TimerBar"));
        Script<Image>("TimerBar").fillAmount = 0;
        Do("wait 0.02");
        Assert.True(Shown("RewardedVideoDialogue"));
        Assert.True(Kinematic("Car1"));
    }

    [Fact]
    public void TimerRateDiffersByLevel()
    {
        Play(6);
        Do("wait 1");
        // Level 6 uses a third of level 4's step: 1 − 0.0051 = 0.9949.
        Assert.Equal(1 - 51 * 0.0001f, Fill("TimerBar"), 4);
    }

    [Fact]
    public void CrashesCostHealthSoundTheAlarmAndBlinkTheParkedCar()
    {
        Play(1);
        Do("hit ParkedCar");
        // Each hit takes 0.2 off the health bar, 1 → 0.8 → 0.6, and the three hits below, five in
        // all, bring up the revive dialog.
        Assert.Equal(0.8f, Fill("HealthBar"), 4);
        Assert.True(Shown("ParkedCarLights") && Script<AudioSource>("CarAlarm").enabled);
        Do("hit TrafficCar", "wait 0.02");
        Assert.Equal(0.6f, Fill("HealthBar"), 4);
        Assert.Equal("HealthBarFillerAnimation", Clip("HealthBar"));
        Do("wait 7");
        Assert.False(Shown("ParkedCarLights") || Script<AudioSource>("CarAlarm").enabled);
        Do("hit TrafficCar", "hit TrafficCar", "hit TrafficCar");
        Assert.True(Shown("RewardedVideoDialogue"));
    }

    [Fact]
    public void WatchingTheVideoRevivesCarHealthAndTimer()
    {
        Play(1);
        Do("hit TrafficCar", "hit TrafficCar", "hit TrafficCar", "hit TrafficCar", "hit TrafficCar", "wait 1.1");
        Do("tap RewardVideo ShowRewardedVideo rewardVid");
        Assert.False(Shown("RewardedVideoDialogue"));
        Assert.Equal((5f, 1f), (CarScript.TempForCarHealth, Fill("HealthBar")));
        Assert.InRange(Fill("TimerBar"), 0.999f, 1);
        Assert.False(Kinematic("Car1"));
        Assert.True(Script<TimerScript>("GameManager").enabled);
    }

    [Fact]
    public void ReviveCountdownEndsInLevelFailed()
    {
        Play(1);
        Script<Image>("TimerBar").fillAmount = 0;
        // The failed dialog must appear between 3.9 s and 4.1 s after the timer reaches zero,
        // which pins the revive countdown to about four seconds.
        Do("wait 3.9");
        Assert.False(Shown("LevelFailedDialog"));
        Do("wait 0.2");
        Assert.True(Shown("LevelFailedDialog"));
        Assert.False(Shown("RewardedVideoDialogue"));
    }

    [Fact]
    public void NoVideoReadyShowsTheNoVideoDialogWhoseOkFailsTheLevel()
    {
        Play(1);
        // With auto reload off the first tap can use the loaded video and the second finds none
        // ready, which is when the no-video dialog must show.
        TDSettings.getInstance().autoReloadAds = false;
        Do("tap RewardVideo ShowRewardedVideo rewardVid", "tap RewardVideo ShowRewardedVideo rewardVid");
        Assert.True(Shown("NoVideoDialog"));
        Do("tap GameManager OkButtonClick");
        Assert.True(Shown("LevelFailedDialog") && !Shown("NoVideoDialog"));
    }
}
