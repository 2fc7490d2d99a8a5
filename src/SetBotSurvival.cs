/*
 * Configures a survival-mode opponent on wake from MainConfig.deathNum, which Stats.StartDeath
 * raises for each non-HERO death. Counts 0 to 9 each set a fixed difficulty and fixed weapon and
 * skin index ranges. Counts 0 to 4 also cut the bot's health and reset its maximum. From 10 on,
 * the weapon is boosted in step with the count, and above 10 the body is boosted too. Whichever
 * branch runs, or none, the fight is started at the end.
 */
using UnityEngine;

public class SetBotSurvival : MonoBehaviour {

	private int winCoef;
	public bool noweapon;
	void Awake () {
		
		winCoef = GameObject.Find ("_MainConfig").GetComponent<MainConfig> ().deathNum;

		// The first bot has 60 hp less than its prefab. The cut shrinks by steps to 15 at count 4,
		// and SetMaxHp makes the reduced value the maximum.
		if (winCoef == 0) {
			GetComponent<BOT> ().Difficult = 3;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [1];
			GetComponent<Controll> ().SetSkin (0);
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
			transform.parent.GetComponent<Stats> ().hp -= 60;
			transform.parent.GetComponent<Stats> ().SetMaxHp ();
		}
		if (winCoef == 1) {
			GetComponent<BOT> ().Difficult = 4;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (1, 4)];
			GetComponent<Controll> ().SetSkin (0);
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
			transform.parent.GetComponent<Stats> ().hp -= 50;
			transform.parent.GetComponent<Stats> ().SetMaxHp ();
		}
		if (winCoef == 2) {
			GetComponent<BOT> ().Difficult = 4;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (1, 6)];
			GetComponent<Controll> ().SetSkin (Random.Range (0, 2));
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
			transform.parent.GetComponent<Stats> ().hp -= 40;
			transform.parent.GetComponent<Stats> ().SetMaxHp ();
		}

		if (winCoef == 3) {
			GetComponent<BOT> ().Difficult = 4;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (0, 7)];
			GetComponent<Controll> ().SetSkin (Random.Range (0, 3));
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
			transform.parent.GetComponent<Stats> ().hp -= 30;
			transform.parent.GetComponent<Stats> ().SetMaxHp ();
		}

		if (winCoef == 4) {
			GetComponent<BOT> ().Difficult = 5;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (0, 15)];
			GetComponent<Controll> ().SetSkin (Random.Range (0, 3));
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
			transform.parent.GetComponent<Stats> ().hp -= 15;
			transform.parent.GetComponent<Stats> ().SetMaxHp ();
		}
		if (winCoef == 5) {
			GetComponent<BOT> ().Difficult = 6;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (0, 15)];
			GetComponent<Controll> ().SetSkin (Random.Range (0, 4));
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
		}
		if (winCoef == 6) {
			GetComponent<BOT> ().Difficult = 8;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (0, 15)];
			GetComponent<Controll> ().SetSkin (Random.Range (0, 5));
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
		}

		if (winCoef == 7) {
			GetComponent<BOT> ().Difficult = 8;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (0, 19)];
			GetComponent<Controll> ().SetSkin (Random.Range (0, 5));
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
		}

		if (winCoef == 8) {
			// Difficulty equals the count here, i.e. 8.
			GetComponent<BOT> ().Difficult = winCoef;
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (5, 19)];
			GetComponent<Controll> ().SetSkin (Random.Range (2, 7));
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
		}
		if (winCoef == 9) {
			GetComponent<BOT> ().Difficult = Random.Range(8,11);
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (5, 22)];
			GetComponent<Controll> ().SetSkin (Random.Range (3, GameObject.Find ("_SkinCollector").GetComponent<SkinCollector> ().head.Length));
			if (!noweapon) {
				Instantiate (Wep, transform.position, Wep.transform.rotation);
			}
		}
		if (winCoef >= 10) {
			GetComponent<BOT> ().Difficult = Random.Range(9,11);

			// Only the weapon index start is capped at 17. The boosts below use the full count and
			// keep growing, e.g. count 25 picks from index 17 up yet adds 17 to 42.5 damage.
			int w = winCoef;
			if (w > 17) {
				w = 17;
			}
			
			GameObject Wep = GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [Random.Range (w, GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons.Length)];
			GetComponent<Controll> ().SetSkin (Random.Range (4, GameObject.Find ("_SkinCollector").GetComponent<SkinCollector> ().head.Length));
			if (!noweapon) {
				GameObject WepCrt = Instantiate (Wep, transform.position, Wep.transform.rotation);
				WepCrt.GetComponent<WeaponMain> ().damage += Random.Range (winCoef - 8, winCoef * 1.7f);
				WepCrt.GetComponent<WeaponMain> ().chanceDisarm += Random.Range (2, winCoef + 3);
				WepCrt.GetComponent<WeaponMain> ().chanceCrit += Random.Range (2, winCoef + 4);
				WepCrt.GetComponent<WeaponMain> ().critDamage += Random.Range (0.1f, 1.1f);
				WepCrt.GetComponent<WeaponMain> ().stunCoeficient += Random.Range (0.1f, 1.3f);
				WepCrt.GetComponent<WeaponMain> ().lifeSteal += Random.Range (1, winCoef + 4);
				if (Random.Range (0, 4) == 0) {
					// One chance in four. Fire damage scales with the count, e.g. 18 to 39 at
					// count 12, since the int maximum is excluded.
					WepCrt.GetComponent<WeaponMain> ().fireDamage += Random.Range (6 + winCoef, 28 + winCoef);
				}
			}
			if (winCoef > 10) {
				// Count 11 adds 51 to 120 hp, as the int maximum of 121 is excluded.
				transform.parent.GetComponent<Stats> ().hp += Random.Range (40 + winCoef, winCoef * winCoef);
				transform.parent.GetComponent<Stats> ().SetMaxHp ();
				// rand2 = 0.1 + count/20, capped at 0.78 from count 14 on. Count 11 gives 0.65, so
				// stunResist drops by 0.65 to 0.8.
				float rand2 = 0.1f+winCoef/20f;
				if(rand2>0.78f){rand2 = 0.78f;}
				transform.parent.GetComponent<Stats> ().stunResist += Random.Range (-rand2, -0.8f);
				transform.parent.GetComponent<Stats> ().chanceRevive += Random.Range (1, 7);
				// Regeneration, applied by Stats after each stretch of more than five seconds,
				// grows with the count, e.g. 11 to 21 at count 11.
				transform.parent.GetComponent<Stats> ().regenHp += Random.Range (winCoef, winCoef*2);
			}
		} 

		// Runs for every count, including counts no branch matched.
		GetComponent<Controll>().startFight=true;
	}



}
