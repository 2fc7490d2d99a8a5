/*
 * Drives the weapon upgrade panel, where runes or scrolls plus gold raise the stats of one saved
 * item. An item's stats live in PlayerPrefs under its name as a semicolon list. Field 2 sets the
 * price, and fields from 2 on are increased by the selected delta string. Clicking a rune selects
 * it and recomputes the button state. Clicking an enabled upgrade button spends the resources,
 * adds the deltas, and refreshes the panel, the counters and the itemSelected display. A button is
 * clickable only while it carries the Button tag.
 */
using UnityEngine;

public class weaponUpgradePanel: MonoBehaviour {

	string itemName;
	/// <summary>
	/// Runes needed per upgrade: twice field 2 of the item, with that field clamped to at least 1.
	/// The gold cost is this value times 1000.
	/// </summary>
	int runeReq;
	string selectedRune;
	GameObject runeSelectBg;
	GameObject upgradeButtonPanel;
	int curRuneCount;
	/// <summary>
	/// PlayerPrefs key of the selected rune's stock. itemHash below holds the matching delta string
	/// for AddStatsToItem.
	/// </summary>
	string curRunePrefName;
	string itemHash;
	bool canBuy;
	void Start(){

		runeSelectBg=GameObject.Find("runeSelectBg");
		upgradeButtonPanel=GameObject.Find("upgradeButtonPanel");
		canBuy=false;
		CheckUpdateButton();
		
	}

	/// <summary>
	/// Both buttons are untagged first so they ignore clicks. bb_upgrade is tagged and turned green
	/// only when the selected stock and the gold both cover the cost. Otherwise the rune button is
	/// greyed if runes are short and the cost text turns red if gold is short. Any scrollUpgrade
	/// stock enables the scroll button.
	/// </summary>
	void CheckUpdateButton(){
		GameObject.Find("bb_upgrade").tag="Untagged";
		GameObject.Find("bb_upgradeScroll").tag="Untagged";
		if(PlayerPrefs.GetInt(curRunePrefName)<runeReq||PlayerPrefs.GetInt("gold")<runeReq*1000){
			if(PlayerPrefs.GetInt(curRunePrefName)<runeReq){GameObject.Find("bb_upgrade").GetComponent<SpriteRenderer>().color=new Color(0.5f,0.5f,0.5f);}
			if(PlayerPrefs.GetInt("gold")<runeReq*1000){GameObject.Find("t_runeCost").GetComponent<TextMesh>().color=Color.red;}
		}else{
			GameObject.Find("bb_upgrade").GetComponent<SpriteRenderer>().color=Color.green;
			GameObject.Find("bb_upgrade").tag="Button";
			GameObject.Find("t_runeCost").GetComponent<TextMesh>().color=Color.white;
		}
		if(PlayerPrefs.GetInt("scrollUpgrade")>0){GameObject.Find("bb_upgradeScrollIco").GetComponent<SpriteRenderer>().color=new Color(1.00f,0f,0.73f);GameObject.Find("bb_upgradeScroll").tag="Button";}
		else{GameObject.Find("bb_upgradeScrollIco").GetComponent<SpriteRenderer>().color=new Color(0.5f,0.5f,0.5f);}
	}


	void Update () {

		if(Input.GetMouseButtonDown(0)){
			// A zero-length raycast at the cursor's world point returns the collider under the
			// click.
			var hit=Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero,0f);
			if(hit){
				if(hit.collider.tag=="Rune"){
					if(hit.collider.name=="b_close"){Destroy (this.gameObject);}

					runeSelectBg.transform.position=hit.collider.transform.position;
					selectedRune=hit.collider.name;
					upgradeButtonPanel.transform.localPosition=Vector3.zero;

					// set cur rune name's / Set rune char for upgrade
					if(selectedRune=="rune_fire"){curRunePrefName="fireRune";itemHash="0;0;1;0;0;0;0;0;0";}
					// Every rune delta adds 1 to field 2, so each rune upgrade raises the next
					// price. Each rune also adds its own bonus to one or more later fields.
					if(selectedRune=="rune_star"){curRunePrefName="starRune";itemHash="0;0;1;0;2;0;0;0;0";}
					if(selectedRune=="rune_lightning"){curRunePrefName="lightningRune";itemHash="0;0;1;0;0;15;0;0;0";}
					if(selectedRune=="rune_sun"){curRunePrefName="sunRune";itemHash="0;0;1;0;0;0;2;0;0";}
					if(selectedRune=="rune_water"){curRunePrefName="waterRune";itemHash="0;0;1;0;0;0;0;-5;1";}
					if(selectedRune=="scroll_upgrade"){curRunePrefName="scrollUpgrade";itemHash="0;0;1;5;1;0;0;0;0";}

					CheckUpdateButton();

					

				}
				if(hit.collider.tag=="Button"){

					if(hit.collider.name=="bb_upgrade"){
						GameObject.Find("s_upgradeWeapon").GetComponent<AudioSource>().Play();
						// Gold goes to Menu as a negative change and the rune stock drops by
						// runeReq. CheckUpdateButton confirmed both amounts before tagging this
						// button.
						GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(-runeReq*1000,0);

						PlayerPrefs.SetInt(curRunePrefName,PlayerPrefs.GetInt(curRunePrefName)-runeReq);
						
						AddStatsToItem(itemHash);
						// Fire upgrades are also counted per item, under the key f followed by the
						// item name.
						if(curRunePrefName=="fireRune"){PlayerPrefs.SetInt("f"+itemName,PlayerPrefs.GetInt("f"+itemName)+1);}
						SetUpgradePanel(itemName);
						SetRunesCount();
						GameObject.Find("itemsCharacteristics").GetComponent<itemSelected>().SetSelected(itemName);
						CheckUpdateButton();
					}
					if(hit.collider.name=="bb_upgradeScroll"){

						GameObject.Find("s_upgradeWeapon").GetComponent<AudioSource>().Play();
						// A scroll upgrade costs one scroll and no gold. Its delta has 0 in field
						// 2, so the rune price stays the same.
						PlayerPrefs.SetInt("scrollUpgrade",PlayerPrefs.GetInt("scrollUpgrade")-1);
						
						AddStatsToItem("0;0;0;5;1;0;0;0;0");
						SetUpgradePanel(itemName);
						SetRunesCount();
						GameObject.Find("itemsCharacteristics").GetComponent<itemSelected>().SetSelected(itemName);
						CheckUpdateButton();
					}

				}
			}
		}



	}

	/// <summary>
	/// Shows the item's sprite, records the item as the one being upgraded and derives runeReq from
	/// field 2. Example: a field 2 of 3 gives 6 runes and 6000 gold. A 0 is raised to 1, giving 2
	/// runes and 2000 gold.
	/// </summary>
	void SetUpgradePanel (string ss){
		GameObject.Find("weaponIconUpgrade").GetComponent<SpriteRenderer>().sprite=GameObject.Find(ss).GetComponent<SpriteRenderer>().sprite;
		itemName=ss;
		string[] txtSplit=PlayerPrefs.GetString(ss).Split(";"[0]);
		int s=1;
		string tempInv="";
		runeReq=int.Parse(txtSplit[2]);
		if(runeReq<1){runeReq=1;}

		runeReq=(runeReq)*2;
		foreach(string ch in txtSplit){
			if(s==1){s=0;tempInv+=ch;}
			else{tempInv+=";"+ch;}
		}
		PlayerPrefs.SetString(ss,tempInv);
		SetRunesCount();
	}
	/// <summary>
	/// Each rune counter reads stock/runeReq, green when the stock covers the cost and red
	/// otherwise. The scroll counter compares against 1.
	/// </summary>
	void SetRunesCount(){
		
		GameObject.Find("t_fireRune").GetComponent<TextMesh>().text=PlayerPrefs.GetInt("fireRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("fireRune")<runeReq){GameObject.Find("t_fireRune").GetComponent<TextMesh>().color=Color.red;}
		else{GameObject.Find("t_fireRune").GetComponent<TextMesh>().color=Color.green;}
		GameObject.Find("t_starRune").GetComponent<TextMesh>().text=PlayerPrefs.GetInt("starRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("starRune")<runeReq){GameObject.Find("t_starRune").GetComponent<TextMesh>().color=Color.red;}
		else{GameObject.Find("t_starRune").GetComponent<TextMesh>().color=Color.green;}
		GameObject.Find("t_lightningRune").GetComponent<TextMesh>().text=PlayerPrefs.GetInt("lightningRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("lightningRune")<runeReq){GameObject.Find("t_lightningRune").GetComponent<TextMesh>().color=Color.red;}
		else{GameObject.Find("t_lightningRune").GetComponent<TextMesh>().color=Color.green;}
		GameObject.Find("t_sunRune").GetComponent<TextMesh>().text=PlayerPrefs.GetInt("sunRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("sunRune")<runeReq){GameObject.Find("t_sunRune").GetComponent<TextMesh>().color=Color.red;}
		else{GameObject.Find("t_sunRune").GetComponent<TextMesh>().color=Color.green;}
		GameObject.Find("t_waterRune").GetComponent<TextMesh>().text=PlayerPrefs.GetInt("waterRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("waterRune")<runeReq){GameObject.Find("t_waterRune").GetComponent<TextMesh>().color=Color.red;}
		else{GameObject.Find("t_waterRune").GetComponent<TextMesh>().color=Color.green;}
		GameObject.Find("t_scrollUpgrade").GetComponent<TextMesh>().text=PlayerPrefs.GetInt("scrollUpgrade")+"/1";
		if(PlayerPrefs.GetInt("scrollUpgrade")<1){GameObject.Find("t_scrollUpgrade").GetComponent<TextMesh>().color=Color.red;}
		else{GameObject.Find("t_scrollUpgrade").GetComponent<TextMesh>().color=Color.green;}
		GameObject.Find("t_runeCost").GetComponent<TextMesh>().text=(""+runeReq*1000);

	}
	/// <summary>
	/// Adds the delta string to the item record field by field. Fields 0 and 1 are copied, field 2
	/// is summed as an integer and later fields as floats. Example: record 4;0;2;5;1;0;0;0;0 plus
	/// the star delta 0;0;1;0;2;0;0;0;0 gives 4;0;3;5;3;0;0;0;0.
	/// </summary>
	void AddStatsToItem(string fullItem){
		
		string[] txtSplit=PlayerPrefs.GetString(itemName).Split(";"[0]);
		string[] addChar=fullItem.Split(";"[0]);
		int s=1;
		string tempInv="";
		int i=0;
		foreach(string ch in txtSplit){
			if(i==0) tempInv+=ch;
			else if(i>1){
				if(i==2) tempInv+=";"+(int.Parse(ch)+int.Parse(addChar[i]));
				if(i>2)  tempInv+=";"+(float.Parse(ch)+float.Parse(addChar[i]));
			}
			else tempInv+=";"+ch;
			 
			i++;
		}
			Debug.Log(tempInv+"   i:"+i+"     addChar:"+s  );
		PlayerPrefs.SetString(itemName,tempInv);
	}


}
