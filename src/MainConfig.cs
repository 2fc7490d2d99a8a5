/*
 * Runs a battle scene. Awake hides the joystick and disables the release button. Once startFight
 * is set, Update calls StartFight one time, which brings them back and starts every Controll in
 * players. Each frame Update refills empty player slots, handles taps on world-space colliders
 * tagged Button by name, and calls Victory once deathNum equals deathForWin; gameEnd stops any
 * repeat. Victory and Defeat hide the UI canvas, place a result screen under the camera and give
 * its GetResources the reward for the current mode. Mode, level and ad state are read from and
 * written to PlayerPrefs.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainConfig : MonoBehaviour
{
    /// <summary>
    /// At most one of the three mode flags should be set. Otherwise the dictionaries built in
    /// Awake, Victory and Defeat would call Add twice with the same key, and Dictionary.Add throws.
    /// </summary>
    public bool StoryMode = false;
    public bool multiplayerMode = false;
    public bool survival;
    // управляет передачей данных и спавном игрока и ботов
    public GameObject[] players;
    /// <summary>
    /// A one-shot trigger: Update runs StartFight and then clears it.
    /// </summary>
    public bool startFight;
    /// <summary>
    /// Compared every frame with deathForWin. In survival it is also shown on t_death, and Defeat
    /// pays SurvivalModeRes from it and keeps the best count in SurvDeath.
    /// </summary>
    public int deathNum;
    /// <summary>
    /// A value of 0 is replaced in Start by players.Length - 1; for example, 4 players means 3.
    /// </summary>
    public int deathForWin;
    public GameObject victoryMainPrefab;
    public GameObject defeatMainPrefab;
    bool gameEnd;
    GameObject joy;
    GameObject releaseButton;
    float levelTime;
    /// <summary>
    /// Objects are found by name, and Find only returns active objects. t_death is looked up only
    /// in survival, which is the only mode whose Update branch uses it. numLvlPlayer goes up by one
    /// on every load of a battle scene.
    /// </summary>
    void Awake ()
    {
        // настройки главной боевой части
        joy = GameObject.Find ("Joystick");
        Canvas = GameObject.Find ("Canvas"); 
        if (survival) {
            t_death = GameObject.Find ("t_death");
        }
        // счётчик боёв
        PlayerPrefs.SetInt ("numLvlPlayer", PlayerPrefs.GetInt ("numLvlPlayer") + 1);
        // данные результата
        Dictionary<string,object> dimensions = new Dictionary<string, object> ();

        if (StoryMode) {
            dimensions.Add ("level_number", int.Parse (PlayerPrefs.GetString ("StoryLevel"))); // номер уровня
            dimensions.Add ("level_name", "Story"); // название
        }
        if (multiplayerMode) {
            dimensions.Add ("level_number", 0); // номер уровня
            dimensions.Add ("level_name", "Multiplayer"); // название
        }
        if (survival) {
            dimensions.Add ("level_number", 0); // номер уровня
            dimensions.Add ("level_name", "Survival"); // название
        }

        dimensions.Add ("level_count", PlayerPrefs.GetInt ("numLvlPlayer")); // сколько раз пройдено
        dimensions.Add ("level_random", 0); // случайный уровень?

        // обход ошибки, проявляюшейся на одном устройстве при запуске
        releaseButton = GameObject.Find ("releaseButton");
        joy.active = false;
        if (releaseButton) {
            releaseButton.GetComponent<Button> ().enabled = false;
        }
    }
    /// <summary>
    /// In story mode the level is compared as a string, with no parsing. The survival check parses
    /// StoryLevel, so that pref must hold an integer.
    /// </summary>
    void Start ()
    {
        if (deathForWin == 0) { // если программист лентяй
            deathForWin = players.Length - 1; // победа после того как все враги будут убиты
        }
        if (StoryMode && PlayerPrefs.GetString ("StoryLevel") == "3") { // поменять отображение рекламы после прохождения
            PlayerPrefs.SetInt ("noads", 0);
        }
        if (survival && int.Parse (PlayerPrefs.GetString ("StoryLevel")) < 3) {
            PlayerPrefs.SetInt ("noads", 0);
        }
    }
    /// <summary>
    /// Every entry in players must be non-null and carry a Controll.
    /// </summary>
    void StartFight ()
    {
        joy.active = true;
        if (releaseButton) {
            releaseButton.GetComponent<Button> ().enabled = true;
        }
        foreach (GameObject g in players)
        {
            g.GetComponent<Controll> ().StartFight ();
        }
    }
    /// <summary>
    /// Cached in Awake for the pause and resume buttons. Victory and Defeat look Canvas up by name
    /// again instead.
    /// </summary>
    GameObject Canvas;
    GameObject t_death;
    void Update ()
    {
        // отсчёт прошедшего времени в игре
        levelTime += Time.deltaTime;

        // старт боя и контроллера
        if (startFight)
        {
            StartFight();
            startFight = false;
        }

        // находим игрока после смерти
        int n = 0; // n - номер слота
        // Arrays allow element assignment inside foreach. A destroyed slot compares equal to null,
        // so while players[0] lives, [hero, botA, null] becomes [hero, botA, hero].
        foreach (GameObject g in players)
        {
            if (players[0] != null && g == null)
            {
                players[n] = players[0]; // заменить пустой слот
            }
            n++;
        }

        // The screen point is cast into the 2D scene. Only colliders tagged Button are handled,
        // and each one gets a ButtonClickEffect on every tap before its name picks the action.
        if (Input.GetMouseButtonDown(0)) // пауза + настройки боя
        {

            RaycastHit2D hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.mousePosition));
            if (hit) { // если коснулись
                if(hit.collider.tag == "Button")
                {
    
                    hit.collider.gameObject.AddComponent<ButtonClickEffect>();

                
                // кнопки в меню паузы
                if(hit.collider.name == "b_exit")
                    {
                        // Time.timeScale carries over between scenes, so it must be restored
                        // before leaving a paused battle.
                        Time.timeScale = 1; // восстановить ход времени

                        // данные результата в случае выхода
                        Dictionary<string,object> dimensions = new Dictionary<string, object> ();

                        if (StoryMode) {
                            dimensions.Add ("level_number", int.Parse (PlayerPrefs.GetString ("StoryLevel"))); // номер уровня
                            dimensions.Add ("level_name", "Story"); // название
                        }
                        if (multiplayerMode) {
                            dimensions.Add ("level_number", 0); // номер уровня
                            dimensions.Add ("level_name", "Multiplayer"); // название
                        }
                        if (survival) {
                            dimensions.Add ("level_number", 0); // номер уровня
                            dimensions.Add ("level_name", "Survival"); // название
                        }

                        dimensions.Add ("level_count", PlayerPrefs.GetInt ("numLvlPlayer")); // сколько раз пройдено
                        dimensions.Add ("level_random", 0); // случайный уровень?
                        dimensions.Add ("result", "leave"); // вы ливнули
                        dimensions.Add ("time", (int)levelTime); // по какое время
                        
                        Application.LoadLevel("MainMenu");
                    }
                    if(hit.collider.name == "b_play")
                    {
                        // The pause menu is moved 999 units up out of view rather than disabled.
                        // PauseStart brings it back under the camera.
                        Time.timeScale = 1;
                        GameObject.Find("pauseMenu").transform.localPosition = Vector3.up * 999f;
                        Canvas.active = true;
                    }
                    if(hit.collider.name == "b_nextLevel")
                    {
                        // Victory has already advanced StoryLevel, so the scene named by
                        // StoryLevel is the next level. From 18 on, Random.Range(18, 23) picks one
                        // of the scenes "18" to "22".
                        if(int.Parse(PlayerPrefs.GetString("StoryLevel")) < 18)
                        {
                            Application.LoadLevel(PlayerPrefs.GetString("StoryLevel"));
                        }
                        else
                        {
                            Application.LoadLevel((UnityEngine.Random.Range(18, 23) + ""));
                        }
                    }
                    if(hit.collider.name == "b_restart")
                    {
                        Time.timeScale = 1;
                        Application.LoadLevel(Application.loadedLevel);
                    }
                    if(hit.collider.name == "b_receive2")
                    {



                        // Runs after the rewarded video. Each SetResource call credits the rolled
                        // amounts again, so the two calls add them twice. The button is then
                        // removed.
                        AdManager.Get().PlayRewardVideo(() => {
                            GameObject.Find("GetResourcesPlayMode").GetComponent<GetResources>().SetResource();
                            GameObject.Find("GetResourcesPlayMode").GetComponent<GetResources>().SetResource();
                            Destroy(GameObject.Find("b_receive2"));
                        });
                    }
                    if(hit.collider.name == "b_destroyParent")
                    {
                        // Closes the chest dialog and shows the victory screen that Victory kept
                        // hidden in tempWin.
                        GameObject.Destroy(GameObject.Find("ChestOpenInGame(Clone)"));
                        tempWin.active = true;
                    }
                    if(hit.collider.name == "b_equip")
                    {
                        // Stores lastItem as the "weapon" pref, which Controll.Start resolves
                        // through PlayerPrefs on the next battle.
                        PlayerPrefs.SetString("weapon", PlayerPrefs.GetInt("lastItem")+"");
                        GameObject.Destroy(GameObject.Find("ChestOpenInGame(Clone)"));
                        tempWin.active = true;
                    }
                    if(hit.collider.name == "b_destroyParent2")
                    {
                        GameObject.Destroy(GameObject.Find("ChestOpenScrollInGame(Clone)"));
                        tempWin.active = true;
                    }
                    
                    if(hit.collider.name == "b_notNeed")
                    {
                        // The button sits two levels under its dialog, so the grandparent is the
                        // dialog to close.
                        GameObject.Destroy(hit.collider.transform.parent.transform.parent.gameObject);
                        Time.timeScale = 1;
                    }
                    if(hit.collider.name == "b_receiveWeapon")
                    {
                        // The dialog closes and time resumes before the video plays. The weapon is
                        // spawned only in the callback.
                        GameObject.Destroy(hit.collider.transform.parent.transform.parent.gameObject);
                        Time.timeScale = 1;


                                    AdManager.Get().PlayRewardVideo(() => {
                                        // The scene name must parse as an int. upper is clamped to
                                        // 16..24 and lower = upper - 10, and Range excludes upper.
                                        // Scene "4" gives 9, raised to 16, so indices 6..15. Scene
                                        // "20" gives 25, cut to 24, so indices 14..23.
                                        int upper = int.Parse (Application.loadedLevelName) + 5;
                                        int lower = 0;
                                        if(upper > 24)
                                        {
                                            upper = 24;
                                        }
                                        if(upper < 16)
                                        {
                                            upper = 16;
                                        }
                                        lower = upper - 10;
                                        if(lower < 2)
                                        {
                                            lower = 2;
                                        }
                                        // The weapon appears 4.5 units to the right of HERO, and a
                                        // copy of weaponHere is placed at the same spot.
                                        GameObject Weapon = GameObject.Instantiate(GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[UnityEngine.Random.Range(lower, upper)],GameObject.Find("HERO").transform.position + new Vector3(4.5f,0,0),transform.rotation);
                                        GameObject.Instantiate(GameObject.Find("weaponHere"), Weapon.transform.position, Weapon.transform.rotation);
                                        
                                        
                                    });
                    }
                    if(hit.collider.name == "b_notNeedRevive")
                    {
                        // Applies DoDamage(1,1) to HERO, then closes the dialog and resumes time.
                        GameObject.Find("HERO").GetComponent<Stats>().DoDamage(1,1);
                        GameObject.Destroy(hit.collider.transform.parent.transform.parent.gameObject);
                        Time.timeScale = 1;
                    }
                    if(hit.collider.name == "b_receiveRevive")
                    {
                        // The button is destroyed at once so it cannot be tapped twice. Time stays
                        // paused until the video callback revives HERO and removes reviveHero.
                        GameObject.Destroy(hit.collider.transform.gameObject);
                        AdManager.Get().PlayRewardVideo(() => {
                            
                            GameObject.Find("HERO").GetComponent<Stats>().Revive();
                            Time.timeScale = 1;
                            
                            Destroy(GameObject.Find("reviveHero"));
                        });
                    }
                }
            }
        }

        // выдать текущий счётчик выбербывания на фукцию выживания
        if (survival) {
            t_death.GetComponent<TextMesh> ().text = deathNum + "";
        }

		// This is an exact equality test, so if deathNum skipped past deathForWin, Victory would
		// not be called.
		if (deathForWin == deathNum && !gameEnd)
        {
            Victory(); // конец игры(Победа)
        }
    }
    /// <summary>
    /// A prefab not named Dialog is instantiated under the camera at local zero. A Dialog prefab is
    /// activated itself, and its NewWeaponBonus endLevelPref, or otherwise its NewWeaponBonusScroll
    /// one, is instantiated hidden into tempWin until a chest button shows it. In story mode
    /// StoryLevel is raised before the reward, so level 4 pays gold rolled from 2000+5*100=2500.
    /// </summary>
    public void Victory ()
    {
        // данные результата
        Dictionary<string,object> dimensions = new Dictionary<string, object> ();
        if (StoryMode) {
            dimensions.Add ("level_number", int.Parse (PlayerPrefs.GetString ("StoryLevel"))); // номер уровня
            dimensions.Add ("level_name", "Story"); // название
        }
        if (multiplayerMode) {
            dimensions.Add ("level_number", 0); // номер уровня
            dimensions.Add ("level_name", "Multiplayer"); // название
        }
        if (survival) {
            dimensions.Add ("level_number", 0); // номер уровня
            dimensions.Add ("level_name", "Survival"); // название
        }
        
        dimensions.Add ("level_count", PlayerPrefs.GetInt ("numLvlPlayer")); // сколько раз пройдено
        dimensions.Add ("level_random", 0); // случайный уровень?
        dimensions.Add ("result", "win"); // победа
        dimensions.Add ("time", (int)levelTime); // по какое время


        gameEnd = true;

        if (GameObject.Find("Canvas"))
        {
			GameObject.Find("Canvas").active = false;
        }


        GameObject victoryMainObj;
        if(victoryMainPrefab.name != "Dialog" )
        {
            victoryMainObj = GameObject.Instantiate (victoryMainPrefab, Camera.main.transform.position, victoryMainPrefab.transform.rotation);


            victoryMainObj.transform.parent = Camera.main.transform;
            victoryMainObj.transform.localPosition = Vector3.zero;
            victoryMainObj.name = "victoryMainPrefab";
        }
        else
        {
            
            victoryMainPrefab.active = true;
            if(victoryMainPrefab.GetComponent<NewWeaponBonus>()){ 
            victoryMainObj = GameObject.Instantiate (victoryMainPrefab.GetComponent<NewWeaponBonus>().endLevelPref, Camera.main.transform.position, victoryMainPrefab.transform.rotation);
            }
            else
            {
                victoryMainObj = GameObject.Instantiate (victoryMainPrefab.GetComponent<NewWeaponBonusScroll>().endLevelPref, Camera.main.transform.position, victoryMainPrefab.transform.rotation);
            }


            victoryMainObj.transform.parent = Camera.main.transform;
            victoryMainObj.transform.localPosition = Vector3.zero;
            victoryMainObj.name = "victoryMainPrefab";
            tempWin = victoryMainObj;
            victoryMainObj.active = false;
        }

        if (StoryMode) {
            string newLvVar = (int.Parse (PlayerPrefs.GetString ("StoryLevel")) + 1) + "";
            PlayerPrefs.SetString ("StoryLevel", newLvVar);


            victoryMainObj.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().StoryModeRes();
        }
        if (multiplayerMode) {
            PlayerPrefs.SetInt("wins",PlayerPrefs.GetInt("wins")+1);
            // The int overload excludes 22, so rank rises by 9 to 21.
            PlayerPrefs.SetInt("rank",PlayerPrefs.GetInt("rank")+UnityEngine.Random.Range(9,22));
            victoryMainObj.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().MultiplayerModeRes(1);
            // winCoef goes up by one per multiplayer win and stops at 15.
            if(PlayerPrefs.GetInt("winCoef") < 15)
            {
                PlayerPrefs.SetInt("winCoef", PlayerPrefs.GetInt("winCoef")+1);
            }
        }
    }
	public GameObject defeatPrefabIcon;
    /// <summary>
    /// Unlike Victory, this uses GameObject.Find("Canvas") with no null check, so an active Canvas
    /// must exist. The story reward uses the current StoryLevel, which is not advanced here. In
    /// multiplayer, winCoef goes down by one and never below 0. In survival, SurvDeath keeps the
    /// highest deathNum.
    /// </summary>
    public void Defeat ()
    {
        // данные результата
        Dictionary<string,object> dimensions = new Dictionary<string, object> ();
        if (StoryMode) {
            dimensions.Add ("level_number", int.Parse (PlayerPrefs.GetString ("StoryLevel"))); // номер уровня
            dimensions.Add ("level_name", "Story"); // название
        }
        if (multiplayerMode) {
            dimensions.Add ("level_number", 0); // номер уровня
            dimensions.Add ("level_name", "Multiplayer"); // название
        }
        if (survival) {
            dimensions.Add ("level_number", 0); // номер уровня
            dimensions.Add ("level_name", "Survival"); // название
        }

        dimensions.Add ("level_count", PlayerPrefs.GetInt ("numLvlPlayer")); // сколько раз пройдено
        dimensions.Add ("level_random", 0); // случайный уровень?
        dimensions.Add ("result", "lose"); // поражение
        dimensions.Add ("time", (int)levelTime); // по какое время


        gameEnd = true;
		GameObject.Find ("Canvas").active = false;
		GameObject victoryMainObj = GameObject.Instantiate (defeatMainPrefab, Camera.main.transform.position, defeatMainPrefab.transform.rotation);
		victoryMainObj.transform.parent = Camera.main.transform;
		victoryMainObj.transform.localPosition = Vector3.zero;
		victoryMainObj.name = "defeatMainPrefab";
        if (StoryMode) {
            victoryMainObj.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().StoryModeResDefeat();
        }
        if (multiplayerMode) {
            PlayerPrefs.SetInt("lose",PlayerPrefs.GetInt("lose")+1);
            victoryMainObj.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().MultiplayerModeRes(2);
            if(PlayerPrefs.GetInt("winCoef") > 0)
            {
                PlayerPrefs.SetInt("winCoef", PlayerPrefs.GetInt("winCoef")-1);
            }
        }
        if (survival) {
            victoryMainObj.GetComponent<victoryMainPrefab>().resurces.GetComponent<GetResources>().SurvivalModeRes(deathNum);

            if(PlayerPrefs.GetInt("SurvDeath") < deathNum)
            {
                PlayerPrefs.SetInt("SurvDeath", deathNum);
            }
        }
    }
    /// <summary>
    /// Hides the UI, parents pauseMenu to the camera at local zero and freezes time. b_play and the
    /// other buttons set Time.timeScale back to 1.
    /// </summary>
    public void PauseStart()
    {
        Canvas.active = false;
        GameObject.Find("pauseMenu").transform.parent = Camera.main.transform;
        GameObject.Find("pauseMenu").transform.localPosition = Vector3.zero;
        Time.timeScale = 0;
        AdManager.Get().PlayNative();
    }
    /// <summary>
    /// Holds the hidden victory screen while a chest dialog from a Dialog prefab is open.
    /// </summary>
    GameObject tempWin;
}
