/*
 * Drives a barrier gate and a three-lamp signal that appears both in the world and on a canvas
 * overlay, plus a floor message box that shows one child panel at a time. LightsOn runs a
 * coroutine that lights lamps 0, 1 and 2 in turn, one second apart, and then plays the open
 * animation. LightsOff runs the reverse sequence, plays the close animation and hides the canvas
 * three seconds later. BarrierDown cancels any running sequences, switches every lamp off, closes
 * the gate at once and resets the car checker and dog animations found in Start. The floor text
 * methods expect to be called in order, since each one hides only the panel before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BarrierAndSignalLightsScript : MonoBehaviour {

	/// <summary>
	/// Its children 0, 1 and 2 are the world lamps, and each is switched together with the child of
	/// the same index in CanvasSignalLights.
	/// </summary>
	public GameObject SignalLights;

	public Image FloorMessageBox;

	/// <summary>
	/// Both references are looked up once in Start and used only by BarrierDown.
	/// </summary>
	PoliceAndDogScript pads;
	CarCheckerScript ccs;

	/// <summary>
	/// Holds the close sequence so LightsOffCoroutineOff can stop it; it stays null until LightsOff
	/// has run.
	/// </summary>
	Coroutine trafficLightsOffRoutine;

	public GameObject CanvasSignalLights;

	void Start () 
	{
		ccs = FindObjectOfType<CarCheckerScript>();
		pads = FindObjectOfType<PoliceAndDogScript>();
		FloorMessageBox = FloorMessageBox.GetComponent<Image> ();

	}


	void Update () 
	{
		
	}

	/// <summary>
	/// Each lamp stays lit for one second, with a one-second gap between lamps, so lamp 2 comes on
	/// about four seconds after the call; lamp 2 is left lit and the gate opens.
	/// </summary>
	IEnumerator SignalLightsOnOff()
	{

		
			CanvasSignalLights.gameObject.SetActive (true);
			CanvasSignalLights.transform.GetChild (0).gameObject.SetActive (true);
			SignalLights.transform.GetChild (0).gameObject.SetActive (true);
			yield return new WaitForSeconds (1);
			CanvasSignalLights.transform.GetChild (0).gameObject.SetActive (false);
			SignalLights.transform.GetChild (0).gameObject.SetActive (false);

			yield return new WaitForSeconds (1);
			CanvasSignalLights.transform.GetChild (1).gameObject.SetActive (true);
			SignalLights.transform.GetChild (1).gameObject.SetActive (true);
			yield return new WaitForSeconds (1);
			CanvasSignalLights.transform.GetChild (1).gameObject.SetActive (false);
			SignalLights.transform.GetChild (1).gameObject.SetActive (false);

			yield return new WaitForSeconds (1);
			CanvasSignalLights.transform.GetChild (2).gameObject.SetActive (true);
			SignalLights.transform.GetChild (2).gameObject.SetActive (true);
			BarrierUp ();


	}

	public void LightsOnCoroutineOff()
	{
		// Halts every coroutine on this component, including a running TrafficLightsOff and a
		// pending CanvasSignalLightsOff.
		StopAllCoroutines ();
		StopCoroutine (SignalLightsOnOff ());

	}

	public void LightsOffCoroutineOff()
	{
		if (trafficLightsOffRoutine != null)
			StopCoroutine (trafficLightsOffRoutine);
	}

	public void LightsOn()
	{
		StartCoroutine (SignalLightsOnOff ());
	}

	/// <summary>
	/// Mirrors SignalLightsOnOff: lamp 2 goes out first, and about four seconds later lamp 0 is
	/// left lit as the gate closes.
	/// </summary>
	IEnumerator TrafficLightsOff()
	{
		yield return new WaitForSeconds (1);
		CanvasSignalLights.transform.GetChild (2).gameObject.SetActive (false);
		SignalLights.transform.GetChild (2).gameObject.SetActive (false);
		yield return new WaitForSeconds (1);
		CanvasSignalLights.transform.GetChild (1).gameObject.SetActive (true);
		SignalLights.transform.GetChild (1).gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		CanvasSignalLights.transform.GetChild (1).gameObject.SetActive (false);
		SignalLights.transform.GetChild (1).gameObject.SetActive (false);
		yield return new WaitForSeconds (1);
		CanvasSignalLights.transform.GetChild (0).gameObject.SetActive (true);
		SignalLights.transform.GetChild (0).gameObject.SetActive (true);
		this.gameObject.GetComponent<Animation> ().Play ("BarrierCloseAnim");
		// Runs as its own coroutine so the overlay stays visible for three more seconds after the
		// last lamp changes.
		StartCoroutine (CanvasSignalLightsOff ());

	}
	IEnumerator CanvasSignalLightsOff()
	{
		yield return new WaitForSeconds (3);
		CanvasSignalLights.gameObject.SetActive (false);
	}

	public void LightsOff()
	{
		// Each call starts a new sequence and overwrites this handle, so only the latest sequence
		// can be stopped through LightsOffCoroutineOff.
		trafficLightsOffRoutine = StartCoroutine(TrafficLightsOff());

	}

	public void BarrierUp()
	{
		this.gameObject.GetComponent<Animation> ().Play ("BarrierOpenAnim");
	
	}

	public void BarrierDown()
	{
		ccs.IdleAnim ();
		pads.DogEnjoySeatingAnim ();
		LightsOnCoroutineOff ();
		// Turns every lamp off whatever step the cancelled sequence had reached, then closes the
		// gate without the timed steps.
		CanvasSignalLights.transform.GetChild (2).gameObject.SetActive (false);
		SignalLights.transform.GetChild (2).gameObject.SetActive (false);
		CanvasSignalLights.transform.GetChild (1).gameObject.SetActive (false);
		SignalLights.transform.GetChild (1).gameObject.SetActive (false);
		CanvasSignalLights.transform.GetChild (0).gameObject.SetActive (false);
		SignalLights.transform.GetChild (0).gameObject.SetActive (false);
		this.gameObject.GetComponent<Animation> ().Play ("BarrierCloseAnim");
		CanvasSignalLights.gameObject.SetActive (false);

	}

	/// <summary>
	/// Children 0 to 6 are the floor panels; this shows only panel 0 and replays the pop-up
	/// animation.
	/// </summary>
	public void FirstFloorText()
	{
		FloorMessageBox.gameObject.SetActive (true);
		FloorMessageBox.gameObject.GetComponent<Animation>().Play("MssageBoxAnim");
		FloorMessageBox.transform.GetChild (1).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (2).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (3).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (4).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (5).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (6).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (0).gameObject.SetActive (true);
	}
	/// <summary>
	/// Expects panel 0 to be the one showing, as it is after FirstFloorText; calling the methods
	/// out of order can leave two panels active.
	/// </summary>
	public void SecondFloorText()
	{
		FloorMessageBox.transform.GetChild (0).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (1).gameObject.SetActive (true);
	}
	public void ThirdFloorText()
	{
		FloorMessageBox.transform.GetChild (1).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (2).gameObject.SetActive (true);
	}
	public void FourthFloorText()
	{
		FloorMessageBox.transform.GetChild (2).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (3).gameObject.SetActive (true);
	}
	public void FifthFloorText()
	{
		FloorMessageBox.transform.GetChild (3).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (4).gameObject.SetActive (true);
	}
	public void SixthFloorText()
	{
		FloorMessageBox.transform.GetChild (4).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (5).gameObject.SetActive (true);
	}
	/// <summary>
	/// Panel 6 is the last one; it stays active while the box is hidden, and the next
	/// FirstFloorText turns it off.
	/// </summary>
	public void GroundFloorText()
	{
		FloorMessageBox.transform.GetChild (5).gameObject.SetActive (false);
		FloorMessageBox.transform.GetChild (6).gameObject.SetActive (true);

	}
	public void CloseTextAndMessageBox()
	{
		FloorMessageBox.gameObject.GetComponent<Animation>().Stop("MssageBoxAnim");
		FloorMessageBox.transform.GetChild (5).gameObject.SetActive (false);
		FloorMessageBox.gameObject.SetActive (false);
	}
}
