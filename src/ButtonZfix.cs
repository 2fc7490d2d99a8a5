/*
 * Pulses an object's x and y scale without end, between its starting size and startSc*scale at
 * speed units per second, keeping z at 1.
 */
using UnityEngine;

public class ButtonZfix : MonoBehaviour {

	float sc;
	float startSc;
	int step;
	public float scale;
	public float speed;
	void Start () {
		sc=transform.localScale.x;
		startSc=sc;
		// Zero inspector values fall back to 0.30 and 1.20. Because step starts at 1, the first
		// motion is a shrink below the start size.
		if(speed==0f)speed=0.30f;
		if(scale==0f)scale=1.20f;
		step=1;
	}


	void Update () {


		if(step==0){
			sc+=Time.deltaTime*speed;
			transform.localScale=new Vector3(sc,sc,1f);
			if(sc>startSc*scale) step=1;
		}else{
			sc-=Time.deltaTime*speed;
			transform.localScale=new Vector3(sc,sc,1f);
			if(sc<startSc) step=0;
		
		}




	}
}
