/*
 * When DoScript is called, it moves onto the main camera, stops game time, removes the pause
 * button and requests a native ad.
 */
using UnityEngine;

public class rewardRevive : MonoBehaviour {

    void DoScript()
    {
        transform.parent = Camera.main.transform;
        transform.localPosition = Vector3.zero;
        Time.timeScale = 0;
        Destroy(GameObject.Find("ButtonPause"));
        Debug.Log("8");
        AdManager.Get().PlayNative();
    }

    // Update is called once per frame
    void Update () {
	
	}
}
