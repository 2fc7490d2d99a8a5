/*
 * Holds a fighter's health and combat stats on the root object. It applies healing, damage, stun,
 * revival and death to the child body named _BodyMain, found in Start. The SetBot scripts change
 * hp and then call SetMaxHp. SetHpBar and SetHpMax store 1/hp so that the bar's x scale is 1 at
 * that health. Update heals by regenHp after each stretch of more than five seconds.
 */
using UnityEngine;

public class Stats : MonoBehaviour {

	public float maxHp;
	public float hp;
	public float stunResist;
	public float chanceRevive;
	public float regenHp;

	private GameObject playerHero;
	private GameObject curPlayer;
	private GameObject hpBar;

	/// <summary>
	/// Equals 1/hp at the time it was set, e.g. with 200 hp, 100 hp shows the bar at half width.
	/// </summary>
	private float coefHp;
	private float timerRegen;
	private int chanceRev;
	public void SetMaxHp(){
		maxHp = hp;
	}

	void Start(){
		foreach (Transform child in transform) {
			if (child.name == "_BodyMain") {
				curPlayer = child.gameObject;
			}
		}
		playerHero = GameObject.Find("_MainConfig").GetComponent<MainConfig>().players[0];
	}

	void Update(){
		timerRegen += Time.deltaTime;
		if(timerRegen>5){
			RestoreHp(regenHp);
			timerRegen = 0;
		}
	}

	public void RestoreHp(float rest){
		// At or above the maximum, the heal is dropped and hp is pinned to maxHp. Floating text
		// appears only for heals over 4.
		if(hp<maxHp){
			if(rest>4){
				GameObject prefab = Instantiate(GameObject.Find("restoreHp"),curPlayer.transform.position+new Vector3(0,3.5f,0),transform.rotation);
				prefab.GetComponent<TextMesh>().text = "+"+(int)rest;
				prefab.GetComponent<dmgTextEffect>().enabled = true;
			}
			hp += rest;
			if(hp>maxHp){hp=maxHp;}
			if(hpBar){
				hpBar.transform.localScale = new Vector3(hp * coefHp,1,1);	
			}
		}
		else{hp = maxHp;}
	}

	public void Revive(){
		hp = maxHp;
		GameObject prefab2 = Instantiate(GameObject.Find("effectRevive"),curPlayer.transform.position,transform.rotation);
		prefab2.SendMessage("DoScript",curPlayer);

	}

	public void DoDamage(float d, float stunCoef){
		hp -= d;

		GetComponent<AudioSource>().pitch = Random.Range(0.79f,1.15f);
		GetComponent<AudioSource>().Play();
		if(hp<0){
			hp = 0;

			bool bDeath = true;
			// An int in 0..99 is compared with chanceRevive, so that value acts as a percent.
			if(Random.Range(0,100)<chanceRevive){
				Revive();
				bDeath = false;
			}
			if(name=="HERO" && GameObject.Find("_MainConfig").GetComponent<MainConfig>().StoryMode ) {
				if (bDeath && chanceRev == 0) {
					chanceRev = 1;

					// Once per Stats (chanceRev), the hero is spared if players[1] is itself below
					// story level*2+15, e.g. 55 at level 20.
					if (GameObject.Find ("_MainConfig").GetComponent<MainConfig> ().players [1].transform.parent.GetComponent<Stats> ().hp < int.Parse (PlayerPrefs.GetString ("StoryLevel")) * 2 + 15) {
						bDeath = false;

						GameObject.Find ("reviveHero").SendMessage ("DoScript");
					}
				}
			} 

			if(bDeath){

				if(name!="HERO"){
					StartDeath();
				}
				else{
					GameObject.Find("_MainConfig").GetComponent<MainConfig>().Defeat();
					StartDeath();
				}


			}
		}
		if(curPlayer){
			// Stun is d/10 capped at 2, times stunCoef, times 1+stunResist: 30 damage, coefficient
			// 1.2 and resist -0.5 give 2*1.2*0.5 = 1.2.
			float stunT = d /10;
			if(stunT>2){
				stunT=2;
			}

			stunT*=stunCoef;

			if(stunResist<-0.8f){stunResist = -0.8f;}
			curPlayer.GetComponent<Controll>().stun = stunT*(stunResist+1);

			if(curPlayer==playerHero){
				Camera.main.GetComponent<CameraShake>().ShakeCamera(d*0.05f);
			}

		}
		if(hpBar){
			hpBar.transform.localScale = new Vector3(hp * coefHp,1,1);	
		}
	}

	public void AddVelocity(Vector2 velo){
		curPlayer.GetComponent<Rigidbody2D>().AddForce(velo*0.5f,ForceMode2D.Impulse);

		if(curPlayer.GetComponent<Controll>().weapon){
			curPlayer.GetComponent<Controll>().weapon.GetComponent<Rigidbody2D>().AddForce(velo*0.4f,ForceMode2D.Impulse);			
		}
	}


	public void SetHpBar(GameObject hb){
		if(hpBar==null){
			hpBar = hb;	
		}
		coefHp = 1/hp;
		SetMaxHp();
	}
	public void SetHpMax(){
		coefHp = 1/hp;
		SetMaxHp();
	}

	public void DisarmCharacter(){
		curPlayer.GetComponent<Controll>().ReleaseWeapon();
	}

	private void StartDeath(){
		if(name!="HERO"){
			GameObject.Find("_MainConfig").GetComponent<MainConfig>().deathNum++;
		}
		// Limbs remain for 15 seconds without joints, and the body drops its weapon before it is
		// destroyed. Destroying this component at the end stops regeneration.
		Destroy(hpBar.transform.parent.transform.parent.gameObject);

		foreach (Transform child in transform) {
			if(child.name!="_BodyMain"){
				Destroy(child.gameObject,15f);
				Destroy(child.GetComponent<bodyPointFix>());
				Destroy(child.GetComponent<HingeJoint2D>());
			}
			else{
				child.GetComponent<Controll>().ReleaseWeapon();
				Destroy(child.gameObject);	
			}
		}
		Destroy(this);
	}



}
