/*
 * Moves a 2D rigidbody character, for the player or for a bot. For the player, Start applies saved
 * upgrades and the saved skin from PlayerPrefs to the parent's Stats, spawns the saved weapon and
 * ties it to this body with a DistanceJoint2D. FixedUpdate does nothing until StartFight sets
 * startFight. After that, each physics step counts down stun, reads joystick input for the player
 * and clamps the velocity. SetWeapon and ReleaseWeapon keep the weapon field and the release
 * button's visibility in step.
 */
using UnityEngine;

public class Controll : MonoBehaviour
{ // привязывается к сущности с ригидбоди
    public float limitVelocity; // ограничение скольжения
    public float speed;
    public GameObject weapon;
    /// <summary>
    /// Seconds of stun left, counted down in FixedUpdate. MovePlayer ignores input while this is
    /// zero or above, so a value of 0 blocks movement until the first physics step pushes it
    /// negative.
    /// </summary>
    public float stun;
    /// <summary>
    /// Set to 1 while the player is steering, so that the slow-down after input stops runs only
    /// once per stop.
    /// </summary>
    private int massLow;
    private Rigidbody2D rb2D;
    private GameObject bashEffect;
    public bool startFight;
    public bool bot; // если привязан к боту
    /// <summary>
    /// Looked up only for the player. A bot leaves it null, which is why every use is guarded by
    /// !bot.
    /// </summary>
    private GameObject ButtonReleaseWeap;
    /// <summary>
    /// Each saved upgrade level is scaled before use: +10 hp per maxHp level, -0.03 stunResist per
    /// stunLess level, +2 speed per speed level. For example, maxHp 3 adds 30 hp, and SetHpMax is
    /// called right after.
    /// </summary>
    void SetCharStats () { // перемещение особенностей игрока

        transform.parent.GetComponent<Stats> ().hp += PlayerPrefs.GetInt ("maxHp") * 10;
        transform.parent.GetComponent<Stats> ().SetHpMax ();
        transform.parent.GetComponent<Stats> ().stunResist -= PlayerPrefs.GetInt ("stunLess") * 0.03f;
        speed += PlayerPrefs.GetInt ("speed") * 2;
        transform.parent.GetComponent<Stats> ().chanceRevive = PlayerPrefs.GetInt ("chanceRevive");
        transform.parent.GetComponent<Stats> ().regenHp = PlayerPrefs.GetInt ("regenHp");
    }
    void Start ()
    {
        // An inspector value of 0 becomes 999, so the velocity clamp in FixedUpdate only matters
        // when a limit is set.
        if (limitVelocity == 0) { // если не указать
            limitVelocity = 999; // значение
        }
        rb2D = GetComponent<Rigidbody2D> (); // объявление нашего ригидбоди
        // If several children are named bashEffect, the last one wins. FixedUpdate switches it on
        // and off once the fight starts, so this child must exist.
        foreach (Transform child in transform)
        {
            if (child.name == "bashEffect")
            {
                bashEffect = child.gameObject;
            }
        }
        if (!bot) {
            ButtonReleaseWeap = GameObject.Find ("ButtonReleaseWeap");
            ButtonReleaseWeap.active = false;

            // скин
            SetSkin (PlayerPrefs.GetInt ("curSkin"));
        }

        if (!bot) {
            SetCharStats ();
            // The "weapon" pref holds the name of another pref. That pref's string is split on ';'
            // and its first field indexes WeaponCollector.Weapons. For example, weapon="7" and
            // pref "7"="3;..." spawn Weapons[3].
            GameObject w = Instantiate (GameObject.Find ("_WeaponCollector").GetComponent<WeaponCollector> ().Weapons [int.Parse (PlayerPrefs.GetString (PlayerPrefs.GetString ("weapon")).Split (';') [0])], transform.position, transform.rotation);
            w.AddComponent<AdditionalStats> ();
            SetWeapon (w);
            // Connecting the joint to this body makes the weapon trail the character on a rope.
            // ReleaseWeapon later disables the same joint.
            w.GetComponent<DistanceJoint2D> ().connectedBody = rb2D;
            w.GetComponent<DistanceJoint2D> ().enabled = true;
            w.GetComponent<WeaponMain> ().SetPlayer (gameObject);
        }
    }
    public void StartFight ()
    {
        startFight = true;
    }
    /// <summary>
    /// skn indexes the parallel arrays hpBonus, body, leg, hand and head. Every call adds hpBonus
    /// again. Each direct child of the parent's FOOT, HAND and HEAD objects must have a
    /// SpriteRenderer.
    /// </summary>
    public void SetSkin (int skn)
    {
        SkinCollector SkinCollector = GameObject.Find ("_SkinCollector").GetComponent<SkinCollector> ();
        transform.parent.GetComponent<Stats> ().hp += SkinCollector.hpBonus [skn];
        transform.parent.GetComponent<Stats> ().SetHpMax ();


        GetComponent<SpriteRenderer> ().sprite = SkinCollector.body [skn];

        foreach (Transform childT in transform.parent.transform) { // заменить прочие спрайты
            if (childT.name == "FOOT") {
                foreach (Transform child in childT) {
                    child.GetComponent<SpriteRenderer> ().sprite = SkinCollector.leg [skn];
                }
            }
            if (childT.name == "HAND") {
                foreach (Transform child in childT) {
                    child.GetComponent<SpriteRenderer> ().sprite = SkinCollector.hand [skn];
                }
            }
            if (childT.name == "HEAD") {
                foreach (Transform child in childT) {
                    child.GetComponent<SpriteRenderer> ().sprite = SkinCollector.head [skn];
                }
            }
        }
    }
    public void SetWeapon (GameObject gg)
    {
        weapon = gg;
        if (!bot) {
            ButtonReleaseWeap.active = true;
        }
    }
    /// <summary>
    /// Does nothing without a weapon. Every detach step uses the weapon reference before it is
    /// cleared, so the null assignment must stay last. Holding the right mouse button calls this
    /// every step, but only the first call does anything.
    /// </summary>
    public void ReleaseWeapon ()
    {
        if (weapon) { // how if u dont have weapon
            weapon.GetComponent<DistanceJoint2D> ().enabled = false; // выключить канат
            weapon.GetComponent<WeaponMain> ().player = null; // обнулить ссылку на активного игрока
            weapon.AddComponent<OnWeapon> (); // дать возможность полюбоваться игровым процессом со стороны оружия
            // && short-circuits, so the camera's TUTORIAL2 component is only looked up in scene
            // "2".
            if (Application.loadedLevelName == "2" && Camera.main.GetComponent<TUTORIAL2> ().step == 99) { // если обучение и дроп болванки
                Camera.main.GetComponent<TUTORIAL2> ().step = 3; // вывести подсвеченную кнопку
                weapon.GetComponent<WeaponMain> ().player = weapon; // сделать выбранное оружие ЯБ
            }
            weapon = null; // обнулить ссылку на текущее оружие
            if (!bot) {
                ButtonReleaseWeap.active = false;
            }
        }
    }
    void FixedUpdate ()
    {
        if (startFight) {
            // The effect turns on while stun is above 0.5 and turns off only after stun goes
            // negative. Between 0.5 and 0 it keeps whatever state it already had.
            if (stun >= 0) { // отбросы
                stun -= Time.fixedDeltaTime; // таймер
                if (stun > 0.5f) { // включение анимации отбросов
                    bashEffect.active = true;
                }
            } else { // конец таймера
                bashEffect.active = false;
            }

            if (!bot) {
                if (Input.GetMouseButton (1)) {
                    ReleaseWeapon (); // отбросить оружие
                }
                if (CnControls.CnInputManager.GetAxis ("Horizontal") != 0 || CnControls.CnInputManager.GetAxis ("Vertical") != 0) {
                    // управление движением игрока
                    MovePlayer (new Vector2 (CnControls.CnInputManager.GetAxis ("Horizontal"), CnControls.CnInputManager.GetAxis ("Vertical")));
                    rb2D.mass = 1f; // масса при движении
                    massLow = 1;

                } else if (massLow == 1) {
                    if (weapon) { 
                        weapon.GetComponent<Rigidbody2D> ().velocity *= 0.63f;
                        rb2D.velocity = weapon.GetComponent<Rigidbody2D> ().velocity;
                    }
                    massLow = 0;
                    rb2D.mass = 0.5f;
                }
            }
            // ограничение скорости
            Vector2 calcVelocityLimit = GetComponent<Rigidbody2D> ().velocity;
            // Each axis is clamped, and the other axis is scaled by the same ratio to keep the
            // direction. With limit 5, (10, 4) becomes (5, 2), and the y checks then test that
            // result. A negative x such as (-10, 4) gives a positive ratio of 0.5, so it becomes
            // (-5, 2).
            if (calcVelocityLimit.x > limitVelocity) {
                float limitChange = limitVelocity / calcVelocityLimit.x;
                calcVelocityLimit = new Vector2 (limitVelocity, calcVelocityLimit.y * limitChange);
            }
            if (calcVelocityLimit.x < -limitVelocity) {
                float limitChange = (-limitVelocity) / calcVelocityLimit.x;
                calcVelocityLimit = new Vector2 (-limitVelocity, calcVelocityLimit.y * limitChange);
            }
            if (calcVelocityLimit.y > limitVelocity) {
                float limitChange = limitVelocity / calcVelocityLimit.y;
                calcVelocityLimit = new Vector2 (calcVelocityLimit.x * limitChange, limitVelocity);
            }
            if (calcVelocityLimit.y < -limitVelocity) {
                float limitChange = (-limitVelocity) / calcVelocityLimit.y;
                calcVelocityLimit = new Vector2 (calcVelocityLimit.x * limitChange, -limitVelocity);
            }

            // Written back every step for bots too, since only input handling is limited to the
            // player.
            GetComponent<Rigidbody2D> ().velocity = calcVelocityLimit;

        }
    }

    /// <summary>
    /// Sets velocity directly rather than adding force. Example: speed 20, fixedDeltaTime 0.02 and
    /// a full axis give 20*0.02*10 = 4 units per second.
    /// </summary>
    public void MovePlayer (Vector2 move)
    {
        if (stun < 0) { // если не оглушён
            rb2D.velocity = new Vector2 (move.x * speed * Time.fixedDeltaTime * 10, move.y * speed * Time.fixedDeltaTime * 10);
        }
    }
}
