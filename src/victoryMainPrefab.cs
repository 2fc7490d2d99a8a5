/*
 * Plays the end screen as a timed step sequence: the victory text appears after one second, the
 * resources panel moves into place after 4.1 seconds while its background fades in, and its
 * contents appear once the fade passes 0.85. A native ad is requested four seconds after start.
 */
using UnityEngine;

public class victoryMainPrefab : MonoBehaviour {
    public GameObject resurces;
    public GameObject resurcesBg;
    public GameObject resurcesContain;

    public GameObject textVictory;

    public bool defeat;

    float timer,timer2;

    int step;

	// Use this for initialization
	void Start () {
        resurcesContain.active = false;
        // The panel is parked far off screen until step 2 moves it back to its local origin.
        resurces.transform.position = new Vector3(999, 999, 999);
        textVictory.active = false;
        Invoke("PlayAd", 4f);
	}
    void PlayAd()
    {
        AdManager.Get().PlayNative();
        Debug.Log("1");
    }

	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if (timer > 1 && step == 0)
        {
            step = 1;
            textVictory.active = true;
        }
        if (timer > 4.1f)
        {
            if (step == 1)
            {
                step = 2;
                resurces.transform.localPosition = Vector3.zero;
            }
            timer2 += Time.deltaTime;
            // defeat only changes the background tint; timer2 drives the alpha upward from 0.
            if (!defeat)
            {
                resurcesBg.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0.08f, timer2);
            }
            else
            {
                resurcesBg.GetComponent<SpriteRenderer>().color = new Color(0.078f, 0, 0.032f, timer2);
            }
        }
        if(timer2 > 0.85f && step == 2)
        {
            resurcesContain.active = true;
            step = 3;
        }
    }
}
