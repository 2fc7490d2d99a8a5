/*
 * Keeps the object moved 999 units right until timer seconds pass, then puts it back.
 */
using UnityEngine;

public class ExitButtonShow : MonoBehaviour {

	public float timer;

	void Start () {
		transform.Translate(Vector3.right*999);
	}


	void Update () {
		timer-=Time.deltaTime;
		if(timer<0){ transform.Translate(Vector3.right*-999);Destroy(this);}
	}
}
