/*
 * Gives an object a one-shot click pop. It starts at 80% of its scale, grows to 110% of the
 * original x scale, shrinks back to that x scale and then removes this component, with all three
 * axes set from the current x scale.
 */
using UnityEngine;

public class ButtonClickEffect : MonoBehaviour {

	float timer;
	float speed;
	float start_x;
	int step;
	void Start () {
		start_x=transform.localScale.x;
		transform.localScale=new Vector3(transform.localScale.x*0.8f,transform.localScale.y*0.8f,transform.localScale.z*0.8f);
		speed=1.5F;
	}


	void Update () {
		float sc=transform.localScale.x;
		timer+=Time.deltaTime;
		if(step==0){
			transform.localScale=new Vector3(sc+Time.deltaTime*speed,sc+Time.deltaTime*speed,sc+Time.deltaTime*speed);
			// With start_x 1 and speed 1.5, growing from 0.8 to the 1.1 cap takes 0.2 seconds.
			if(transform.localScale.x>start_x*1.10f) {
				transform.localScale=new Vector3(start_x*1.10f,start_x*1.10f,start_x*1.10f);
				step=1;
			}
		}else{
			transform.localScale=new Vector3(sc-Time.deltaTime*speed,sc-Time.deltaTime*speed,sc-Time.deltaTime*speed);
			if(transform.localScale.x<start_x){
				transform.localScale=new Vector3(start_x,start_x,start_x);
			Destroy(this);}
		}
	}
}
