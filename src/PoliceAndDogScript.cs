/*
 * Drives a police character's Animator bool "isStand" and a dog's legacy Animation clips, which
 * are cross-faded by clip name. Start sets the standing pose and dog seating. ArgueAnim, called by
 * CarScript at the finish trigger, clears the bool and one second later, through Invoke by name,
 * switches the dog to standing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoliceAndDogScript : MonoBehaviour
{

    public GameObject Dog;

    

	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Animator>().SetBool("isStand", true);
        Dog.GetComponent<Animation>().CrossFade("Enjoy Seating");

    }
	
	// Update is called once per frame
	void Update () {
		
	}


   public void ArgueAnim()
    {
        gameObject.GetComponent<Animator>().SetBool("isStand", false);
        Invoke("DogEnjoyStandingAnim", 1.0f);
    }

  public void IdleAnim()
    {
        gameObject.GetComponent<Animator>().SetBool("isStand", true);
    }

  public void DogEnjoySeatingAnim()
    {
        Dog.GetComponent<Animation>().CrossFade("Enjoy Seating");
    }

  public  void DogEnjoyStandingAnim()
    {
        Dog.GetComponent<Animation>().CrossFade("Enjoy standing");
    }

  public  void EndEnjoySeatingAnim()
    {
        Dog.GetComponent<Animation>().CrossFade("End Enjoy Seating");
        DogEnjoyStandingAnim();

    }

}
