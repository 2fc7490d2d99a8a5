/*
 * Spawns one bot when the first frame runs and one more each time MainConfig's death count
 * changes, at a spawn point picked from the hero's x position.
 */
using UnityEngine;

public class survivalRespawn : MonoBehaviour {
    public GameObject botPrefab;

    GameObject HERO;

    GameObject resp;

    int death,oldDeath;

    bool needResp;

	// Use this for initialization
	void Start () {
        needResp = true;
    
        HERO = GameObject.Find("HERO");
        foreach (Transform t in HERO.transform)
        {
            if (t.name == "_BodyMain")
            {
                HERO = t.gameObject;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        
      
        death = GetComponent<MainConfig>().deathNum;
        if (oldDeath != death)
        {
            needResp = true;
        }

        // A negative death count spawns nothing, and needResp stays set until the count reaches
        // zero or more.
        if (death >= 0 && needResp)
        {
            CheckHeroPos();
            Instantiate(botPrefab, resp.transform.position, botPrefab.transform.rotation);
            needResp = false;
        }
        oldDeath = death;
    }

    void CheckHeroPos()
    {
        // A hero at x -30 spawns the bot at resp2; at -27 or further right, at resp1.
        if (HERO.transform.position.x < -27)
        {
            resp = GameObject.Find("resp2");
        } else
        {
            resp = GameObject.Find("resp1");

        }
    }
}
