/*
 * Rolls random reward amounts for each game mode. SetResource then adds each positive amount to
 * its PlayerPrefs counter and shows it on that resource's TextMesh. Each mode method fills the
 * *Get fields through the Random* helpers and then calls SetResource. A field that a mode does not
 * roll, or a rune whose chance fails, keeps its previous value. Calling SetResource again credits
 * the same amounts again.
 */
using System;
using UnityEngine;

public class GetResources : MonoBehaviour
{

    /// <summary>
    /// Start keeps only one of the two buttons, chosen by this flag.
    /// </summary>
    public bool ShowReward;

    public int goldGet;
	public int gemGet;
	public int fireGet;
	public int starGet;
	public int sunGet;
	public int lightningGet;
	public int waterGet;
	public int scrollGet;
	public int woodGet;
	public int rockGet;
	public int ironGet;
	public int powderGet;
	public int lavaGet;
	public int diamondGet;


	// ресурсы
	public GameObject gold;
	public GameObject gem;
	public GameObject fire;
	public GameObject star;
	public GameObject sun;
	public GameObject lightning;
	public GameObject water;
	public GameObject scroll;
	public GameObject wood;
	public GameObject rock;
	public GameObject iron;
	public GameObject powder;
	public GameObject lava;
	public GameObject diamond;

	public GameObject buttonOk;
	public GameObject buttonReward;
	void Start () {
        if (ShowReward) {
            Destroy (buttonOk);
        } else {
            Destroy (buttonReward);
        }
    }

	public void StoryModeRes ()
    {
		RandomRunesSource (2);
		RandomCraftSource (12);
		// StoryLevel must be an integer string. At level 4, gold rolls from 2400, giving
		// 1200..2400, and gems roll from 6+4/4=7, giving 3..7.
		RandomGoldSource (2000+int.Parse(PlayerPrefs.GetString("StoryLevel"))*100);
		RandomGemSource (6+int.Parse(PlayerPrefs.GetString("StoryLevel"))/4);
		SetResource ();
	}
	public void StoryModeResDefeat ()
    {
		RandomRunesSource (0);
		RandomCraftSource (6);
		RandomGoldSource (500+int.Parse(PlayerPrefs.GetString("StoryLevel"))*50);
		SetResource ();
	}

    /// <summary>
    /// MainConfig passes 1 after a victory and 2 after a defeat. Any other value rolls nothing but
    /// still calls SetResource with whatever the fields already hold.
    /// </summary>
    public void MultiplayerModeRes(int wins) {
        if (wins == 1) {
            RandomRunesSource (1);
            RandomCraftSource (9);
            RandomGoldSource (800);
            RandomGemSource (1);
        }
        if (wins == 2) {
            RandomRunesSource (0);
            RandomCraftSource (5);
            RandomGoldSource (540);
            RandomGemSource (0);
        }
        SetResource ();
    }
    /// <summary>
    /// Worked example with death=7: runes 1+7/5=2, craft 10+(int)8.4=18, gold 500+1400=1900, gems
    /// 1+7/2=4. Each total is then passed to the random helpers, which pay out between half and the
    /// full amount.
    /// </summary>
    public void SurvivalModeRes(int death) {
        
       int runes = 1; // минимум 1 экземпляр руны
       int craft = 10; // минимум 10 экземпляров ресурса
       int gold = 500;
       int gem = 0;

        if (death > 1) {
            gem = 1; // если живёт дольше одной минуты дать 1 кристалл
        }


       runes += death/5; /// за каждые 5 минут +1 руна
       craft += (int)(death*1.2f); // за кждую минуту + 1,2 ресурса
       gold += death * 200; // за каждую минуту + 200 золота
       gem += death/2; // за каждые 2 минуты + 1 кристалл


        RandomRunesSource(runes);
        RandomCraftSource(craft);
        RandomGoldSource(gold);
        RandomGemSource(gem);

        SetResource ();

        
    }

    public void SetResource () {


        SavePref (gold, goldGet, "gold");

        SavePref (gem, gemGet, "gem");

        SavePref (fire, fireGet, "fireRune");

        SavePref (star, starGet, "starRune");

        SavePref (sun, sunGet, "sunRune");

        SavePref (lightning, lightningGet, "lightningRune");

        SavePref (water, waterGet, "waterRune");

        SavePref (scroll, scrollGet, "scrollUpgrade");

        SavePref (wood, woodGet, "wood");

        SavePref (iron, ironGet, "iron");

        SavePref (rock, rockGet, "rock");

        SavePref (powder, powderGet, "powder");

        SavePref (lava, lavaGet, "lava");

        SavePref (diamond, diamondGet, "diamond");
    }

	/// <summary>
	/// Amounts of zero or below are neither saved nor shown, so their label keeps its look. For a
	/// positive amount, textGo must have a TextMesh.
	/// </summary>
	void SavePref(GameObject textGo, int num, string prefName)
	{
		if (num > 0) {
			PlayerPrefs.SetInt (prefName, PlayerPrefs.GetInt (prefName) + num);
			textGo.GetComponent<TextMesh> ().text = num + "";
			textGo.GetComponent<TextMesh> ().color = Color.white;
		}
	}

	/// <summary>
	/// The int overload of Random.Range excludes its maximum, so num+1 makes the range num/2..num
	/// inclusive. For example, 12 gives 6..12 and 0 always gives 0. Each resource is rolled
	/// separately.
	/// </summary>
	public void RandomCraftSource (int num) {
		woodGet = UnityEngine.Random.Range (num / 2, num + 1);	

		rockGet =  UnityEngine.Random.Range (num / 2, num + 1);	

		ironGet =  UnityEngine.Random.Range (num / 2, num + 1);

		powderGet =  UnityEngine.Random.Range (num / 2, num + 1);	

		lavaGet =  UnityEngine.Random.Range (num / 2, num + 1);

		diamondGet =  UnityEngine.Random.Range (num / 2, num + 1);	
	}
	
	public void RandomGoldSource (int num) {
		goldGet = UnityEngine.Random.Range (num / 2, num + 1);
	}

	public void RandomGemSource (int num) {
		gemGet = UnityEngine.Random.Range (num / 2, num + 1);
	}

    public void RandomGem100p (int num) {
        gemGet = num;
    }

    /// <summary>
    /// Runes are always rolled here and gems are fixed at 25. SetGoldGem(0,0) is called on the
    /// object named Menu after the amounts are saved.
    /// </summary>
    public void DailyReward () {
        RandomRunes100p (5);
        RandomCraftSource(50);
        RandomGoldSource(8000);
        RandomGem100p(25);
        RandomScrollChance();
        SetResource ();
        GameObject.Find ("Menu").GetComponent<Menu>().SetGoldGem(0,0);
    }

    /// <summary>
    /// A one in six chance. On a miss, scrollGet is left unchanged rather than reset.
    /// </summary>
    public void RandomScrollChance () { 
        if (UnityEngine.Random.Range (0, 6) == 0) {
            scrollGet = 1;
        }
    }
	
	/// <summary>
	/// Chances per rune: fire 1/5, star 1/4, sun 1/3, lightning and water 1/2 each. With num=2, a
	/// rune that passes gets 1..2.
	/// </summary>
	public void RandomRunesSource (int num) {
		if (UnityEngine.Random.Range (0, 5) == 0 ) {
			fireGet = UnityEngine.Random.Range (num / 2, num + 1);	
		}
		
		if (UnityEngine.Random.Range (0, 4) == 0 ) {
			starGet =UnityEngine.Random.Range (num / 2, num + 1);	
		}

		if (UnityEngine.Random.Range (0, 3) == 0 ) {
			sunGet = UnityEngine.Random.Range (num / 2, num + 1);	
		}

		if (UnityEngine.Random.Range (0, 2) == 0 ) {
			lightningGet = UnityEngine.Random.Range (num / 2, num + 1);	
		}

		if (UnityEngine.Random.Range (0, 2) == 0 ) {
			waterGet = UnityEngine.Random.Range (num / 2, num + 1);	
		}
	}

    /// <summary>
    /// forget is never changed, so all five runes are always rolled.
    /// </summary>
    public void RandomRunes100p (int num) {
        int forget = 0;
        if (forget == 0) {
            fireGet = UnityEngine.Random.Range (num / 2, num + 1);  
        }
        
        if (forget == 0) {
            starGet =UnityEngine.Random.Range (num / 2, num + 1);   
        }

        if (forget == 0) {
            sunGet = UnityEngine.Random.Range (num / 2, num + 1);   
        }

        if (forget == 0) {
            lightningGet = UnityEngine.Random.Range (num / 2, num + 1); 
        }

        if (forget == 0) {
            waterGet = UnityEngine.Random.Range (num / 2, num + 1); 
        }
    }

    /// <summary>
    /// The argument is not used; one scroll is always granted.
    /// </summary>
    public void ScrollGet(int num) {
        scrollGet = 1;
    }
}
