using UnityEngine;

/// <summary>
/// Weapon prefabs by index; field 0 of an item record is that index.
/// </summary>
public class WeaponCollector : MonoBehaviour {

	public GameObject[] Weapons;
}
