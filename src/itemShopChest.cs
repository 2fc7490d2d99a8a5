using UnityEngine;

/// <summary>
/// Shop chest: on ButtonPress spends its price when the player has it and opens its chest.
/// </summary>
public class itemShopChest : MonoBehaviour {

	public GameObject ChestOpen;
	public int chestType;
	public int chestAmount;
	public int goldPrice;
	public int gemPrice;

	void ButtonPress(){
		if(PlayerPrefs.GetInt("gold")>=goldPrice&&PlayerPrefs.GetInt("gem")>=gemPrice){
			GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(-goldPrice,-gemPrice);
			GameObject chest=Instantiate(ChestOpen,Camera.main.transform.position,ChestOpen.transform.rotation);
			chest.GetComponent<ChestAnimOpen>().chestType=chestType;
			chest.GetComponent<ChestAnimOpen>().chestAmount=chestAmount;
		}
	}
}
