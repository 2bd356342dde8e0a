/*
 * Moves this object along the "carIn" iTween path over two seconds, easing in.
 */
using UnityEngine;

public class animatorStart : MonoBehaviour {

	void Start () {
	
		iTween.MoveTo (gameObject, iTween.Hash ("path", iTweenPath.GetPath ("carIn"), "easetype", iTween.EaseType.easeInSine, "time",2));
	}

	void Update () {
	
	}
}
