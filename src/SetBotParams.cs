/*
 * Configures a bot when it wakes, using a progress level read as an int from player preferences.
 * Levels 0 to 9 each set a fixed difficulty, a weapon index range in the shared weapon list and a
 * skin index range. From level 10 on, the spawned weapon's stats are raised, and above 10 the
 * parent Stats is raised too. Stats.SetMaxHp copies the current hp into maxHp, so it is called
 * right after the hp change. No branch matches a negative level, so such a bot keeps its prefab
 * defaults.
 */
using UnityEngine;

public class SetBotParams : MonoBehaviour {

	/// <summary>
	/// Level read from the "winCoef" preference. GetInt yields 0 when the key is absent, which
	/// selects the easiest branch.
	/// </summary>
	private int winCoef;
	public bool mode5;
	public bool noweapon;
	void Awake () {

		winCoef = PlayerPrefs.GetInt("winCoef");

		if(!noweapon){
			// With mode5 set and a weapon allowed, levels 10 to 13 are rerolled into 8..13, since
			// the int Range maximum is exclusive. Such a bot may drop into the 8 or 9 branch and
			// skip the stat boosts.
			if(mode5&&winCoef < 14 && winCoef > 9){
				winCoef = Random.Range(8,14);
			}
		}

		// At most one of the following branches runs. Each one looks up the weapon prefab even
		// when noweapon is set; only the spawn is skipped.
		if(winCoef==0){
			GetComponent<BOT>().Difficult = 8;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[1];
			GetComponent<Controll>().SetSkin(0);
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}
		if(winCoef==1){
			GetComponent<BOT>().Difficult = 9;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(1,4)];
			GetComponent<Controll>().SetSkin(0);
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}
		if(winCoef==2){
			GetComponent<BOT>().Difficult = 9;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(1,4)];
			GetComponent<Controll>().SetSkin(Random.Range(0,2));
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}

		if(winCoef==3){
			GetComponent<BOT>().Difficult = 9;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(1,4)];
			GetComponent<Controll>().SetSkin(Random.Range(0,3));
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}

		if(winCoef==4){
			GetComponent<BOT>().Difficult = 9;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0,15)];
			GetComponent<Controll>().SetSkin(Random.Range(0,3));
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}
		if(winCoef==5){
			GetComponent<BOT>().Difficult = 9;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0,15)];
			GetComponent<Controll>().SetSkin(Random.Range(0,4));
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}
		if(winCoef==6){
			GetComponent<BOT>().Difficult = 9;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0,15)];
			GetComponent<Controll>().SetSkin(Random.Range(0,5));
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}

		if(winCoef==7){
			GetComponent<BOT>().Difficult = 9;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0,19)];
			GetComponent<Controll>().SetSkin(Random.Range(0,5));
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}

		if(winCoef==8){
			GetComponent<BOT>().Difficult = 10;
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(5,19)];
			GetComponent<Controll>().SetSkin(Random.Range(2,7));
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}
		if(winCoef==9){
			GetComponent<BOT>().Difficult = Random.Range(8,11);
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(5,22)];
			GetComponent<Controll>().SetSkin(Random.Range(3,GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head.Length));
			if(!noweapon){Instantiate(Wep,transform.position,Wep.transform.rotation);}
		}
		// Difficulty is rolled before the clamp. Capping the level at 15 keeps the lowest weapon
		// index at 15 or below, e.g. level 20 picks from index 15 up to Length-1.
		if(winCoef>=10){
			GetComponent<BOT>().Difficult = Random.Range(9,11);

			if(winCoef>15){winCoef=15;}
			GameObject Wep = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(winCoef,GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons.Length)];
			GetComponent<Controll>().SetSkin(Random.Range(4,GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head.Length));
			if(!noweapon){
				GameObject WepCrt =	Instantiate(Wep,transform.position,Wep.transform.rotation);
				// The float bound selects the float overload, whose maximum is inclusive: level 12
				// adds 4 to 18 damage. The int calls below exclude their maximum, so level 12 adds
				// 2 to 14 disarm chance.
				WepCrt.GetComponent<WeaponMain>().damage += Random.Range(winCoef-8,winCoef*1.5f);
				WepCrt.GetComponent<WeaponMain>().chanceDisarm += Random.Range(2,winCoef+3);
				WepCrt.GetComponent<WeaponMain>().chanceCrit += Random.Range(2,winCoef+4);
				WepCrt.GetComponent<WeaponMain>().critDamage += Random.Range(0.1f,1.1f);
				WepCrt.GetComponent<WeaponMain>().stunCoeficient += Random.Range(0.1f,1.3f);
				WepCrt.GetComponent<WeaponMain>().lifeSteal += Random.Range(1,winCoef+4);
				// One chance in four adds 6 to 47 fire damage.
				if(Random.Range(0,4)==0){WepCrt.GetComponent<WeaponMain>().fireDamage += Random.Range(6,48);}
			}
			// Level 10 gets the weapon boosts only. From 11 on, the parent Stats is raised as
			// well, e.g. level 12 adds 52 to 143 hp, which SetMaxHp then makes the new maximum.
			if(winCoef>10){
				transform.parent.GetComponent<Stats>().hp += Random.Range(40+winCoef,winCoef*winCoef);
				transform.parent.GetComponent<Stats>().SetMaxHp();
				// Adds a negative amount between -0.8 and -0.1, lowering stunResist.
				// Stats.DoDamage floors stunResist at -0.8.
				transform.parent.GetComponent<Stats>().stunResist += Random.Range(-0.1f,-0.8f);
				transform.parent.GetComponent<Stats>().chanceRevive += Random.Range(1,7);
				transform.parent.GetComponent<Stats>().regenHp += Random.Range(1,14);
			}
		}

	}

}
