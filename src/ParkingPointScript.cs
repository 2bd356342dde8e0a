/*
 * Runs the same hold-to-park gauge from a parking spot's side. Entering a collider tagged
 * "Respawn" shows the gauge, and each stay step adds 0.007 until the clamped fill reaches 1. At
 * that point the object tagged "Car_23" is frozen and the gauge is reset and hidden. Exiting
 * empties the gauge.
 */
using UnityEngine;
using UnityEngine.UI;
public class ParkingPointScript : MonoBehaviour
{

    public Image ParkingImage;
    GameObject Car;

	// Use this for initialization
	void Start () {

        ParkingImage = ParkingImage.GetComponent<Image>();
         // If no active object carries this tag, Car is null and the full-gauge step throws.
         Car = GameObject.FindGameObjectWithTag("Car_23");
	}
	
	// Update is called once per frame
	void Update () {
		
	}




    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Respawn")
        {
            ParkingImage.gameObject.SetActive(true);
        } 
    }

    public void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Respawn")
        {
            ParkingImage.fillAmount += 0.007f;
            if (ParkingImage.fillAmount == 1)
            {
                Car.GetComponent<Rigidbody>().isKinematic = true;
                ParkingImage.fillAmount = 0;
                ParkingImage.gameObject.SetActive(false);
            }
        }
    }


    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Respawn")
        {
            ParkingImage.fillAmount = 0;
        }

    }
}
