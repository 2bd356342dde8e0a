using UnityEngine;

/// <summary>
/// Toggles the checker Animator's "isIdle" flag; starts idle.
/// </summary>
public class CarCheckerScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		this.gameObject.GetComponent<Animator> ().SetBool ("isIdle", true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void CodeEnterAnim()
	{
		this.gameObject.GetComponent<Animator> ().SetBool ("isIdle", false);
	}
	public void IdleAnim()
	{
		this.gameObject.GetComponent<Animator> ().SetBool ("isIdle", true);
	}
}
