using UnityEngine;

/// <summary>
/// Trailing bar that eases toward the main bar's scale, so lost health shrinks gradually.
/// </summary>
public class lerpVector3 : MonoBehaviour {
    public GameObject mainHpBar;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.localScale = Vector3.Lerp(transform.localScale, mainHpBar.transform.localScale, Time.deltaTime * 3);
    }
}
