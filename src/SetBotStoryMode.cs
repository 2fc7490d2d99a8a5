/*
 * Configures a story-mode opponent on wake. Difficulty, a weapon from index 14 up and a skin are
 * rolled at random, the weapon and body stats scale with the story level minus 16, and the fight
 * is started at the end.
 */
using UnityEngine;

public class SetBotStoryMode : MonoBehaviour {


	private int winCoef;
	public bool noweapon;
	void Awake () {

		// int.Parse throws if the stored string is not a number. For example, level 36 gives 20.
		winCoef = int.Parse(PlayerPrefs.GetString("StoryLevel"));
		winCoef -= 16;

		float fstat;

		GetComponent<BOT>().Difficult = Random.Range(9,11);

		GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(14,GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons.Length)];
		GetComponent<Controll>().SetSkin(Random.Range(1,GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head.Length));
			if(!noweapon){
				GameObject WepCrt =	Instantiate(Wep,transform.position,Wep.transform.rotation);
				WepCrt.GetComponent<WeaponMain>().damage += Random.Range(winCoef*0.3f,winCoef*1.1f);

				fstat = winCoef;
				if(fstat>30){fstat = 30;}
				WepCrt.GetComponent<WeaponMain>().chanceDisarm += Random.Range(1,fstat);

				fstat = winCoef;
				if(fstat>70){fstat = 70;}
				WepCrt.GetComponent<WeaponMain>().chanceCrit += Random.Range(1,fstat);

				fstat = winCoef/20.1f;
				if(fstat>1.5f){fstat = 1.5f;}
				WepCrt.GetComponent<WeaponMain>().critDamage += Random.Range(0.1f,fstat);

				fstat = winCoef/30.1f;
				if(fstat>1.5f){fstat = 1.5f;}
				WepCrt.GetComponent<WeaponMain>().stunCoeficient += Random.Range(0.1f,fstat);

				// Integer division comes first, so level 20 gives 6 and lifeSteal rises by 1 to 6.
				fstat = winCoef/3;
				WepCrt.GetComponent<WeaponMain>().lifeSteal += Random.Range(1,fstat);

				int am = Random.Range(0,4);
				fstat = winCoef;
				if(am==0){WepCrt.GetComponent<WeaponMain>().fireDamage += Random.Range(2,fstat);}
			}

				transform.parent.GetComponent<Stats>().hp += 10+Random.Range(winCoef*4f,winCoef*6f);
				transform.parent.GetComponent<Stats>().SetMaxHp();
				// For 20, (20+3)/-20 = -1.15 is raised to -0.8, and rand2 = 0.1+20/30 ≈ 0.77, so
				// stunResist drops by about 0.77 to 0.8.
				fstat = (winCoef+3)/-20f;
				if(fstat<-0.8f){fstat = -0.8f;}
				float rand2 = 0.1f+winCoef/30f;
				if(rand2>0.78f){rand2 = 0.78f;}
				transform.parent.GetComponent<Stats>().stunResist += Random.Range(-rand2,fstat);
				transform.parent.GetComponent<Stats>().chanceRevive += Random.Range(1,7);

				fstat = winCoef*0.7f;
				transform.parent.GetComponent<Stats>().regenHp += Random.Range(fstat*0.2f,fstat);

				GetComponent<Controll> ().startFight = true;
	}





}
