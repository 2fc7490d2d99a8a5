using UnityEngine;

/// <summary>
/// Victory "Dialog" bonus: when shown, opens a weapon chest (type -20 or -21) at the camera.
/// </summary>
public class NewWeaponBonus : MonoBehaviour {

	public GameObject endLevelPref;
	public GameObject ChestOpenInGame;

	void Start () {
		GameObject chest=Instantiate(ChestOpenInGame,Camera.main.transform.position,ChestOpenInGame.transform.rotation);
		chest.GetComponent<ChestAnimOpen>().chestType=Random.Range(-21,-19);
	}
}
