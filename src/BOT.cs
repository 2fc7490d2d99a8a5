/*
 * Drives a computer-controlled fighter through the Controll component on the same object. Start
 * takes the player list from MainConfig, marks the Controll as a bot, spawns this bot's own
 * BotMovePivot (which hands back its pivot through pivotMove) and applies the difficulty table.
 * Each Update counts down three timers: one refreshes the distance to the target, one rolls a new
 * action, and one limits how often a free weapon is chosen. Action -100 heads for a weapon, 0
 * attacks by steering at the pivot, 1 wanders, and any other value issues no move until the next
 * roll.
 */
using UnityEngine;

public class BOT : MonoBehaviour
{
    [HideInInspector] public GameObject targetPlayer;

    public int Difficult;

    GameObject[] players;

    public GameObject movePivot;

    [HideInInspector] public GameObject pivotMove;

    public bool CanDropWeapon = false;

    float speed;
    float distance;

    Vector2 wayPos;
    /// <summary>
    /// Current behaviour code. Only -100, 0 and 1 lead to a MoveCharacter call in Update.
    /// </summary>
    int action;

    float timerDist;
    float timerAction;
    float timerWeapon;

    Rigidbody2D rb2D;

    Vector3 oldPos;
    /// <summary>
    /// While the bot is moving, every 0.7 s its position is compared with oldPos to detect that it
    /// is stuck.
    /// </summary>
    float oldPosTimer;

    int rndActionMin;
    int rndActionMax;
    float atkActionDelay;
    float moveActionDelay;

    /// <summary>
    /// A value of 0 widens the attack range by 12 units. It is rolled only when CanDropWeapon is
    /// set and is otherwise fixed at 10.
    /// </summary>
    int rndDropHit;

    public int skinNum;

    /// <summary>
    /// Sets the action roll range and the delays for levels 0 to 10; any other level keeps the
    /// earlier values, which are zero on a fresh bot. The integer Random.Range excludes its max, so
    /// level 0 rolls -3 to 4: three of eight rolls issue no move, one attacks and one wanders.
    /// Level 10 rolls only 0, so an armed bot always attacks.
    /// </summary>
    public void SetBotDifficult(int dif)
    {
        Difficult = dif;

        if(Difficult == 0)
        {
            rndActionMin = -3;
            rndActionMax = 5;
            atkActionDelay = 3;
            moveActionDelay = 2.5f;
        }

        if(Difficult == 1)
        {
            rndActionMin = -3;
            rndActionMax = 5;
            atkActionDelay = 2;
            moveActionDelay = 2.5f;
        }

        if(Difficult == 2)
        {
            rndActionMin = -2;
            rndActionMax = 5;
            atkActionDelay = 2;
            moveActionDelay = 2;
        }

        if(Difficult == 3)
        {
            rndActionMin = -1;
            rndActionMax = 4;
            atkActionDelay = 1;
            moveActionDelay = 2;
        }

        if(Difficult == 4)
        {
            rndActionMin = -1;
            rndActionMax = 3;
            atkActionDelay = 1;
            moveActionDelay = 2;
        }

        if(Difficult == 5)
        {
            rndActionMin = -1;
            rndActionMax = 3;
            atkActionDelay = 1.5f;
            moveActionDelay = 1.8f;
        }

        if(Difficult == 6)
        {
            rndActionMin = -1;
            rndActionMax = 2;
            atkActionDelay = 2.5f;
            moveActionDelay = 1.5f;
        }

        if(Difficult == 7)
        {
            rndActionMin = 0;
            rndActionMax = 2;
            atkActionDelay = 3;
            moveActionDelay = 1.5f;
        }

        if(Difficult == 8)
        {
            rndActionMin = 0;
            rndActionMax = 2;
            atkActionDelay = 4;
            moveActionDelay = 1.5f;
        }

        if (Difficult == 9)
        {
            rndActionMin = 0;
            rndActionMax = 2;
            atkActionDelay = 5;
            moveActionDelay = 1.7f;
        }

        if (Difficult == 10)
        {
            rndActionMin = 0;
            rndActionMax = 1;
            atkActionDelay = 1;
            moveActionDelay = 1.5f;
        }
    }

    void Start()
    {
        players = GameObject.Find("_MainConfig").GetComponent<MainConfig>().players;

        speed = GetComponent<Controll>().speed;

        GetComponent<Controll>().bot = true;

        // Replaces the prefab reference with the spawned instance. From here on, movePivot is this
        // bot's own pivot.
        movePivot = Instantiate(movePivot, transform.position, movePivot.transform.rotation);
        // SetParent runs before the pivot's first Update; without an owner the pivot destroys
        // itself.
        movePivot.GetComponent<BotMovePivot>().SetParent(transform);

        rb2D = GetComponent<Rigidbody2D>();

        SetBotDifficult(Difficult);

        FindTarget();

        if(skinNum > 0)
        {
            GetComponent<Controll>().SetSkin(skinNum);
        }
    }

    /// <summary>
    /// Picks the nearest player other than itself within 999 units and points the pivot at it.
    /// Destroyed entries test false and are skipped. If no player qualifies, targetPlayer keeps its
    /// old value.
    /// </summary>
    void FindTarget()
    {
        float dist;
        float distR = 999.01f;

        foreach (GameObject g in players)
        {
            if (g)
            {
                dist = Vector3.Distance(g.transform.position, transform.position);

                if (dist < distR && g != gameObject)
                {
                    distR = dist;

                    targetPlayer = g;

                    movePivot.GetComponent<BotMovePivot>().target = targetPlayer.transform;
                }
            }
        }
    }

    GameObject targetWeapon = null;

    void FindFreeWeapon()
    {
        if (!GetComponent<Controll>().weapon)
        {
            GameObject[] weapons = GameObject.FindGameObjectsWithTag("WeaponFree");

            // Picks a random free weapon, not the nearest. With no free weapons nothing is picked.
            if (weapons.Length > 0)
            {
                // Picks a random weapon, not the nearest one.
                targetWeapon = weapons[Random.Range(0, weapons.Length)];

                // The raw offset to the weapon; Update then scales it so its larger component is
                // 1.
                wayPos = targetWeapon.transform.position - transform.position;
            }
        }
    }

    void Update()
    {
        // timerDist runs three times faster, so the distance is refreshed about every third of a
        // second.
        timerDist -= Time.deltaTime * 3;
        timerAction -= Time.deltaTime;
        timerWeapon -= Time.deltaTime;

        if (timerDist < 0)
        {
            timerDist = 1;

            if (targetPlayer)
            {
                distance = Vector3.Distance(targetPlayer.transform.position, transform.position);
            }
        }

        if (timerAction < 0)
        {
            action = Random.Range(rndActionMin, rndActionMax);

            if (!GetComponent<Controll>().weapon)
            {
                // While the bot is unarmed, the roll is overridden: it heads for a weapon and
                // picks a new one when the old one is gone or every 10 s.
                action = -100;

                if(!targetWeapon || timerWeapon < 0)
                {
                    FindFreeWeapon();

                    timerWeapon = 10;
                }
            }
            else
            {
                targetWeapon = null;
            }

            // Each roll restarts the stuck check from the current position.
            oldPosTimer = 0.7f;
            oldPos = transform.position;

            if (action < 0)
            {
                
                // Negative actions last from a third of moveActionDelay up to all of it, so 2.5
                // gives 0.83 to 2.5 s, and mass drops to 0.5.
                timerAction = Random.Range(moveActionDelay / 3, moveActionDelay);

                rb2D.mass = 0.5f;
            }
            else
            {
                rb2D.mass = 1;
            }

            if(action == 0)
            {
                // An attack lasts from half of atkActionDelay up to all of it.
                timerAction = Random.Range(atkActionDelay / 2, atkActionDelay);

                rndDropHit = Random.Range(0, 11);

                if(!CanDropWeapon)
                {
                    rndDropHit = 10;
                }
            }

            if (action > 0)
            {
                FindTarget();

                // Positive actions retarget, then pick a random direction scaled by 0.1 to 1 that
                // lasts from 0.2 s up to half of moveActionDelay.
                timerAction = Random.Range(0.2f, moveActionDelay / 2);

                wayPos = new Vector2(Random.Range(-1F, 1F), Random.Range(-1F, 1F));
                wayPos *= Random.Range(0.1F, 1F);
            }
        }

        // These four checks shrink wayPos so that no component exceeds 1 while its direction is
        // kept: (4, 2) becomes (1, 0.5) and (-4, 2) becomes (-1, 0.5). Smaller vectors pass
        // unchanged.
        if (wayPos.x > 1)
        {
            float n = 1 / wayPos.x;
            wayPos = new Vector2(1, wayPos.y * n);
        }

        if (wayPos.x < -1)
        {
            float n = -1 / wayPos.x;
            wayPos = new Vector2(-1, wayPos.y * n);
        }

        if (wayPos.y > 1)
        {
            float n = 1 / wayPos.y;
            wayPos = new Vector2(wayPos.x * n, 1);
        }

        if (wayPos.y < -1)
        {
            float n = -1 / wayPos.y;
            wayPos = new Vector2(wayPos.x * n, -1);
        }

        if (action == 1 || action == -100)
        {
            oldPosTimer -= Time.deltaTime;

            if(oldPosTimer < 0)
            {
                // Moving less than one unit in 0.7 s counts as stuck and reverses the direction.
                if(Vector3.Distance(transform.position, oldPos) < 1)
                {
                    wayPos *= -1;
                }

                oldPosTimer = 0.7f;
            }

            MoveCharacter(wayPos);
        }

        if (action == 0)
        {
            // Within 15.1 units, or 27.1 when rndDropHit is 0, the bot tries a throw and steers to
            // the pivot. Farther away it keeps resetting the pivot's timer to 0.4 before steering.
            float extraRange = 0.1f;

            if(rndDropHit == 0)
            {
                extraRange = 12f;
            }

            if (distance < 15 + extraRange)
            {
                WeaponToTarget();

                wayPos = pivotMove.transform.position - transform.position;
            }
            else
            {
                movePivot.GetComponent<BotMovePivot>().SetMove(0.4f);

                wayPos = pivotMove.transform.position - transform.position;
            }

            MoveCharacter(wayPos);
        }
    }

    /// <summary>
    /// Throws the held weapon only if it moves faster than 1 unit/s and the target is over 22 units
    /// away. Update calls this only within 15.1 or 27.1 units, so a throw happens only on a
    /// rndDropHit of 0 at 22 to 27.1 units.
    /// </summary>
    void WeaponToTarget()
    {
        if (GetComponent<Controll>().weapon && targetPlayer)
        {
            Vector3 velocity = GetComponent<Controll>().weapon.GetComponent<Rigidbody2D>().velocity;

            Vector2 wayHit = targetPlayer.transform.position - transform.position;

            if (Vector3.Distance(Vector3.zero, velocity) > 1 && distance > 22)
            {
                GetComponent<Controll>().weapon.GetComponent<Rigidbody2D>().velocity = Vector3.zero;

                // The direction is shrunk like wayPos. Since the target is over 22 units away, the
                // larger component becomes 1 and the weapon leaves at 20 units/s along that axis.
                if (wayHit.x > 1)
                {
                    float n = 1 / wayHit.x;
                    wayHit = new Vector2(1, wayHit.y * n);
                }

                if (wayHit.x < -1)
                {
                    float n = -1 / wayHit.x;
                    wayHit = new Vector2(-1, wayHit.y * n);
                }

                if (wayHit.y > 1)
                {
                    float n = 1 / wayHit.y;
                    wayHit = new Vector2(wayHit.x * n, 1);
                }

                if (wayHit.y < -1)
                {
                    float n = -1 / wayHit.y;
                    wayHit = new Vector2(wayHit.x * n, -1);
                }

                timerAction = distance / 7;
                action = -1;

                GetComponent<Controll>().GetComponent<Rigidbody2D>().mass = 0.5f;

                GetComponent<Controll>().weapon.GetComponent<Rigidbody2D>().velocity = wayHit * 20;

                // With timerAction at 0, the next Update rolls a fresh action.
                timerAction = 0;

                GetComponent<Controll>().ReleaseWeapon();
            }
        }
    }

    void MoveCharacter(Vector2 move)
    {
        GetComponent<Controll>().MovePlayer(move);
    }
}
