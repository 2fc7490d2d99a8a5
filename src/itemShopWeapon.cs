using UnityEngine;

/// <summary>
/// Shop weapon: BuyItem spends its price when the player has it and adds the weapon.
/// </summary>
public class itemShopWeapon : MonoBehaviour {

	public int weaponNum;
	public int goldPrice;
	public int gemPrice;

	public void BuyItem(){
		if(PlayerPrefs.GetInt("gold")>=goldPrice&&PlayerPrefs.GetInt("gem")>=gemPrice){
			Menu menu=GameObject.Find("Menu").GetComponent<Menu>();
			menu.SetGoldGem(-goldPrice,-gemPrice);
			menu.AddWeaponItem(weaponNum);
		}
	}
}
