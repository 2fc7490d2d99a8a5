using UnityEngine;

/// <summary>
/// Skins by index: hp bonus and the sprites of body, legs, hands and head.
/// </summary>
public class SkinCollector : MonoBehaviour {

	public int[] hpBonus;
	public Sprite[] body;
	public Sprite[] leg;
	public Sprite[] hand;
	public Sprite[] head;
}
