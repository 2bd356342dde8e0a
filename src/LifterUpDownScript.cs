/*
 * Animates a car lift or ramp and the message dialog that goes with it. Start adjusts the lift's
 * first child for the selected level: it hides one child on levels 2 and 6, and on level 10 it
 * hides two and shows a third. CarScript calls the Lift methods with the car. LiftDown,
 * LiftUpLevel6 and LiftDownLevel10 snap the car to a reposition marker and parent it to the lift
 * so the named animation carries it along, while LiftUp and LiftUpLevel10 unparent it. Each stage
 * switches numbered dialog children and plays the lift sound, and string-based Invoke chains close
 * the dialog after fixed delays.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifterUpDownScript : MonoBehaviour
{

    public Image ImageMessageDialog;
    public AudioClip liftSouned;
    GameManagerScript gms;
    public GameObject EmptyGOReposition;
    public GameObject EmptyGORepositionLevel2;
	// Use this for initialization
	void Start () {
        gms = FindObjectOfType(typeof(GameManagerScript)) as GameManagerScript;
        // ImageMessageDialog must be assigned in the Inspector. Its children 0 to 7 are the
        // per-stage messages switched below.
        ImageMessageDialog = ImageMessageDialog.GetComponent<Image>();

        if (gms.LevelSelectedByUser == 6)
        {
            transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
        }

        if (gms.LevelSelectedByUser == 2)
        {
            transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
        }
        if (gms.LevelSelectedByUser == 10)
        {
            transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}


  public void  OnTriggerEnter(Collider col)
    {


        if (col.gameObject.tag == "RampAnimCollider")
        {
            // Once the ramp animation reaches this collider, the lift sound stops, the dialog
            // changes message, and child 2 becomes non-kinematic so physics moves it again.
            gameObject.GetComponent<AudioSource>().Stop();
            ImageMessageDialog.transform.GetChild(1).gameObject.SetActive(false);
            ImageMessageDialog.transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }


        if(col.gameObject.tag == "MainCamera")
        {
            ImageMessageDialog.transform.GetChild(3).gameObject.SetActive(false);
            ImageMessageDialog.transform.GetChild(4).gameObject.SetActive(true);
            Invoke("OffMessageBox", 4.0f);
            transform.GetChild(2).gameObject.GetComponent<Rigidbody>().isKinematic = false;
            // Detaching child 2 releases it from the lift. SetParent keeps its world position by
            // default, so it does not jump.
            transform.GetChild(2).gameObject.transform.SetParent(null);
            transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
           
        }
    }

    public void LifterSoundOff()
    {
        gameObject.GetComponent<AudioSource>().Stop();
    }

    public void LifterSoundOn()
    {
        gameObject.GetComponent<AudioSource>().Play();
    }

    public void OffMessageBox()
    {
        ImageMessageDialog.transform.GetChild(4).gameObject.SetActive(false);
        ImageMessageDialog.gameObject.GetComponent<Animation>().Stop("MssageBoxAnim");
        ImageMessageDialog.gameObject.SetActive(false);
    }
  public  void LiftDown(GameObject car)
    {
        car.transform.position = EmptyGORepositionLevel2.transform.position;
        car.transform.rotation = EmptyGORepositionLevel2.transform.rotation;
        car.transform.SetParent(transform);
        ImageMessageDialog.gameObject.SetActive(true);
        ImageMessageDialog.gameObject.GetComponent<Animation>().Play("MssageBoxAnim");
        ImageMessageDialog.transform.GetChild(1).gameObject.SetActive(true);
        // Assigning the clip and calling Play, rather than PlayOneShot, makes this the source's
        // current clip, which the Stop in LifterSoundOff and in the RampAnimCollider branch act
        // on.
        gameObject.GetComponent<AudioSource>().clip = liftSouned;
        gameObject.GetComponent<AudioSource>().Play();
        gameObject.GetComponent<Animation>().Play("RampDownAnim");
    }

  public void LiftUp(GameObject car)
    {
        ImageMessageDialog.gameObject.GetComponent<Animation>().Stop("MssageBoxAnim");
        ImageMessageDialog.transform.GetChild(0).gameObject.SetActive(false);
        ImageMessageDialog.gameObject.SetActive(false);
        // Unparenting the car before the up animation leaves it in place instead of carried by the
        // lift.
        car.transform.SetParent(null);
        gameObject.GetComponent<AudioSource>().PlayOneShot(liftSouned);
        gameObject.GetComponent<Animation>().Play("RampUpAnimation");
    }


    /// <summary>
    /// Takes no car and only shows dialog child 2 and plays the down animation. CarScript calls it
    /// when the car leaves the level 6 first-floor zone.
    /// </summary>
    public void LiftDownLevel6()
    {
        ImageMessageDialog.gameObject.SetActive(true);
        ImageMessageDialog.gameObject.GetComponent<Animation>().Play("MssageBoxAnim");
        ImageMessageDialog.transform.GetChild(2).gameObject.SetActive(true);
        gameObject.GetComponent<AudioSource>().PlayOneShot(liftSouned);
        gameObject.GetComponent<Animation>().Play("RampDownLevel6Anim");
    }

    public void LiftUpLevel6(GameObject car)
    {
        car.transform.position = EmptyGOReposition.transform.position;
        car.transform.rotation = EmptyGOReposition.transform.rotation;
        car.transform.SetParent(transform);
        ImageMessageDialog.gameObject.SetActive(true);
        ImageMessageDialog.gameObject.GetComponent<Animation>().Play("MssageBoxAnim");
        ImageMessageDialog.transform.GetChild(2).gameObject.SetActive(false);
        ImageMessageDialog.transform.GetChild(3).gameObject.SetActive(true);

        gameObject.GetComponent<AudioSource>().PlayOneShot(liftSouned);
        gameObject.GetComponent<Animation>().Play("RampUpLevel6Anim");
    }



    public void LiftDownLevel10(GameObject car)
    {
        car.transform.position = EmptyGORepositionLevel2.transform.position;
        car.transform.rotation = EmptyGORepositionLevel2.transform.rotation;
        car.transform.SetParent(transform);
        ImageMessageDialog.gameObject.SetActive(true);
        ImageMessageDialog.gameObject.GetComponent<Animation>().Play("MssageBoxAnim");
        ImageMessageDialog.transform.GetChild(5).gameObject.SetActive(true);
        gameObject.GetComponent<AudioSource>().PlayOneShot(liftSouned);
        gameObject.GetComponent<Animation>().Play("RampLevel10Anim");
        // Starts a 7 second chain: after 4 s CarParkMessage swaps dialog child 5 for 7, and 3 s
        // later MessageBoxOffLevel10 closes the dialog. Both steps are invoked by string name.
        Invoke("CarParkMessage", 4.0f);
    }


    public void LiftUpLevel10(GameObject car)
    {
        car.transform.SetParent(null);
        gameObject.GetComponent<AudioSource>().PlayOneShot(liftSouned);
        gameObject.GetComponent<Animation>().Play("RampLevel10UpAnim");
    }

    public void CarParkMessage()
    {
        ImageMessageDialog.transform.GetChild(5).gameObject.SetActive(false);
        ImageMessageDialog.transform.GetChild(7).gameObject.SetActive(true);
        Invoke("MessageBoxOffLevel10", 3.0f);
    }

    public void MessageBoxOffLevel10()
    {
        ImageMessageDialog.transform.GetChild(7).gameObject.SetActive(false);
        ImageMessageDialog.gameObject.GetComponent<Animation>().Stop("MssageBoxAnim");
        ImageMessageDialog.gameObject.SetActive(false);
    }
}
