using UnityEngine;

public class HornScript : MonoBehaviour
{
    public AudioClip horn_sound;

    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void HornPress()
    {
        // PlayOneShot lets repeated presses overlap instead of restarting the clip. It needs an
        // AudioSource on this object.
        gameObject.GetComponent<AudioSource>().PlayOneShot(horn_sound);
    }
}
