/*
 * Shows the login reward calendar once per day. On a new day it moves the panel to the origin,
 * advances the stored day counter, colours the calendar and waits for the claim button. Claiming
 * on day 5 or 10 spawns a ChestAnimOpen chest with a bonus weapon, and other days spawn the daily
 * resource reward.
 */
using UnityEngine;
using System;
public class weeklyReward : MonoBehaviour {

	public GameObject dailyReward;
	public GameObject ChestOpen;
	int day;



	void Start () {
		day=PlayerPrefs.GetInt("dayNum2");
		int date=DateTime.Now.Day;
		int weekDay=PlayerPrefs.GetInt("weekDay4");

		// Only the day of the month is saved in weekDay4 and compared, and a match destroys the
		// panel at once.
		if(date==weekDay){Destroy (this.gameObject);return;}

		transform.position=Vector3.zero;


		PlayerPrefs.SetInt("weekDay4",date);
		// A missing counter (0) starts at 1. Otherwise the counter increments, and once it is
		// above 10 it wraps back to 1. Example: a stored 4 becomes 5.
		if(day>10){
			day=1;
			PlayerPrefs.SetInt("dayNum2",day);
		}else{
			if(day==0)day=1;
			else day++;
			PlayerPrefs.SetInt("dayNum2",day);
		}
		ColorPlaneDay();
	}

	/// <summary>
	/// Earlier days turn yellow, the current day turns green, and daySelecter moves onto the
	/// current day.
	/// </summary>
	void ColorPlaneDay(){
			
		if(day>1){GameObject.Find("d1").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>2){GameObject.Find("d2").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>3){GameObject.Find("d3").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>4){GameObject.Find("d4").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>5){GameObject.Find("d5").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>6){GameObject.Find("d6").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>7){GameObject.Find("d7").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>8){GameObject.Find("d8").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>9){GameObject.Find("d9").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		if(day>10){GameObject.Find("d10").GetComponent<SpriteRenderer>().color=new Color(1f,1f,0f);}
		GameObject.Find("d"+day).GetComponent<SpriteRenderer>().color=new Color(0,1f,0);
		GameObject.Find("daySelecter").transform.position=GameObject.Find("d"+day).transform.position;
	}


	void GetRewards(){
		if(day==5 || day==10 ){
			GameObject chest=Instantiate(ChestOpen,Camera.main.transform.position,ChestOpen.transform.rotation);
    	    // Day 5 gives chestType -105 and day 10 gives -110, which ChestAnimOpen maps to its
    	    // bonus weapon ranges.
    	    chest.GetComponent<ChestAnimOpen>().chestType=-100-day;
		}else{
			GameObject obj=Instantiate(this.dailyReward,this.transform.position,this.transform.rotation);
			obj.name="DailyReward";
    	    obj.GetComponent<GetResources>().DailyReward();
		}

	}
	




	void Update () {
		if(Input.GetMouseButtonDown(0)){
			var hit=Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero,0f);
			if(hit){
				if(hit.collider.tag=="Button"){
					// Claiming grants the reward and then removes the panel, so each day's reward
					// can be claimed only once.
					if(hit.collider.name=="b_getRewards"){
						GetRewards();
						Destroy (this.gameObject);
					}
				}
			}
		}



	}
}
