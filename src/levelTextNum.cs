/*
 * In story mode it pins itself to the main camera and shows the stored StoryLevel string after a
 * fixed label; in any other mode it removes itself.
 */
using UnityEngine;

public class levelTextNum : MonoBehaviour {
    public GameObject texts;
    // Use this for initialization
    void Start () {

        if (GameObject.Find("_MainConfig").GetComponent<MainConfig>().StoryMode)
        {
            transform.parent = Camera.main.transform;
            transform.localPosition = Vector3.zero;

            texts.GetComponent<TextMesh>().text = "关卡 " + PlayerPrefs.GetString("StoryLevel");
        } else
        {
            Destroy(gameObject);
        }
        
        
    }
    // Update is called once per frame
    void Update () {
	
	}
}
