/*
 * Handles the player car's side of the parking game. Start caches the scene's manager scripts,
 * resets the shared static state, aims a child at the current level's target and opens the intro
 * message. Collisions spend points from a static health pool of 5 and redraw the health bar. The
 * trigger callbacks share one ParkingImage gauge: entering a parking or ramp zone shows it, each
 * stay step adds 0.007 until it is full, and leaving a zone empties it. A full gauge freezes the
 * car and passes control to LifterUpDownScript lift methods or to GameManagerScript's level
 * complete, while other zones change time scale, floor labels or the barrier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarScript : MonoBehaviour
{

    public static bool isLiftDown = false;
    BarrierAndSignalLightsScript basls;
    CarCheckerScript ccs;
    public GameObject RCcCamera;
    public Image ParkingImage;
    public float y;
    GameManagerScript gms;
    LifterUpDownScript luds;
    PoliceAndDogScript pads;
    /// <summary>
    /// Set after the first full fill in the underground parking zone, so the freeze and hide steps
    /// there run once while level completion is still signalled on each later fill.
    /// </summary>
    public static bool RampUndergroundImage;
    public GameObject CarAlarmSound;
    public Image HealthBar;
    int LightBlickCount;
    public static int CarCollisionCount;
    /// <summary>
    /// Health shared with TimerScript. It starts at 5 in Start and drops by exactly 1 per
    /// qualifying hit, so it passes through whole values such as 3 and 0.
    /// </summary>
    public static float TempForCarHealth;
    int LSBU;
	// Use this for initialization
	void Start () {

        isLiftDown = false;

        RampUndergroundImage = false;
        basls = FindObjectOfType<BarrierAndSignalLightsScript>();
        gms = FindObjectOfType(typeof(GameManagerScript)) as GameManagerScript;
        luds = FindObjectOfType(typeof(LifterUpDownScript)) as LifterUpDownScript;
        ccs = FindObjectOfType<CarCheckerScript>();
        pads = FindObjectOfType(typeof(PoliceAndDogScript)) as PoliceAndDogScript;
        // Each of these re-reads the Image on an Inspector-assigned object, so ParkingImage,
        // HealthBar and MessageBox must be set before Start runs or these lines throw.
        ParkingImage = ParkingImage.GetComponent<Image>();
        HealthBar = HealthBar.GetComponent<Image>();
        MessageBox = MessageBox.GetComponent<Image>();

        CarCollisionCount = 0;
        TempForCarHealth = 5.0f;

        // LevelSelectedByUser counts from 1 while Targets is indexed from 0, so level 3 aims at
        // Targets[2].
        int x = gms.LevelSelectedByUser - 1;
        transform.GetChild(0).gameObject.transform.LookAt(gms.Targets[x]);
        print(gms.Targets[x]);
        MessageBox.gameObject.SetActive(true);
        // Child 8 of the message box is the panel that OffMessageBox hides again.
        MessageBox.transform.GetChild(8).gameObject.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {

    }


    public void CarSoundOff()
    {
        CarAlarmSound.GetComponent<AudioSource>().Stop();
        gameObject.GetComponent<RCC_CarControllerV3>().engineRunning = false;
    }
    public void CarSoundOn()
    {
        gameObject.GetComponent<RCC_CarControllerV3>().engineRunning = true;
        CarAlarmSound.GetComponent<AudioSource>().Play();
    }
    public void OffMessageBox()
    {
        MessageBox.transform.GetChild(8).gameObject.SetActive(false);
        MessageBox.gameObject.SetActive(false);
    }

    /// <summary>
    /// Blinks the hit car's first child off and on at one-second intervals over seven seconds,
    /// ending with it off, and then disables the alarm source. A second hit within that time starts
    /// another coroutine that toggles the same child. WaitForSeconds uses scaled time, so the
    /// slow-motion zone stretches the blinking.
    /// </summary>
    IEnumerator Wait(GameObject col)
    {
        yield return new WaitForSeconds(1);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        CarAlarmSound.GetComponent<AudioSource>().enabled = false;
    }
    public void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "ParkedCarCollider")
        {
            // Worked example: after two hits health is 3, and HealthBarFunction fills the bar to 3
            // / 5 = 0.6.
            TempForCarHealth -= 1.0f;
            col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            CarAlarmSound.GetComponent<AudioSource>().enabled = true;
            StartCoroutine(Wait(col.gameObject));
            HealthBarFunction();
        }
        if (col.gameObject.tag == "Player")
        {
            TempForCarHealth -= 1.0f;
            HealthBarFunction();
        }
    }


    public void HealthBarFunction()
    {
        // Health is divided by the starting value of 5 so the bar runs from 1 at full health to 0
        // at none.
        y = TempForCarHealth / 5.0f;
        print(TempForCarHealth+ "      ");
        HealthBar.fillAmount = y;
    }

    void DelayForLightsOn()
    {
        basls.LightsOn();
    }

    public void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Finish")
        {
            ccs.CodeEnterAnim();
            pads.DogEnjoyStandingAnim();
            pads.ArgueAnim();
            // Invoke looks the method up by its string name, so renaming DelayForLightsOn silently
            // stops the lights coming on. The 2 second delay is in scaled time.
            Invoke("DelayForLightsOn", 2.0f);
        }


        if(col.gameObject.tag == "Respawn")
        {
            ParkingImage.gameObject.SetActive(true);
        }

        if(col.gameObject.tag == "RampBaseCollider")
        {
            ParkingImage.gameObject.SetActive(true);
        }

        if (col.gameObject.tag == "RampBaseColliderLevel6")
        {
            ParkingImage.gameObject.SetActive(true);
        }

        if (col.gameObject.tag == "RampBaseColliderLevel10")
        {
            ParkingImage.gameObject.SetActive(true);
        }


        if(col.gameObject.tag == "SignalRampUpLevel10")
        {
            luds.LiftUpLevel10(gameObject);
        }

        if (col.gameObject.tag == "RampUndergroundParkingCollider")
        {
            ParkingImage.gameObject.SetActive(true);
            luds.LiftUp(gameObject);
           
        }

        if(col.gameObject.tag == "VehicleRampDropCollider")
        {
            // Slow motion runs until the car enters UndergroundRampGroundCollider, where the time
            // scale goes back to 1.
            Time.timeScale = 0.3f;
            
        }

        if (col.gameObject.tag == "UndergroundRampGroundCollider")
        {
            Time.timeScale = 1.0f;
           

        }



        if (col.gameObject.tag == "GroundFloor")
        {
            basls.GroundFloorText();
        }
    }

    public void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Respawn")
        {
            // fillAmount is clamped to the range 0 to 1, so repeated additions end at exactly 1
            // and the equality test can succeed. About 143 physics steps are needed, roughly 2.9 s
            // at the default 0.02 s fixed step.
            ParkingImage.fillAmount += 0.007f;
            if(ParkingImage.fillAmount == 1)
            {
                // Making the body kinematic freezes the car in the spot before the level is
                // reported complete.
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                ParkingImage.fillAmount = 0;
                ParkingImage.gameObject.SetActive(false);
                col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                col.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                gms.OnLevelComplete();
               
            }
        }


        if (col.gameObject.tag == "RampBaseCollider")
        {
            ParkingImage.fillAmount += 0.007f;
            if(ParkingImage.fillAmount == 1)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                ParkingImage.fillAmount = 0;
                print("Image=0");
                ParkingImage.gameObject.SetActive(false);
                luds.LiftDown(gameObject);
                // Deactivating the zone stops further stay callbacks, so LiftDown runs once for
                // this ramp.
                col.gameObject.SetActive(false);
            }
        }

        if (col.gameObject.tag == "RampBaseColliderLevel6")
        {
            ParkingImage.fillAmount += 0.007f;
            if (ParkingImage.fillAmount == 1)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                print("RampBaseLevel6");
                ParkingImage.fillAmount = 0;
                ParkingImage.gameObject.SetActive(false);
                luds.LiftUpLevel6(gameObject);
                col.gameObject.SetActive(false);
            }
        }


        if (col.gameObject.tag == "RampBaseColliderLevel10")
        {
            ParkingImage.fillAmount += 0.007f;
            if (ParkingImage.fillAmount == 1)
            {
                print("RampBaseLevel10");
                ParkingImage.fillAmount = 0;
                ParkingImage.gameObject.SetActive(false);
                // Unlike the other ramp bases, this branch leaves the car's Rigidbody
                // non-kinematic before handing it to the level 10 lift.
                luds.LiftDownLevel10(gameObject);
                col.gameObject.SetActive(false);
            }
        }



        if (col.gameObject.tag == "RampUndergroundParkingCollider")
        {
            print("RampUndergroundParkingColliderStay");
            ParkingImage.fillAmount += 0.007f;
            if (ParkingImage.fillAmount == 1)
            {
                if (!RampUndergroundImage)
                {
                    print("FillImage");
                    gameObject.GetComponent<Rigidbody>().isKinematic = true;

                    ParkingImage.gameObject.SetActive(false);
                    col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    col.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    col.gameObject.transform.GetChild(2).gameObject.SetActive(false);

                }
                RampUndergroundImage = true;
                // Reset on every full fill, not only the first, so the gauge does not stay full.
                ParkingImage.fillAmount = 0;

                gms.OnLevelComplete();

            }

            
        }


        if (col.gameObject.tag == "UndergroundRampGroundCollider")
        {
            // Called on every physics step while the car stays in this zone, not once.
            gms.OnLevelFailed();
        }


    } //  OntriggerStay closed


    public Image MessageBox;
    GameObject AllSounds;
    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Respawn")
        {
            // Leaving a parking or ramp zone empties the gauge, so partial progress never carries
            // over to the next visit.
            ParkingImage.fillAmount = 0;
        }

        if(col.gameObject.tag == "Finish")
        {
            basls.BarrierDown();
        }
        if (col.gameObject.tag == "RampBaseCollider")
        {
            ParkingImage.fillAmount = 0;
        }

        if (col.gameObject.tag == "RampLevel6FirstFloorCollider")
        {
            // Leaving the level 6 first-floor zone lowers the lift that LiftUpLevel6 raised.
            luds.LiftDownLevel6();
        }
        if (col.gameObject.tag == "RampBaseColliderLevel6")
        {
            ParkingImage.fillAmount = 0;
        }
        if (col.gameObject.tag == "RampBaseColliderLevel10")
        {
            ParkingImage.fillAmount = 0;
        }

        // Floor labels change when the car leaves each floor's trigger. GroundFloor shows its text
        // on entry and closes it on exit.
        if (col.gameObject.tag == "1stFloor")
        {
            print("CallFirstFloorText");
            basls.FirstFloorText();
        }


        if (col.gameObject.tag == "2ndFloor")
        {
            basls.SecondFloorText();
        }

        if (col.gameObject.tag == "3rdFloor")
        {
            basls.ThirdFloorText();
        }

        if (col.gameObject.tag == "FourthFloor")
        {
            basls.FourthFloorText();
        }

        if (col.gameObject.tag == "FifthFloor")
        {
            basls.FifthFloorText();
        }

        if (col.gameObject.tag == "6thFloor")
        {
            basls.SixthFloorText();
        }

        if (col.gameObject.tag == "GroundFloor")
        {
            basls.CloseTextAndMessageBox();
        }

    }

}
