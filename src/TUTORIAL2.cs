using UnityEngine;

/// <summary>
/// Tutorial step of scene "2".
/// </summary>
public class TUTORIAL2 : MonoBehaviour {

	public int step;
}
