/*
 * Detaches from its parent with zero rotation, follows that parent's position every frame, and
 * passes its bar to the grandparent through SetHpBar.
 */
using UnityEngine;

public class hpBar : MonoBehaviour {
    public GameObject hpbar;
    GameObject parnt;
	// Use this for initialization
	void Start () {

        hpbar.transform.localScale = new Vector3(1f, 1f, 1f);
        parnt = transform.parent.gameObject;
        transform.parent = null;
        transform.eulerAngles = new Vector3(0, 0, 0);
        parnt.transform.parent.SendMessage("SetHpBar", hpbar);

        // For parents that have a BOT component, the bar's level scale is colored red.
        if (parnt.GetComponent<BOT>())
        {
            foreach (Transform t in hpbar.transform)
            {
                if(t.name == "levelbar_shkala")
                {
                    t.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = parnt.transform.position;	



	}
}
