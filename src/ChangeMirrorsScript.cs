/*
 * Switches three mirror camera views on a car found by tag, each view with a pair of on/off UI
 * buttons. Every view is a child of the car's second child (index 1): index 0 is left, 1 is right
 * and 2 is rear. Each On or Off method flips the view object, swaps which button is visible and
 * records the new state in a static flag, so a repeated call finds the flag already set and does
 * nothing. Start must run before any toggle, because it finds the car.
 */
using UnityEngine;

public class ChangeMirrorsScript : MonoBehaviour
{
    /// <summary>
    /// Set only in Start. Every mirror method reaches its view through this car, so Start must have
    /// found it before any button is pressed.
    /// </summary>
    GameObject car;
    public GameObject LeftMirrorButtonOn;
    public GameObject LeftMirrorButtonOff;
    public GameObject RightMirrorButtonOn;
    public GameObject RightMirrorButtonOff;
    public GameObject RearMirrorButtonOn;
    public GameObject RearMirrorButtonOff;


    /// <summary>
    /// These flags are static and shared by every instance. Start clears them, because a scene load
    /// brings the buttons and cameras back to off.
    /// </summary>
    public static bool RightActive;
    public static bool RearActive;
    public static bool LeftActive = false;

    void Awake()
    {

    }
    void Start()
    {
       car= GameObject.FindGameObjectWithTag("Car_23");
       LeftActive = RightActive = RearActive = false;
        print("car 23 is = "+ car);
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    public void LeftMirrorViewOff()
    {
        if (LeftActive)
        {
            // The Off button is hidden and the On button shown, so the UI always offers the
            // opposite of the current state.
            car.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
            LeftMirrorButtonOff.SetActive(false);
            LeftMirrorButtonOn.SetActive(true);
            LeftActive = false;
        }
    }
    public void LeftMirrorViewOn()
    {
        if (!LeftActive)
        {
            car.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            LeftMirrorButtonOn.SetActive(false);
            LeftMirrorButtonOff.SetActive(true);
            LeftActive = true;
        }
    }


    public void RightMirrorViewOn()
    {
        if (!RightActive)
        {
            // The right view is the second child under the same parent as the left one, so a
            // different child order in the car's hierarchy would toggle the wrong view.
            car.transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(true);
            RightMirrorButtonOn.SetActive(false);
            RightMirrorButtonOff.SetActive(true);
            RightActive = true;
        }
    }
    public void RightMirrorViewOff()
    {
        if (RightActive)
        {
            car.transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(false);
            RightMirrorButtonOff.SetActive(false);
            RightMirrorButtonOn.SetActive(true);
            RightActive = false;
        }
    }

    public void RearMirrorViewOn()
    {
        if (!RearActive)
        {
            car.transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(true);
            RearMirrorButtonOn.SetActive(false);
            RearMirrorButtonOff.SetActive(true);
            RearActive = true;
        }
    }
    public void RearMirrorViewOff()
    {
        if (RearActive)
        {
            car.transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(false);
            RearMirrorButtonOff.SetActive(false);
            RearMirrorButtonOn.SetActive(true);
            RearActive = false;
        }
    }




}
