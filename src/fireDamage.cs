using UnityEngine;

/// <summary>
/// Burning: deals dmg to this fighter's Stats each second for 10 seconds, then removes itself.
/// </summary>
public class fireDamage : MonoBehaviour {

	public float dmg;
	float timer;
	int ticks;

	void Update () {
		timer+=Time.deltaTime;
		if(timer>=ticks+1){
			ticks++;
			// Stats removes itself at death, so a dead fighter takes no more burns.
			Stats s=GetComponent<Stats>();
			if(s)s.DoDamage(dmg,0);
		}
		if(ticks>=10){
			Destroy(this);
		}
	}
}
