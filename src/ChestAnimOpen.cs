/*
 * Plays the reward stage of an opened chest. After 1.5 seconds, on the first such frame, a
 * chestType of zero or above reveals GetResorces and hands it the resource reward, while a
 * negative type reveals GetWeapon and grants a weapon. From then on the chest graphic slides down
 * at 25 units per second. Weapon rewards pick a prefab from WeaponCollector and copy its sprite to
 * GetWeapon. The item is recorded through Menu or written straight to PlayerPrefs.
 */
using UnityEngine;

public class ChestAnimOpen : MonoBehaviour {

	public GameObject ChestAnim;
	public GameObject GetResorces;
	public GameObject GetWeapon;
	float timer;
	public int chestType;
	public int chestAmount;
	int step;


	/// <summary>
	/// A chestAmount already set in the inspector or by whoever spawned the chest is kept. Only a
	/// zero amount takes the default for its type.
	/// </summary>
	void  SetAmount(int am){
		if(chestAmount==0)chestAmount=am;
	}

	void Start () {
		GetResorces.active=false;
		GetWeapon.active=false;
	}


	void Update () {
		timer+=Time.deltaTime;
		if(timer>1.50f){
			if(step==0&&chestType>=0){
				GetResorces.active=true;
				if(chestType==1){
					SetAmount(85);
					GetResorces.SendMessage("RandomCraftSource",chestAmount);
					GetResorces.SendMessage("SetResource");
					GameObject.Find("200.Craft").GetComponent<mainCraftSystem>().UpdateResourceViewSelected();
					}
				if(chestType==2){SetAmount(5); GetResorces.SendMessage("RandomRunes100p",chestAmount); GetResorces.SendMessage("SetResource");}
				if(chestType==3){SetAmount(40);GetResorces.SendMessage("RandomGem100p",chestAmount); GetResorces.SendMessage("SetResource");GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0,0);}

				if(chestType==4){SetAmount(1);GetResorces.SendMessage("ScrollGet",chestAmount); GetResorces.SendMessage("SetResource");GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0,0);}
			}

			if(step==0&&chestType<0){
				GetWeapon.active=true;

				if(chestType==-1){SetAmount(15);NewWeapon(chestAmount);}
				if(chestType==-2){SetAmount(21);NewWeapon(chestAmount);}
				if(chestType==-20){SetAmount(3); NewWeaponBonus(3);	}
				if(chestType==-21){SetAmount(6); NewWeaponBonus(6);	}
				// Types -105 and -110 are set by weeklyReward on days 5 and 10. They draw a bonus
				// index from 15-20 or 18-24.
				if(chestType==-105){SetAmount(6); NewWeaponBonus(Random.Range(15,21));	}
				if(chestType==-110){SetAmount(6); NewWeaponBonus(Random.Range(18,25));	}

			}
			// Setting step after both branches makes the reward fire once. Later frames only move
			// the chest.
			step=1;
			ChestAnim.transform.Translate(-Vector3.up*Time.deltaTime*25);
		}
	}

		public void NewWeapon(int maxWeap){
		// Integer Random.Range excludes its maximum, so maxWeap 15 gives indices 0-14. A maxWeap
		// of 21 is narrowed to 7-20.
		int num=Random.Range(0,maxWeap);

 		if(maxWeap==21){num=Random.Range(7,maxWeap);}

		// The weapon's child named weap2 supplies the sprite shown in the reveal.
		foreach (Transform ch in GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[num].transform){
			if(ch.name=="weap2"){
				GetWeapon.GetComponent<SpriteRenderer>().sprite=ch.GetComponent<SpriteRenderer>().sprite;
		}}
		GameObject.Find("Menu").GetComponent<Menu>().AddWeaponItem(num);
		}

	public void NewWeaponBonus(int maxWeap){
		int num=maxWeap;

		foreach (Transform ch in GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[num].transform){
			if(ch.name=="weap2"){
				GetWeapon.GetComponent<SpriteRenderer>().sprite=ch.GetComponent<SpriteRenderer>().sprite;
		}}
		AddWeaponItemHere(num);
		}

	/// <summary>
	/// Writes a new item record to PlayerPrefs. The incremented lastItem counter becomes the record
	/// key and is appended to the semicolon list in items. The record holds the weapon index
	/// followed by eight zero fields. Example: items "3;4", lastItem 4 and numItem 7 give key "5" =
	/// "7;0;0;0;0;0;0;0;0" and items "3;4;5".
	/// </summary>
	public void AddWeaponItemHere(int numItem){

		string items=PlayerPrefs.GetString("items");
		int lastItem=PlayerPrefs.GetInt("lastItem");
		string weapon=PlayerPrefs.GetString("weapon");
		lastItem++;
		if(items!=""){items+=";"+lastItem;}else{items+=(lastItem);}

		string baseItem=";0;0;0;0;0;0;0;0";
		// Splitting the base string gives nine fields, the first one empty, and numItem fills that
		// first field. The loop then rejoins the fields with semicolons.
		string[] txtSplit=baseItem.Split(";"[0]);
		txtSplit[0]=""+numItem;
		int s=1;
		string tempInv="";
		foreach(string ch in txtSplit){
			if(s==1){s=0;tempInv+=ch;}
			else{tempInv+=";"+ch;}
		}

		PlayerPrefs.SetString((""+lastItem),tempInv);
		PlayerPrefs.SetString("items",items);
		PlayerPrefs.SetInt("lastItem",lastItem);

	}

}
