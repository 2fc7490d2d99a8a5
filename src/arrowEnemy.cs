/*
 * Detaches from its bot, sits on the hero's body every frame, and points toward the bot while it
 * is more than 20 units away; when the bot is closer it is moved to (50, 50, 50).
 */
using UnityEngine;

public class arrowEnemy : MonoBehaviour {

    Transform parentBot,Hero;

	// Use this for initialization
	void Start () {
        foreach (Transform t in GameObject.Find("HERO").transform)
        {
            if (t.name == "_BodyMain")
            {
                Hero = t;
            }
        }
        parentBot = transform.parent;
        transform.parent = null;
	}
	
	// Update is called once per frame
	void Update () {
        if (!parentBot)
        {
            // Removes itself once its bot has been destroyed.
            Destroy(gameObject);
            return;
        }
       
        transform.position = Hero.position;
        if (Vector3.Distance(transform.position , parentBot.position) > 20)
        {

            transform.LookAt(parentBot);
        }
        else
        {
            transform.position = new Vector3(50,50, 50);
        }
    }
}
