/*
 * Drives a parking-game car and the scene around it through Unity physics callbacks keyed on
 * collider tags. Entering tagged triggers starts timed coroutines that step through signal-light
 * children and then play barrier-opening animations. Leaving those triggers stops the stored
 * routine and returns the barrier and lights to their closed state. Staying inside a parking
 * trigger fills ParkingImage bit by bit; a full bar freezes the car's Rigidbody, hides guide
 * arrows and disables that trigger. Hitting a parked car flashes its first child and sounds the
 * alarm for seven seconds, and four public methods move the car along its local axes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarParkingScript : MonoBehaviour
{
    public Image ParkingImage;
    public GameObject CarAlarmSound;
    public GameObject RoadParkingOutLights;
    public GameObject RoadParkingInLights;
    public GameObject RoadInBarrier;
    public GameObject CloseColliderNearBarrierInRoad;
    public GameObject CloseColliderNearBarrierOutRoad;
    /// <summary>
    /// Trigger objects switched on and off to gate the road-in sequence. NBIRIPCollider is disabled
    /// once reached. NBRIPCollider is re-enabled by an ANBIRP entry and disabled on leaving NBRIP,
    /// which also enables ANBRIPCollider.
    /// </summary>
    public GameObject ANBRIPCollider, NBRIPCollider, NBIRIPCollider, NBORPCollider;
    public GameObject PointerArrow;
    public GameObject OnRoadArrows;
    public GameObject EmptyGameObject;
    public GameObject SignalLightsRampUnderground;
    public GameObject BarrierNearRampUnderground;
    public GameObject RampUnderground;
    public GameObject SignalBarrierInUnderground;
    public GameObject SignalLightsInUnderground;
    public GameObject UndergroundFifthFloorParkingPointer;
    public GameObject RoadArrowsLevel3rd;
    public GameObject PointerArrowLevel3rd;
    public GameObject PointerArrowLevel4th;
    public GameObject RoadArrowLevel4th;
    /// <summary>
    /// Handles for coroutines that OnTriggerExit or a later OnTriggerEnter must stop. Each stays
    /// null until its routine first starts, hence the null checks before StopCoroutine.
    /// </summary>
    Coroutine undergroundLightsRoutine, rampLightsRoutine, outLightsRoutine;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces the assigned reference with the first Image component on the same GameObject;
        // throws here if the field is left unassigned.
        ParkingImage = ParkingImage.GetComponent<Image>();
        // Guide arrows start visible, and the parking completions in OnTriggerStay hide them;
        // RoadArrowsLevel3rd is not activated here and is only ever hidden.
        PointerArrow.SetActive(true);
        OnRoadArrows.SetActive(true);
        PointerArrowLevel3rd.SetActive(true);
        PointerArrowLevel4th.SetActive(true);
        RoadArrowLevel4th.SetActive(true);			
    }
 
    // Update is called once per frame
    void Update()
    {
	
    }

    /// <summary>
    /// Toggles the hit car's first child at one-second steps: off, on, off, on, off, on, off, so it
    /// ends off after seven seconds, then disables the AudioSource that OnCollisionEnter enabled.
    /// Each collision starts its own copy, none stored or stopped, so overlapping hits interleave
    /// their toggles and the first copy to finish silences the alarm.
    /// </summary>
    IEnumerator Wait(GameObject col)
    {        
        yield return new WaitForSeconds(1f);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
	yield return new WaitForSeconds(1f);
	col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
	yield return new WaitForSeconds(1f);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
	yield return new WaitForSeconds(1f);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
	yield return new WaitForSeconds(1f);
        col.gameObject.transform.GetChild(0).gameObject.SetActive(false);

        CarAlarmSound.GetComponent<AudioSource>().enabled = false;
        print("Wait");
    }

    /// <summary>
    /// Steps RoadParkingInLights by child index: child 2 off at 1 s, child 1 on at 2 s and off at 3
    /// s, child 0 on at 4 s as the barrier opens. Its handle is not kept, so it runs to the end
    /// even if the car leaves; NBIRIP and ANBIRP entries later reset the lights to child 2 alone.
    /// </summary>
    IEnumerator SignalLightsWait()
    {
        yield return new WaitForSeconds(1f);
        RoadParkingInLights.transform.GetChild(2).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        RoadParkingInLights.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        RoadParkingInLights.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        RoadParkingInLights.transform.GetChild(0).gameObject.SetActive(true);
        RoadInBarrier.GetComponent<Animation>().Play("Barrier_In_RoadParking");
    }

    /// <summary>
    /// Blinks all three out-road lights together, on and off four times one second apart, then at
    /// nine seconds leaves only child 2 lit. Re-entering NBORP stops the running copy and starts
    /// over, so two blink sequences never overlap.
    /// </summary>
    IEnumerator BlinkOutSignalsParking()
    {
        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        RoadParkingOutLights.transform.GetChild(2).gameObject.SetActive(true);
        RoadParkingOutLights.transform.GetChild(1).gameObject.SetActive(false);
        RoadParkingOutLights.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Same step pattern as the road entry, but the first delay is 2 s, so the barrier opens at
    /// five seconds. Leaving RampBarrierCollider stops it at any step and restores child 0 alone.
    /// </summary>
    IEnumerator RampLightsOnOff()
    {
        yield return new WaitForSeconds(2f);
        SignalLightsRampUnderground.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        SignalLightsRampUnderground.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        SignalLightsRampUnderground.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        SignalLightsRampUnderground.transform.GetChild(2).gameObject.SetActive(true);
        BarrierNearRampUnderground.GetComponent<Animation>().Play("Barrier_In_Ramp_Underground");
    }

    /// <summary>
    /// A solid collision rather than a trigger, and only objects tagged ParkedCarCollider react.
    /// Child 0 is lit at once so the flashing starts on, and Wait turns it off one second later.
    /// </summary>
    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "ParkedCarCollider")
        {
            col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
	    print("Call-1");				
	    CarAlarmSound.GetComponent<AudioSource>().enabled = true;
	    StartCoroutine(Wait(col.gameObject));            					
	}						   
    }


    /// <summary>
    /// Underground entrance version: child 0 off at 1 s, child 1 on at 2 s and off at 3 s, then
    /// child 2 on as the barrier opens at 4 s. Leaving UndergroundInParkingCollider stops it and
    /// resets the lights.
    /// </summary>
    IEnumerator SignalLightsOn()
    {
	yield return new WaitForSeconds(1f);
        SignalLightsInUnderground.transform.GetChild(0).gameObject.SetActive(false);
	yield return new WaitForSeconds(1f);
        SignalLightsInUnderground.transform.GetChild(1).gameObject.SetActive(true);
	yield return new WaitForSeconds(1f);
        SignalLightsInUnderground.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        SignalLightsInUnderground.transform.GetChild(2).gameObject.SetActive(true);
        SignalBarrierInUnderground.GetComponent<Animation>().Play("Barrier_In_Underground");
    }

    /// <summary>
    /// The tag checks are independent, but a collider carries one tag, so at most one branch runs
    /// per entry. Parking zones show the progress image that OnTriggerStay fills.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Respawn")
        {
            ParkingImage.gameObject.SetActive(true);         
        }
        if (col.gameObject.tag == "RampUndergroundParkingCollider")
        {            
            // Unparents the car, which the RampBase completion parents to RampUnderground, so
            // RampUpAnimation moves the ramp without carrying the car.
            gameObject.transform.SetParent(null);
            gameObject.transform.parent = null;
            RampUnderground.GetComponent<Animation>().Play("RampUpAnimation");
            ParkingImage.gameObject.SetActive(true);
        }

        if (col.gameObject.tag == "UndergroundFifthFloorParkingCollider")
        {
            ParkingImage.gameObject.SetActive(true);
        }

        if (col.gameObject.tag == "UndergroundInParkingCollider")
        {
            // The handle is kept so the exit handler can cut the light sequence short if the car
            // backs out.
            undergroundLightsRoutine = StartCoroutine(SignalLightsOn());
        }

        if (col.gameObject.tag == "RampBaseCollider")
        {
            ParkingImage.gameObject.SetActive(true);
        }

        if (col.gameObject.tag == "RampBarrierCollider")
        {
            rampLightsRoutine = StartCoroutine(RampLightsOnOff());
        }


        if (col.gameObject.tag == "NBRIP")
        {
            print("EnterNBRIP");
            // Each entry starts a fresh, unstored copy. Leaving NBRIP deactivates NBRIPCollider,
            // so it cannot fire again until an ANBIRP entry re-enables it.
            StartCoroutine(SignalLightsWait());              
        }
        if (col.gameObject.tag == "NBIRIP")
        {
            print("NBIRIP");
            // Resets the entry lights to child 2 alone and closes the barrier. Deactivating
            // NBIRIPCollider makes this a single reset, since nothing in this class turns it back
            // on.
            RoadParkingInLights.transform.GetChild(2).gameObject.SetActive(true);
            RoadParkingInLights.transform.GetChild(1).gameObject.SetActive(false);
            RoadParkingInLights.transform.GetChild(0).gameObject.SetActive(false);
            RoadInBarrier.GetComponent<Animation>().Play("Barrier_In_RoadParking_Close");
            NBIRIPCollider.SetActive(false);
        }
        // Shows the progress image, closes the barrier, resets the lights and re-arms
        // NBRIPCollider so the next entry can run the opening sequence again.
        if (col.gameObject.tag == "ANBIRP")
        {
            ParkingImage.gameObject.SetActive(true);
            RoadInBarrier.GetComponent<Animation>().Play("Barrier_In_RoadParking_Close");
            RoadParkingInLights.transform.GetChild(2).gameObject.SetActive(true);
            RoadParkingInLights.transform.GetChild(1).gameObject.SetActive(false);
            RoadParkingInLights.transform.GetChild(0).gameObject.SetActive(false);
            NBRIPCollider.SetActive(true);
        }
        if (col.gameObject.tag == "NBORP")
        {
            if (outLightsRoutine != null)
                StopCoroutine(outLightsRoutine);
            outLightsRoutine = StartCoroutine(BlinkOutSignalsParking());
        }

    }
    public void OnTriggerStay(Collider col)
    {      
        if (col.gameObject.tag == "Respawn")
        {
            print("RespawnTriggerStay");
            // Image clamps fillAmount to 0..1, so the sum stops at exactly 1 and the equality test
            // passes even though 0.005 steps do not add exactly in floating point. Filling takes
            // about 200 physics steps, about 4 s at the default 0.02 s fixed step.
            ParkingImage.fillAmount += 0.005f;            
            if (ParkingImage.fillAmount == 1)
            {
                // A kinematic Rigidbody is no longer moved by physics. Resetting and hiding the
                // bar readies it for the next zone, and deactivating the trigger object stops this
                // completion from running again.
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                OnRoadArrows.SetActive(false);
                PointerArrow.SetActive(false);
                PointerArrowLevel4th.SetActive(false);
                RoadArrowLevel4th.SetActive(false);
                ParkingImage.fillAmount = 0;
                ParkingImage.gameObject.SetActive(false);
                col.gameObject.SetActive(false);
            }
        }

        if (col.gameObject.tag == "RampUndergroundParkingCollider")
        {            
            // Same fill and completion as the Respawn zone, but no arrows are hidden.
            ParkingImage.fillAmount += 0.005f;
            if (ParkingImage.fillAmount == 1)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                ParkingImage.fillAmount = 0;
                ParkingImage.gameObject.SetActive(false);
                col.gameObject.SetActive(false);
            }
        }

        if (col.gameObject.tag == "UndergroundFifthFloorParkingCollider")
        {
            ParkingImage.fillAmount += 0.005f;
            if (ParkingImage.fillAmount == 1)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                // Only the level-3 arrows are hidden here; the Respawn zone hides the ground and
                // level-4 ones.
                RoadArrowsLevel3rd.SetActive(false);
                PointerArrowLevel3rd.SetActive(false);
                ParkingImage.fillAmount = 0;
                ParkingImage.gameObject.SetActive(false);
                col.gameObject.SetActive(false);
            }
        }

        if (col.gameObject.tag == "RampBaseCollider")
        {
            // Fills faster: 1 / 0.007 ≈ 142.9, so 143 steps, about 2.9 s at a 0.02 s fixed step.
            ParkingImage.fillAmount += 0.007f;
            if (ParkingImage.fillAmount == 1)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = true;

                // Snaps the car to EmptyGameObject's pose and parents it to RampUnderground, so
                // RampDownAnim carries the car down with the ramp. The
                // RampUndergroundParkingCollider entry later unparents it.
                gameObject.transform.position = EmptyGameObject.transform.position;
                gameObject.transform.rotation = EmptyGameObject.transform.rotation;
                gameObject.transform.SetParent(RampUnderground.transform);

                RampUnderground.GetComponent<Animation>().Play("RampDownAnim");
                ParkingImage.fillAmount = 0;
                ParkingImage.gameObject.SetActive(false);
                col.gameObject.SetActive(false);
            }
        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Respawn")
        {
            // Leaving a zone before the bar is full throws away the progress, so each parking
            // attempt starts from empty.
            ParkingImage.fillAmount = 0;
        }


        if (col.gameObject.tag == "RampUndergroundParkingCollider")
        {
            ParkingImage.fillAmount = 0;
        }

        if (col.gameObject.tag == "UndergroundFifthFloorParkingCollider")
        {
            ParkingImage.fillAmount = 0;
        }

        if (col.gameObject.tag == "UndergroundInParkingCollider")
        {
            // The null check covers an exit with no earlier entry.
            if (undergroundLightsRoutine != null)
                StopCoroutine(undergroundLightsRoutine);
            // Closes the barrier and lights child 0 alone, whether or not the opening sequence had
            // finished.
            SignalBarrierInUnderground.GetComponent<Animation>().Play("Barrier_In_Underground_Close");
            SignalLightsInUnderground.transform.GetChild(0).gameObject.SetActive(true);
            SignalLightsInUnderground.transform.GetChild(1).gameObject.SetActive(false);
            SignalLightsInUnderground.transform.GetChild(2).gameObject.SetActive(false);
        }

        if (col.gameObject.tag == "RampBaseCollider")
        {
            // Detaches the car if it drives off the ramp base after being parented there.
            gameObject.transform.SetParent(null);
            ParkingImage.fillAmount = 0;
        }

        if (col.gameObject.tag == "RampBarrierCollider")
        {
            if (rampLightsRoutine != null)
                StopCoroutine(rampLightsRoutine);
            BarrierNearRampUnderground.GetComponent<Animation>().Play("Barrier_In_Ramp_Underground_Close");
            SignalLightsRampUnderground.transform.GetChild(0).gameObject.SetActive(true);
            SignalLightsRampUnderground.transform.GetChild(1).gameObject.SetActive(false);
            SignalLightsRampUnderground.transform.GetChild(2).gameObject.SetActive(false);           
        }

        if (col.gameObject.tag == "NBRIP")
        {
            // Swaps which road-in trigger is live, so NBRIP fires once per approach.
            NBRIPCollider.SetActive(false);
            ANBRIPCollider.SetActive(true);                    
        }
    }

    /// <summary>
    /// Translate defaults to local space. Scaling by Time.deltaTime gives 2 units per second when
    /// called every frame; left is +z.
    /// </summary>
    public void left_move()
    {
        gameObject.transform.Translate(0, 0, 2 * Time.deltaTime);
    }

    public void right_move()
    {
        // Opposite of left_move: −z at the same speed.
        gameObject.transform.Translate(0, 0 , -2 * Time.deltaTime);
    }

    public void up_move()
    {
        // Local +x at 2 units per second.
        gameObject.transform.Translate(2 * Time.deltaTime, 0 , 0);
    }

    public void down_move()
    {
        // Local −x, the reverse of up_move.
        gameObject.transform.Translate(-2 * Time.deltaTime, 0  , 0);
    }
}
