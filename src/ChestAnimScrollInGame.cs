/*
 * After 1.5 seconds, reveals GetWeapon and adds one to the saved scrollUpgrade count, only on the
 * first such frame. It then keeps sliding the chest graphic down at 25 units per second.
 */
using UnityEngine;

public class ChestAnimScrollInGame : MonoBehaviour {

	public GameObject ChestAnim;
	public GameObject GetWeapon;
	float timer;
	int step;

	void Start () {
		GetWeapon.active=false;
	}


	void Update () {
		timer+=Time.deltaTime;
		if(timer>1.50f){
			if(step==0){GetWeapon.active=true;
			PlayerPrefs.SetInt("scrollUpgrade",PlayerPrefs.GetInt("scrollUpgrade")+1);
			}

			step=1;
			ChestAnim.transform.Translate(-Vector3.up*Time.deltaTime*25);
		}
	}
}
