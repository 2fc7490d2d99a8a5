using UnityEngine;

/// <summary>
/// Victory "Dialog" bonus: when shown, opens the in-game scroll chest at the camera.
/// </summary>
public class NewWeaponBonusScroll : MonoBehaviour {

	public GameObject endLevelPref;
	public GameObject ChestOpenScrollInGame;

	void Start () {
		Instantiate(ChestOpenScrollInGame,Camera.main.transform.position,ChestOpenScrollInGame.transform.rotation);
	}
}
