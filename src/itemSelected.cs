using UnityEngine;

/// <summary>
/// Shows the selected item's weapon name, upgrade level and stats on this TextMesh; "" clears it.
/// </summary>
public class itemSelected : MonoBehaviour {

	public void SetSelected(string item){
		if(item==""){GetComponent<TextMesh>().text="";return;}

		// name;damage;speed;calculated_damage;chance_crit;stun_procent;chance_disarm;movespeed;mass
		string[] w=PlayerPrefs.GetString(item).Split(";"[0]);
		string weaponName=GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[int.Parse(w[0])].GetComponent<WeaponMain>().weaponName;

		GetComponent<TextMesh>().text=weaponName
			+"\nLevel: "+w[2]
			+"\nDamage: "+w[3]
			+"\nCrit: "+w[4]
			+"\nStun: "+w[5]
			+"\nDisarm: "+w[6]
			+"\nSpeed: "+w[7]
			+"\nMass: "+w[8];
	}
}
