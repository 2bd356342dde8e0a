// The two scenes, as the engine's scene files would lay them out: plain named objects carrying the
// game's scripts, with the references, tags and children (in the order the scripts index them)
// that the scripts use. There is no art.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registration order sets the build indices. MainMenu is 0, the scene Commands.Start loads,
    /// and CarParkingScene is 1. LevelSelectionControllerScript loads CarParkingScene by name.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("CarParkingScene", CarParkingScene);
    }

    /// <summary>
    /// The parent is set before the active flag. Engine.Load wakes components only on objects
    /// active after the build, so scripts on an object built inactive are not woken at load. An
    /// object with no parent is a root, and the next scene load destroys it with its children.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Children are created in the order named, and that order is the child index the scripts use.
    /// </summary>
    static GameObject[] Kids(GameObject parent, bool active, params string[] names) => names.Select(n => Obj(n, parent, active)).ToArray();

    /// <summary>
    /// Fill defaults to 1, a full bar; the gauges below pass 0.
    /// </summary>
    static Image Img(string name, GameObject parent, bool active = true, float fill = 1)
    {
        var image = Obj(name, parent, active).AddComponent<Image>();
        image.fillAmount = fill;
        return image;
    }

    /// <summary>
    /// Returns the object rather than the component, so calls can nest, as in
    /// With&lt;Animation&gt;(With&lt;AudioSource&gt;(Obj("Lift"))).
    /// </summary>
    static GameObject With<T>(GameObject o) where T : Component, new()
    {
        o.AddComponent<T>();
        return o;
    }

    /// <summary>Three lights, children 0, 1 and 2 (red, amber, green), with the ones given on.</summary>
    static GameObject Lights(string name, GameObject parent, bool active, params bool[] on)
    {
        var lights = Obj(name, parent, active);
        // on needs at least three entries. For example, Lights("RampLights", null, true, true,
        // false, false) leaves RampLights0 on and RampLights1 and RampLights2 off.
        for (int i = 0; i < 3; i++) Obj(name + i, lights, on[i]);
        return lights;
    }

    /// <summary>A dialog whose first child is a panel of buttons with animators.</summary>
    static GameObject Dialog(string name, GameObject parent, params string[] buttons)
    {
        var dialog = Obj(name, parent, false);
        // The dialog starts inactive while its panel and buttons are active, so activating the
        // dialog shows them all. PauseDialog gets PauseDialogPanel holding Resume, Restart and
        // Home, each with an Animator.
        foreach (var button in Kids(Obj(name + "Panel", dialog), true, buttons)) button.AddComponent<Animator>();
        return dialog;
    }

    static void MainMenu()
    {
        // The menu places the banner at the top; the parking scene places it at the bottom.
        Obj("AdsSetting").AddComponent<S_AdsSetting>().Banner_Position = S_AdsSetting.Banner_Pos.Top;
        Obj("S_Ads").AddComponent<S_Ads>();
        var canvas = Obj("MenuCanvas");
        canvas.AddComponent<S_AdsOnEnable>().Select_Banner = S_AdsOnEnable.Banner_Ad.Show;
        var menu = Obj("Menu", canvas);
        menu.AddComponent<LevelSelectionControllerScript>();
        // This NoVideoDialog starts hidden under the menu canvas; the parking scene builds its own
        // with the same name.
        menu.AddComponent<S_Rewardedvideo>().NovideoAvlaible_Dialog = Obj("NoVideoDialog", canvas, false);
        Obj("MenuButtons", canvas).AddComponent<S_AdsOnClick>();
        var moreGames = Obj("MoreGames", canvas);
        // The promo button carries an Image and a Button, and the script keeps the Button.
        moreGames.AddComponent<S_MoreGames>().Promotion_Button = With<Image>(Obj("PromoButton", moreGames)).AddComponent<Button>();
        var path = Obj("CarInPath").AddComponent<iTweenPath>();
        path.pathName = "carIn";
        // The path named carIn runs through three nodes, from (-12, 0, 6) to the origin.
        path.nodes.AddRange(new[] { new Vector3(-12, 0, 6), new Vector3(-6, 0, 2), new Vector3(0, 0, 0) });
        Obj("MenuCar").AddComponent<animatorStart>();
    }

    static void CarParkingScene()
    {
        Obj("AdsSetting").AddComponent<S_AdsSetting>().Banner_Position = S_AdsSetting.Banner_Pos.Bottom;
        var ui = Obj("Canvas");
        // Starts hidden at fill 0, unlike the health and timer bars, which start visible and full.
        var parkingGauge = Img("ParkingGauge", ui, false, 0);
        var healthBar = Img("HealthBar", ui);
        var timerBar = Img("TimerBar", ui);
        healthBar.gameObject.AddComponent<Animation>();
        timerBar.gameObject.AddComponent<Animation>();
        var messageBox = Img("MessageBox", ui, false);
        // Nine inactive messages, Message0 to Message8, sit inside a box that also starts
        // inactive.
        Kids(messageBox.gameObject, false, Enumerable.Range(0, 9).Select(i => "Message" + i).ToArray());
        var floorMessageBox = Img("FloorMessageBox", ui, false);
        floorMessageBox.gameObject.AddComponent<Animation>();
        // Seven floor texts; GroundFloorText comes last, as child 6.
        Kids(floorMessageBox.gameObject, false, "1stFloorText", "2ndFloorText", "3rdFloorText", "4thFloorText", "5thFloorText", "6thFloorText", "GroundFloorText");
        var liftMessage = Img("LiftMessage", ui, false);
        liftMessage.gameObject.AddComponent<Animation>();
        Kids(liftMessage.gameObject, false, Enumerable.Range(0, 8).Select(i => "LiftText" + i).ToArray());
        var transparent = Obj("TransparentImage", ui, false);
        var pause = Dialog("PauseDialog", ui, "Resume", "Restart", "Home");
        pause.AddComponent<S_AdsOnEnable>().Select_Banner = S_AdsOnEnable.Banner_Ad.Show;
        pause.AddComponent<S_AdsOnDisable>().Select_Banner = S_AdsOnDisable.Banner_Ad.Hide;
        var failed = Dialog("LevelFailedDialog", ui, "FailedHome", "FailedRestart");
        failed.AddComponent<S_AdsOnEnable>().Select_Ad = S_AdsOnEnable.Interstitial_Ads.Show;
        var complete = Dialog("LevelCompleteDialog", ui, "CompleteHome", "Next");
        complete.AddComponent<S_AdsOnEnable>().Select_Ad = S_AdsOnEnable.Interstitial_Ads.Show;
        var revive = Dialog("RewardedVideoDialogue", ui, "WatchVideo");
        // The first GetChild(0) is RewardedVideoDialoguePanel and its child 0 is WatchVideo, so
        // the countdown image sits on that button.
        Img("Countdown", revive.transform.GetChild(0).GetChild(0).gameObject);
        Obj("RewardVideo").AddComponent<S_Rewardedvideo>().NovideoAvlaible_Dialog = Obj("NoVideoDialog", ui, false);

        var camera = With<RCC_Camera>(Obj("RCCCamera"));
        var alarm = Obj("CarAlarm");
        // One alarm, its AudioSource off at start, is shared by both cars and the road parking
        // car.
        alarm.AddComponent<AudioSource>().enabled = false;
        // Car1 and Car2 are inactive root objects tagged Car_23, so their scripts are not woken at
        // load. Each car has Pointer as child 0, MirrorCameras as child 1 and its four wheels as
        // children 2 to 5.
        var cars = Enumerable.Range(1, 2).Select(n =>
        {
            var car = Obj("Car" + n, null, false, "Car_23");
            Obj("Pointer" + n, car);
            Kids(Obj("MirrorCameras" + n, car), false, "LeftMirror" + n, "RightMirror" + n, "RearMirror" + n);
            Kids(car, true, Enumerable.Range(1, 4).Select(w => $"Car{n}Wheel{w}").ToArray());
            car.AddComponent<Rigidbody>();
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<RCC_CameraConfig>();
            var script = car.AddComponent<CarScript>();
            // Both cars share one camera, parking gauge, alarm, health bar and message box.
            script.RCcCamera = camera;
            script.ParkingImage = parkingGauge;
            script.CarAlarmSound = alarm;
            script.HealthBar = healthBar;
            script.MessageBox = messageBox;
            return car;
        }).ToArray();

        var levels = Obj("Levels");
        var manager = Obj("GameManager");
        var gms = manager.AddComponent<GameManagerScript>();
        var timer = manager.AddComponent<TimerScript>();
        // While disabled, the timer gets no Start or Update from Engine.Frame. It shares the
        // health bar with the cars.
        timer.enabled = false;
        timer.TimerImage = timerBar;
        timer.HealthBar = healthBar;
        // Child indices 2 to 5 are the wheels, so Wheels holds eight objects: Car1Wheel1 to
        // Car1Wheel4, then Car2Wheel1 to Car2Wheel4.
        gms.Wheels = cars.SelectMany(c => Enumerable.Range(2, 4).Select(i => c.transform.GetChild(i).gameObject)).ToArray();
        gms.RCcCamera = camera;
        gms.Levels = levels;
        gms.TransparentImage = transparent;
        gms.PauseDialog = pause;
        gms.LevelFailedDialog = failed;
        gms.LevelCompleteDialog = complete;
        gms.AllLevelCompleteDialog = Dialog("AllLevelCompleteDialog", ui, "AllHome");
        gms.RewardedVideoDialogue = revive;
        gms.GameOverDialog = Obj("GameOverDialog", ui, false);
        // Level i is inactive under Levels, with a spawn child at (10i, 0, 5) turned 30i degrees
        // about y. For example, Level3 is array index 2, and its spawn is at (30, 0, 5) facing 90
        // degrees.
        gms.AllLevels = Enumerable.Range(1, 10).Select(i =>
        {
            var level = Obj("Level" + i, levels, false);
            var spawn = Obj("Spawn" + i, level).transform;
            spawn.position = new Vector3(10 * i, 0, 5);
            spawn.rotation = Quaternion.Euler(0, 30 * i, 0);
            return level;
        }).ToArray();
        gms.EmptyGameObjects = new GameObject[0];
        gms.Cars = cars;
        // Target i is a root object at (10i, 0, 25), 20 units along z from spawn i.
        gms.Targets = Enumerable.Range(1, 10).Select(i =>
        {
            var target = Obj("Target" + i).transform;
            target.position = new Vector3(10 * i, 0, 25);
            return target;
        }).ToArray();
        gms.FadeIn = Obj("FadeIn", ui, false);
        gms.FadeOut = Obj("FadeOut", ui, false);
        // The pause, horn and mirror buttons all start hidden.
        gms.UIButtons = Kids(ui, false, "PauseButton", "HornButton", "MirrorButtons");
        gms.StartEngineButton = Img("StartEngineButton", ui).gameObject;

        var barrier = With<Animation>(Obj("Barrier")).AddComponent<BarrierAndSignalLightsScript>();
        // All three lamps start off, and the canvas copy starts inactive as a whole.
        barrier.SignalLights = Lights("SignalLights", null, true, false, false, false);
        barrier.CanvasSignalLights = Lights("CanvasSignalLights", ui, false, false, false, false);
        barrier.FloorMessageBox = floorMessageBox;
        With<Animator>(Obj("Checker")).AddComponent<CarCheckerScript>();
        With<Animator>(Obj("Police")).AddComponent<PoliceAndDogScript>().Dog = With<Animation>(Obj("Dog"));

        var lift = With<Animation>(With<AudioSource>(Obj("Lift")));
        // Index 2 is LiftGate10, switched off after creation while LiftRamp and LiftGate stay on.
        Kids(Obj("LiftParts", lift), true, "LiftRamp", "LiftGate", "LiftGate10")[2].SetActive(false);
        Obj("LiftFloor", lift);
        // The stopper's Rigidbody is kinematic from the start.
        Obj("LiftCarStopper", lift).AddComponent<Rigidbody>().isKinematic = true;
        var lifter = lift.AddComponent<LifterUpDownScript>();
        lifter.ImageMessageDialog = liftMessage;
        lifter.liftSouned = new AudioClip("LiftSound");
        lifter.EmptyGOReposition = Obj("LiftSpotLevel6");
        lifter.EmptyGORepositionLevel2 = Obj("LiftSpot");

        // Triggers, named for the commands, tagged as the scripts test them.
        foreach (var (name, tag) in new[] {
            ("Checkpoint", "Finish"), ("RampBase", "RampBaseCollider"), ("RampBase6", "RampBaseColliderLevel6"),
            ("RampBase10", "RampBaseColliderLevel10"), ("LiftUp10", "SignalRampUpLevel10"), ("RampDrop", "VehicleRampDropCollider"),
            ("UndergroundGround", "UndergroundRampGroundCollider"), ("GroundFloor", "GroundFloor"), ("Floor1", "1stFloor"),
            ("Floor2", "2ndFloor"), ("Floor3", "3rdFloor"), ("Floor4", "FourthFloor"), ("Floor5", "FifthFloor"), ("Floor6", "6thFloor"),
            ("Level6FirstFloor", "RampLevel6FirstFloorCollider"), ("RampAnim", "RampAnimCollider"), ("LiftCamera", "MainCamera"),
            ("NBORP", "NBORP"), ("UndergroundEntrance", "UndergroundInParkingCollider"), ("RampBarrier", "RampBarrierCollider"),
            ("FifthFloorBay", "UndergroundFifthFloorParkingCollider") })
            Obj(name, null, true, tag);
        // The bay is tagged Respawn, with marker and arrow children in that order.
        Kids(Obj("ParkingBay", null, true, "Respawn"), true, "BayMarker", "BayArrow");
        Kids(Obj("UndergroundBay", null, true, "RampUndergroundParkingCollider"), true, "UndergroundMarker", "UndergroundArrow", "UndergroundPointer");
        // The inner call runs first, so ParkedCar exists, tagged ParkedCarCollider, before its
        // inactive ParkedCarLights child is added.
        Obj("ParkedCarLights", Obj("ParkedCar", null, true, "ParkedCarCollider"), false);
        With<TrafficAndParkedCarsCollideScript>(Obj("TrafficCar", null, true, "Player"));

        // This car is left untagged, so it is never the default mover of enter, exit or hit.
        var road = With<Rigidbody>(Obj("RoadParkingCar")).AddComponent<CarParkingScript>();
        road.ParkingImage = Img("RoadParkingGauge", ui, false, 0);
        road.CarAlarmSound = alarm;
        // Both road light sets start with only child 2, green, on.
        road.RoadParkingOutLights = Lights("RoadOutLights", null, true, false, false, true);
        road.RoadParkingInLights = Lights("RoadInLights", null, true, false, false, true);
        road.RoadInBarrier = With<Animation>(Obj("RoadInBarrier"));
        road.NBRIPCollider = Obj("NBRIP", null, true, "NBRIP");
        road.NBIRIPCollider = Obj("NBIRIP", null, true, "NBIRIP");
        // ANBIRP starts inactive, so Engine.Enter refuses it until something activates it.
        road.ANBRIPCollider = Obj("ANBIRP", null, false, "ANBIRP");
        // Looks up the NBORP trigger made by the loop above, so this line must stay after that
        // loop.
        road.NBORPCollider = GameObject.FindGameObjectWithTag("NBORP");
        road.PointerArrow = Obj("PointerArrow", null, false);
        road.OnRoadArrows = Obj("OnRoadArrows", null, false);
        road.EmptyGameObject = Obj("RampSpot");
        // The ramp lights and the underground lights start red, with only child 0 on.
        road.SignalLightsRampUnderground = Lights("RampLights", null, true, true, false, false);
        road.BarrierNearRampUnderground = With<Animation>(Obj("RampBarrierGate"));
        road.RampUnderground = With<Animation>(Obj("RoadRamp"));
        road.SignalBarrierInUnderground = With<Animation>(Obj("UndergroundBarrier"));
        road.SignalLightsInUnderground = Lights("UndergroundLights", null, true, true, false, false);
        road.RoadArrowsLevel3rd = Obj("RoadArrowsLevel3rd");
        road.PointerArrowLevel3rd = Obj("PointerArrowLevel3rd", null, false);
        road.PointerArrowLevel4th = Obj("PointerArrowLevel4th", null, false);
        road.RoadArrowLevel4th = Obj("RoadArrowLevel4th", null, false);

        Obj("ParkingPoint").AddComponent<ParkingPointScript>().ParkingImage = Img("PointGauge", ui, false, 0);
        var mirrors = Obj("Mirrors").AddComponent<ChangeMirrorsScript>();
        // Each mirror has an On object shown and an Off object hidden at start.
        mirrors.LeftMirrorButtonOn = Obj("LeftMirrorOn", ui);
        mirrors.LeftMirrorButtonOff = Obj("LeftMirrorOff", ui, false);
        mirrors.RightMirrorButtonOn = Obj("RightMirrorOn", ui);
        mirrors.RightMirrorButtonOff = Obj("RightMirrorOff", ui, false);
        mirrors.RearMirrorButtonOn = Obj("RearMirrorOn", ui);
        mirrors.RearMirrorButtonOff = Obj("RearMirrorOff", ui, false);
        With<AudioSource>(Obj("Horn")).AddComponent<HornScript>().horn_sound = new AudioClip("HornSound");
    }
}
