/*
 * In story mode it counts its starts in PlayerPrefs; counts 1 to 3 destroy it, and on the fourth
 * it moves onto the main camera, resets the count, stops time and removes the pause button. In any
 * other mode it destroys itself.
 */
using UnityEngine;

public class rewardWeaponInGame : MonoBehaviour {

    // Use this for initialization
    void Start () {

        if (GameObject.Find("_MainConfig").GetComponent<MainConfig>().StoryMode)
        {
            PlayerPrefs.SetInt("DoWeapRew", PlayerPrefs.GetInt("DoWeapRew") + 1);
            if (PlayerPrefs.GetInt("DoWeapRew") > 3)
            {
                transform.parent = Camera.main.transform;
                transform.localPosition = Vector3.zero;
                PlayerPrefs.SetInt("DoWeapRew", 0);
                Time.timeScale = 0;
                Destroy(GameObject.Find("ButtonPause"));


              
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
