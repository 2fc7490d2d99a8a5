/*
 * Runs a weapon: at start it finds its children by name; one second later it adds elemental
 * effects based on its stats; while held it draws a line to its holder; on contact it deals damage
 * scaled by its speed to characters that don't share the holder's parent. Update counts down
 * timers that OnCollisionEnter2D also uses. timerDamage lets only one hit count each half second,
 * timerHitEffect detaches the hit effect when it runs out, and timerEffectApply spawns the effects
 * once. After player is cleared, lastPlayer stays set for two seconds so hits still count, and
 * then the free-weapon marker comes back.
 */
using UnityEngine;

public class WeaponMain : MonoBehaviour {

    public string weaponName;

    public float damage;
    public float chanceDisarm;
    public float chanceCrit;
    public float critDamage;
    public float stunCoeficient;
    public float lifeSteal;
    public float backDamage;
    public float fireDamage;
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public GameObject lastPlayer;

    GameObject hitEffect;
    GameObject playerHero;

    GameObject freeWeapon;

    GameObject dmgText;

    float   timerDamage,
            timerLastPlayer;

    /// <summary>
    /// Starts at 1 in Start; once it drops below zero it is set to -500, so the effect spawn runs
    /// only once.
    /// </summary>
    float timerEffectApply;

    void Start()
    {
        timerEffectApply = 1f;

        // Raises the inspector value by 1.5, so a critDamage of 0.5 gives a multiplier of 2.
        critDamage += 1.5f;
        // Smoke takes its texture from weap2 only if weap2 comes before Smoke among the children;
        // otherwise it uses this object's own sprite.
        GameObject spriteSource = gameObject;
        foreach (Transform t in transform)
        {
            if (t.name == "freeWeapon")
            {
                freeWeapon = t.gameObject;
            }
            if (t.name == "effectHitWeapon")
            {
                hitEffect = t.gameObject;
            }
            if (t.name == "weap2")
            {
                spriteSource = t.gameObject;
            }
            if (t.name == "Smoke")
            {
                t.GetComponent<ParticleSystemRenderer>().material.mainTexture = spriteSource.GetComponent<SpriteRenderer>().sprite.texture;
            }
        }
        // Detaches the hit effect, so it stays hidden until StartEffect pulls it back.
        StopEffect();
        dmgText =  GameObject.Find("dmgText");
        // DoDamage compares this with lastPlayer, so the camera shakes only for this player's
        // hits.
        playerHero = GameObject.Find("_MainConfig").GetComponent<MainConfig>().players[0];
    }

    void StartEffect()
    {
        if (hitEffect != null)
        {
            if (hitEffect.activeSelf)
            {
                hitEffect.SetActive(false);
            }
            // Turning the effect off and then on again restarts it even if it is already playing,
            // after it is moved one unit below the weapon.
            hitEffect.SetActive(false);
            hitEffect.transform.parent = transform;
            hitEffect.transform.localPosition = -Vector3.up;
            hitEffect.SetActive(true);            
        }
    }
    void StopEffect()
    {
        if (hitEffect != null)
        {
            // Unparenting leaves the effect where it is, so it stops following the weapon.
            hitEffect.transform.parent = null;
        }
    }

    public void SetPlayer(GameObject pl)
    {
        player = pl;
        lastPlayer = pl;
    }



    /// <summary>
    /// Starting at -15, below the -10 window, keeps StopEffect from firing until a collision sets a
    /// positive time.
    /// </summary>
    float timerHitEffect = -15;
    // Update is called once per frame
    void Update()
    {
        timerHitEffect -= Time.deltaTime;
        timerDamage -= Time.deltaTime;
        timerEffectApply -= Time.deltaTime;

        // The (-100, 0) window together with the reset to -500 lets this block run exactly once.
        if (timerEffectApply < 0f && timerEffectApply > -100) {
            timerEffectApply = -500;

            if (fireDamage > 0)
            {
                GameObject s = Instantiate(GameObject.Find("fireWeapon"), transform.position, transform.rotation);
                s.transform.parent = transform;
                s.transform.localPosition = Vector3.up * -1;
            }
            // Each stat that passes its threshold adds its own effect clone, parented one unit
            // below the weapon.
            if(stunCoeficient > 1.5f)
            {
                GameObject s = Instantiate(GameObject.Find("electicWeapon"), transform.position, transform.rotation);
                s.transform.parent = transform;
                s.transform.localPosition = Vector3.up * -1;
            }
            if (chanceDisarm > 15)
            {
                GameObject s = Instantiate(GameObject.Find("sunWeapon"), transform.position, transform.rotation);
                s.transform.parent = transform;
                s.transform.localPosition = Vector3.up * -1;
            }
        }

        // The (-10, 0) window stops the effect once after a hit; -11 and everything lower stays
        // outside it until the next collision.
        if (timerHitEffect < 0 && timerHitEffect > -10){
            StopEffect();
            timerHitEffect = -11;
        }
        if (player)
        {            
            freeWeapon.active = false;
            GetComponent<LineRenderer>().enabled = true;
            GetComponent<LineRenderer>().SetPosition(0, transform.position);
            GetComponent<LineRenderer>().SetPosition(1, player.transform.position);
        }
        else
        {
            GetComponent<LineRenderer>().enabled = false;
        }
        // timerLastPlayer is reset to 2 whenever this branch isn't taken, so the two seconds count
        // from the moment the weapon is released.
        if (!player && lastPlayer)
        {
            timerLastPlayer -= Time.deltaTime;
            if (timerLastPlayer < 0)
            {
                lastPlayer = null;
                freeWeapon.active = true;
            }
        }else
        {
            timerLastPlayer = 2;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        StartEffect();
        // Any contact restarts the effect, even while the damage cooldown is running.
        timerHitEffect = 0.1f;
        if (timerDamage < 0)
        {
            // Damage scales with speed; speed 20 and damage 10 give 20 / 10 * 10 * 0.7 = 14.
            float dd = Vector3.Distance(Vector3.zero,GetComponent<Rigidbody2D>().velocity) /10 * damage * 0.7f;
            GetComponent<AudioSource>().volume = 1f;

            // Only colliders tagged Hero or ForHit take damage, and the collider's parent counts
            // as the character.
            if (collision.transform.tag == "Hero" || collision.transform.tag == "ForHit") {

                if (lastPlayer)
                {
                    // A matching parent means the holder's own side: the effect stops at once and
                    // -15 keeps the window check idle.
                    if (collision.transform.parent != lastPlayer.transform.parent){

                        GetComponent<AudioSource>().pitch = Random.Range(0.79f, 1.15f);
                        GetComponent<AudioSource>().Play();
                        GameObject s = Instantiate(dmgText, transform.position, dmgText.transform.rotation);

                        s.GetComponent<dmgTextEffect>().enabled = true;
                        // The integer Random.Range gives 0 to 99, so chanceCrit is a percentage;
                        // 25 crits on 25 of the 100 values.
                        if (Random.Range(0,100) < chanceCrit)
                        {
                            dd *= critDamage;
                            s.GetComponent<TextMesh>().color = Color.red;
                            s.GetComponent<TextMesh>().text = "!";
                            s.transform.localScale *= 1.2f;
                        }

                        DoDamage(dd, collision.transform.parent.gameObject);

                        // Burn is added once per character, because it is skipped while a
                        // fireDamage component exists.
                        if(fireDamage > 0 && collision.transform.parent.gameObject.GetComponent<fireDamage>() == null)
                        {                            
                            collision.transform.parent.gameObject.AddComponent<fireDamage>().dmg = fireDamage;
                            GameObject o = Instantiate(GameObject.Find("flameEffect"), collision.transform.position, GameObject.Find("flameEffect").transform.rotation);
                            o.transform.parent = collision.transform;
                            o.transform.localPosition = Vector3.zero;
                            Destroy(o.gameObject, 10);
                        }

                        // Adds the damage, cut to an integer, to the text; on a crit this reads
                        // like "!21".
                        s.GetComponent<TextMesh>().text +=(int)dd;
                        // A real hit keeps the effect attached for 0.5 s instead of 0.1 s.
                        timerHitEffect = 0.5f;
                    }
                    else
                    {
                        timerHitEffect = -15;
                        StopEffect();
                    }
                }       
               
            }
            else if (collision.transform.tag == "Weapon")
            {
                GetComponent<AudioSource>().pitch = Random.Range(0.79f, 1.15f);
                GetComponent<AudioSource>().Play();
            }

            // Any collision while the cooldown has run out starts a new 0.5 s cooldown, whether or
            // not it did damage.
            timerDamage = 0.5f;
        }
    }

    /// <summary>
    /// Damages and stuns the target's Stats, pushes it with the weapon's velocity, rolls disarm as
    /// a percentage, and heals the holder's parent by lifeSteal percent of the damage; dd 14 with
    /// lifeSteal 20 restores 2.8.
    /// </summary>
    void DoDamage(float dd, GameObject pp)
    {
        Stats s = pp.GetComponent<Stats>();
        if (s)
        {
            s.DoDamage(dd, stunCoeficient);
            s.AddVelocity(GetComponent<Rigidbody2D>().velocity);
            if (Random.Range(0, 100) < chanceDisarm)
            {
                s.DisarmCharacter();
            }
            lastPlayer.transform.parent.GetComponent<Stats>().RestoreHp(dd * (lifeSteal / 100));
                     
            if (playerHero == lastPlayer)
            {
                // Shake grows with damage; 14 damage gives 0.7.
                Camera.main.GetComponent<CameraShake>().ShakeCamera(dd * 0.05f);
                              
            }
        }

    }

}
