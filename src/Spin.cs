using UnityEngine;

/// <summary>
/// Roulette: turns the wheel for about 3 seconds, slowing down, then pays one random prize per spin.
/// </summary>
public class Spin : MonoBehaviour {

	public GameObject prize;
	float timer;
	int spins;

	public void DoSpin(){
		spins++;
		timer=3f;
	}

	void Update () {
		if(spins>0){
			timer-=Time.deltaTime;
			// The turning speed falls with the time left, so the wheel slows to a stop.
			transform.Rotate(Vector3.forward*Time.deltaTime*timer*300);
			if(timer<=0){
				while(spins>0){
					spins--;
					GivePrize();
				}
			}
		}
	}

	/// <summary>
	/// A fresh GetResources per prize, since SetResource pays all its current amounts.
	/// </summary>
	void GivePrize(){
		GameObject obj=Instantiate(prize,transform.position,prize.transform.rotation);
		GetResources res=obj.GetComponent<GetResources>();
		int kind=Random.Range(0,5);
		if(kind==0)res.RandomGoldSource(2000);
		if(kind==1)res.RandomGemSource(20);
		if(kind==2)res.RandomRunes100p(2);
		if(kind==3)res.RandomCraftSource(30);
		if(kind==4)res.ScrollGet(1);
		res.SetResource();
		GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0,0);
	}
}
