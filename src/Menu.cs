/*
 * Runs the main menu scene. On first launch it seeds PlayerPrefs with starting currency, a random
 * name, story level 1 and one starting weapon; on later launches it reads that saved state to fill
 * the labels and the inventory grid. Each frame, Update copies the edited player name into
 * PlayerPrefs, checks the code input field, and raycasts mouse clicks: objects tagged Button go to
 * HitButton and objects tagged Item become the selection. HitButton acts purely on the clicked
 * object's name, and it switches screens by moving this object or sub-panels to fixed offsets. The
 * inventory is a semicolon list of numeric ids under "items". Each id is its own PlayerPrefs key
 * holding a semicolon record whose first field is a weapon type index. AddWeaponItem,
 * CreateWeaponItem and DeleteWeaponItem edit that list, and UpdateItemsView rebuilds the grid from
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Text;


public class Menu : MonoBehaviour
{
    /// <summary>
    /// Scene that the b_play button loads. Start sets it and StoryModeType replaces it, choosing
    /// among a story level number, a random "NSurvival" scene and "TrainingRoom".
    /// </summary>
    public string sceneNameLoad;
    /// <summary>
    /// In-memory copy of the "items" pref, a semicolon-separated list of item ids such as "1;2;5".
    /// It must be kept in step with PlayerPrefs, because each edit writes it back in full.
    /// </summary>
    public string items;
    /// <summary>
    /// Scratch buffer for the record string being built for a new item.
    /// </summary>
    public string itemOne;
    /// <summary>
    /// Highest item id issued so far. Each new item takes lastItem + 1, so ids are not reused even
    /// after a deletion.
    /// </summary>
    public int lastItem;

    /// <summary>
    /// Name of the clicked item object, which is its id. An empty string means nothing is selected,
    /// and b_delete and b_upgrade check for this.
    /// </summary>
    string selectedItem = "";
    /// <summary>
    /// Id of the equipped item, mirrored from the "weapon" pref and compared against item object
    /// names to place weapSelect.
    /// </summary>
    string weapon;

    public GameObject itemPrefab;
    public GameObject upgradeWeaponPanel;
    /// <summary>
    /// Marker moved onto the clicked item. Deletion hides it by pushing it far up.
    /// </summary>
    GameObject pickItem;

    /// <summary>
    /// Highlight that sits behind the active main tab button.
    /// </summary>
    GameObject bg_buttonMain;
    /// <summary>
    /// Marker placed over the equipped item in the grid.
    /// </summary>
    GameObject weapSelect;

    /// <summary>
    /// Index of the story/survival/training view, cycled by StoryModeType in the range 0 to 2. It
    /// starts at 0, which matches the story scene Start picks.
    /// </summary>
    int storyModeNum;


    private void Awake()
    {
        // This must be assigned before AddWeaponItem runs below, because AddWeaponItem calls
        // UpdateItemsView, which positions weapSelect.
        weapSelect = GameObject.Find("weapSelect");
        // A missing "firstStart" key reads as 0, so this branch runs once per install and then
        // marks itself done.
        if (PlayerPrefs.GetInt("firstStart") == 0)
        {
            PlayerPrefs.SetInt("noads", 1);
            PlayerPrefs.SetInt("DoWeapRew", -2);
            PlayerPrefs.SetString("MultiplayerMode", "multiplayer1v1");

            // Random.Range with ints excludes the upper bound, so this gives a name such as
            // "Player 4521" with a number from 3111 to 9877.
            PlayerPrefs.SetString("Name", "Player " + UnityEngine.Random.Range(3111, 9878));
            PlayerPrefs.SetInt("gold", 2000);
            PlayerPrefs.SetInt("gem", 15);

            PlayerPrefs.SetInt("charLevel", 1);
            PlayerPrefs.SetInt("s0", 1);
            // Gives the starting weapon, type index 1. Because no weapon is equipped yet,
            // AddWeaponItem also equips it and writes "items" and "lastItem" from the current
            // field values.
            AddWeaponItem(1);
            PlayerPrefs.SetString("StoryLevel", "1");

            PlayerPrefs.SetInt("firstStart", 1);
            PlayerPrefs.SetInt("rank", 99);

            if (GameObject.Find("WeekReward"))
            {
                Destroy(GameObject.Find("WeekReward"));
            }
            // The tutorial hand is shown only on the first run; every later run destroys it.
            GameObject.Find("tutorial_Hand").transform.position = Vector3.zero;
        }
        else
        {
            Destroy(GameObject.Find("tutorial_Hand"));
        }
    }

    void Start()
    {
        // Restores a valid mode when the pref is empty, because the mode string is used as a scene
        // name suffix in b_playMultiplayer.
        if (PlayerPrefs.GetString("MultiplayerMode") == "")
        {
            PlayerPrefs.SetString("MultiplayerMode", "multiplayer1v1");
        }

        // Once the external page reward has been taken, the button is removed so it cannot be
        // claimed again.
        if (PlayerPrefs.GetInt("instag") == 1)
        {
            Destroy(GameObject.Find("b_insta"));
        }

        // Zero deltas change nothing, so this call just refreshes the gold and gem labels.
        SetGoldGem(0, 0);

        // StoryLevel is stored as a string and parsed here. Below 18 the scene is named by the
        // level number; from 18 up a random scene "18" to "24" is chosen, because the int upper
        // bound is exclusive.
        if (int.Parse(PlayerPrefs.GetString("StoryLevel")) < 18)
        {
            sceneNameLoad = PlayerPrefs.GetString("StoryLevel");
        }
        else
        {
            sceneNameLoad = "" + UnityEngine.Random.Range(18, 25);
        }

        GameObject.Find("t_numChapter").GetComponent<TextMesh>().text = PlayerPrefs.GetString("StoryLevel");

        GameObject.Find("InputField").GetComponent<InputField>().text = PlayerPrefs.GetString("Name");

        // Moves the mode highlight onto the saved mode's button. The 1v1 mode has no branch here,
        // so the highlight keeps its scene position.
        if (PlayerPrefs.GetString("MultiplayerMode") == "multiplayer5")
        {
            GameObject.Find("multiplayerSelect").transform.position = GameObject.Find("b_5players").transform.position;
        }

        if (PlayerPrefs.GetString("MultiplayerMode") == "multiplayer5nw")
        {
            GameObject.Find("multiplayerSelect").transform.position = GameObject.Find("b_5noweapon").transform.position;
        }

        // Clamps a negative saved rank to 0 before it is displayed.
        if (PlayerPrefs.GetInt("rank") < 0)
        {
            PlayerPrefs.SetInt("rank", 0);
        }

        // An empty selection clears the characteristics panel.
        GameObject.Find("itemsCharacteristics").SendMessage("SetSelected", "");
        GameObject.Find("t_rankPlace").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("rank");
        GameObject.Find("t_wins").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("wins");
        GameObject.Find("t_lose").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("lose");
        GameObject.Find("t_survDeath").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("SurvDeath");
        pickItem = GameObject.Find("pickItem");

        bg_buttonMain = GameObject.Find("bg_buttonMain");

        // Hides the equip button by shifting it far off-screen; it reappears when an item is
        // clicked.
        GameObject.Find("b_equip").transform.Translate(Vector3.right * -10000f);

        // Reloads the inventory state that Awake may have just written, so the fields match
        // PlayerPrefs before the grid is built.
        items = PlayerPrefs.GetString("items");
        lastItem = PlayerPrefs.GetInt("lastItem");
        weapon = PlayerPrefs.GetString("weapon");
        UpdateItemsView();

        if (PlayerPrefs.GetInt("HaveNewWeap") == 1)
        {
            GameObject.Find("redMarkerItems").transform.localPosition = new Vector3(2.71f, 2.16f, 0f);
        }
    }

    /// <summary>
    /// Static flag set outside this class; while it is true, mouse clicks in Update are ignored.
    /// </summary>
    public static bool privacyIsShowing;

    /// <summary>
    /// Reward timer for the external page button. b_insta sets it to 1, so it counts up from there,
    /// and a value of 0 or below means it is inactive.
    /// </summary>
    float instaRew;
    void Update()
    {
        if (instaRew > 0)
        {
            instaRew += Time.deltaTime;

            // This fires after about 2 seconds of play time, from 1 up to past 3. Setting the
            // timer to -9999 stops the `> 0` check, so the 3000 gold and 40 gems are granted once
            // per session.
            if(instaRew > 3)
            {
                SetGoldGem(3000, 40);
               
                instaRew = -9999;
            }
        }

        // Only a non-empty name that differs from the saved one is written back, so clearing the
        // field never erases the stored name.
        if (GameObject.Find("InputField").GetComponent<InputField>().text != PlayerPrefs.GetString("Name")
            && GameObject.Find("InputField").GetComponent<InputField>().text != "")
        {
            PlayerPrefs.SetString("Name", GameObject.Find("InputField").GetComponent<InputField>().text);
        }

        // Each recognised code replaces the field text right away, so the match fails on the next
        // frame and the effect is not reapplied every frame.
        if (GameObject.Find("InputField2").GetComponent<InputField>().text == "levelup20")
        {
            GameObject.Find("InputField2").GetComponent<InputField>().text = "CORRECT! RESTART GAME!";
            PlayerPrefs.SetString("StoryLevel", "20");
            PlayerPrefs.SetInt("winCoef", 10);
        }

        if (GameObject.Find("InputField2").GetComponent<InputField>().text == "testerprize77")
        {
            GameObject.Find("InputField2").GetComponent<InputField>().text = "CORRECT!";
            // A per-code flag in PlayerPrefs limits this reward to one claim per install, even if
            // the code is typed again.
            if (PlayerPrefs.GetInt("testerprize77") == 0)
            {
                PlayerPrefs.SetInt("testerprize77", 1);
                GameObject.Find("Menu").GetComponent<Menu>().AddWeaponItem(17);
            }
        }

        if (GameObject.Find("InputField2").GetComponent<InputField>().text == "bigthx888")
        {
            GameObject.Find("InputField2").GetComponent<InputField>().text = "CORRECT!";
            if (PlayerPrefs.GetInt("bigthx888") == 0)
            {
                PlayerPrefs.SetInt("bigthx888", 1);
                SetGoldGem(70000, 350);
                PlayerPrefs.SetInt("wood", PlayerPrefs.GetInt("wood") + 500);
                PlayerPrefs.SetInt("iron", PlayerPrefs.GetInt("iron") + 500);
                PlayerPrefs.SetInt("rock", PlayerPrefs.GetInt("rock") + 500);
                PlayerPrefs.SetInt("powder", PlayerPrefs.GetInt("powder") + 500);
                PlayerPrefs.SetInt("lava", PlayerPrefs.GetInt("lava") + 500);
                PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 500);
            }
        }

        // Unlike the two codes above, this one has no claim flag. It sets absolute values rather
        // than adding, so repeating it sets the same totals again.
        if (GameObject.Find("InputField2").GetComponent<InputField>().text == "57055705")
        {
            GameObject.Find("InputField2").GetComponent<InputField>().text = "CORRECT!";
            PlayerPrefs.SetInt("fireRune", 800);
            PlayerPrefs.SetInt("starRune", 800);
            PlayerPrefs.SetInt("lightningRune", 800);
            PlayerPrefs.SetInt("sunRune", 800);
            PlayerPrefs.SetInt("waterRune", 800);
            PlayerPrefs.SetInt("scrollUpgrade", 800);
            PlayerPrefs.SetInt("gold", 5000000);
            PlayerPrefs.SetInt("gem", 20000);
            PlayerPrefs.SetInt("wood", 50000);
            PlayerPrefs.SetInt("iron", 50000);
            PlayerPrefs.SetInt("rock", 50000);
            PlayerPrefs.SetInt("powder", 50000);
            PlayerPrefs.SetInt("lava", 50000);
            PlayerPrefs.SetInt("diamond", 50000);
        }

        if (GameObject.Find("InputField2").GetComponent<InputField>().text == "videorecord")
        {
            // The field text is not replaced here; loading the level leaves this scene.
            Application.LoadLevel("videoRecord");
        }

        if (Input.GetMouseButtonDown(0) && !privacyIsShowing)
        {
            // A 2D raycast with a zero direction acts as a point test and returns the collider
            // under the cursor in world space.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit)
            {

                if (hit.collider.tag == "Button")
                {
                    HitButton(hit.collider.gameObject);
                    GetComponent<AudioSource>().Play();
                }

                if (hit.collider.tag == "Item")
                {
                    pickItem.transform.position = hit.collider.transform.position;
                    selectedItem = hit.collider.name;
                    // Shows the equip button, then hides it again if the clicked item is already
                    // the equipped one.
                    GameObject.Find("b_equip").transform.localPosition = new Vector3(5.93f, -0.85f, 0f);
                    if (selectedItem == weapon)
                    {
                        GameObject.Find("b_equip").transform.position = new Vector3(-10000f, -3f, 0f);
                    }
                    GameObject.Find("itemsCharacteristics").SendMessage("SetSelected", selectedItem);
                    GetComponent<AudioSource>().Play();
                }
            }
        }
        // Re-places the equipped marker every frame, after any click handling above.
        foreach (Transform item in GameObject.Find("itemsView").transform)
        {
            if (item.name == weapon)
            {
                weapSelect.transform.position = item.position;
            }
        }
    }

    /// <summary>
    /// Every name check is a separate if, not an else-if. applyClickEffect is set to false only by
    /// the tab buttons, so every other button gets a ButtonClickEffect.
    /// </summary>
    void HitButton(GameObject hit)
    {
        bool applyClickEffect = true;

        string nameHit = hit.name;

        if (nameHit == "b_arrowRight")
        {
            StoryModeType(1);
        }

        if (nameHit == "b_arrowLeft")
        {
            StoryModeType(-1);
        }

        if (nameHit == "b_spin")
        {
            // A spin costs 12 gems. With fewer gems, the player is sent to the shop's resources
            // tab instead; y = 200 on ShopMenu is the same offset ShopMenu() uses for b_resources.
            if(PlayerPrefs.GetInt("gem") >= 12)
            {
                SetGoldGem(0, -12);
                GameObject.Find("400.Ruletka").GetComponent<Spin>().DoSpin();
            }
            else
            {
                GameObject.Find("Menu").transform.position = new Vector3(-100, 0, 0);
                GameObject.Find("ShopMenu").transform.position = new Vector3(0, 200, 0);
                GameObject.Find("shopButtonSelect").transform.position = GameObject.Find("b_resources").transform.position;
                GameObject.Find("bg_buttonMain").transform.position = GameObject.Find("b_shop").transform.position;
            }
        }

        if (nameHit == "b_spinMenu")
        {
            // Screens are switched by moving this menu object along x: -100 shop, 0 story, 100
            // online, 200 items, 300 info, 400 spin, 500 achievements.
            transform.position = new Vector3(400, 0, 0);
        }

        if (nameHit == "b_achievements")
        {
            GameObject.Find("redMarkerAchi").transform.localPosition = new Vector3(-9999, 9999, 0);
            transform.position = new Vector3(500, 0, 0);

            Debug.Log("3");
            AdManager.Get().PlayNative();
        }

        if (nameHit == "b_achi")
        {
            hit.GetComponent<buttonAchivements>().GetAchiv();

            Debug.Log("4");
            AdManager.Get().PlayNative();
        }


        if (nameHit == "b_freeSpin")
        {
            DateTime dateNow = DateTime.Now;
            if (PlayerPrefs.GetString("spine") == "")
            {
                // On the first free spin there is no saved time yet, so the current time is stored
                // before it is parsed back with the same format.
                PlayerPrefs.SetString("spine", DateTime.Now.ToString("yyMMddHHmmssmm"));
            }
            DateTime dateLast = DateTime.ParseExact(PlayerPrefs.GetString("spine"), "yyMMddHHmmssmm", null);

            // Stores a time one hour ahead under "spine" before spinning.
            PlayerPrefs.SetString("spine", DateTime.Now.AddHours(1).ToString("yyMMddHHmmssmm"));
            GameObject.Find("400.Ruletka").GetComponent<Spin>().DoSpin();
        }

        if (nameHit == "b_info")
        {
            transform.position = new Vector3(300, 0f, 0f);
        }

        if (nameHit == "b_sound")
        {
            // Toggles between 0 and 1. From 1 it becomes 0 and the button dims to 60% alpha; from
            // 0 it becomes 1 and the button is fully opaque.
            AudioListener.volume = 1 - AudioListener.volume;
            if (AudioListener.volume == 1)
            {
                hit.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                hit.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.6f);
            }
        }

        if (nameHit == "b_shop" || nameHit == "b_story" || nameHit == "b_online" || nameHit == "b_items" || nameHit == "b_shopRew")
        {
            GameType(hit);
        }

        if (nameHit == "b_play")
        {
            Application.LoadLevel(sceneNameLoad);
        }

        if (nameHit == "b_rateIt")
        {
            PlayerPrefs.SetInt("RateIts", 100);
            Dictionary<string, object> data_result = new Dictionary<string, object>();
            data_result.Add("rate_result", 5);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
            Destroy(GameObject.Find("RateItPanel"));
        }

        if (nameHit == "b_policy")
        {
            Application.OpenURL("https://www.studio.example/apps-privacy-policy ");
        }

        if (nameHit == "b_notNow")
        {
            Dictionary<string, object> data_result = new Dictionary<string, object>();
            data_result.Add("rate_result", 1);
            Destroy(GameObject.Find("RateItPanel"));
        }

        if (nameHit == "b_insta")
        {
            Destroy(GameObject.Find("b_insta"));
            PlayerPrefs.SetInt("instag", 1);
            Application.OpenURL("https://www.instagram.com/studio.example/");
            // Starts the reward timer counted in Update. The "instag" flag makes Start remove this
            // button on later launches.
            instaRew = 1;
        }

        if (nameHit == "b_playMultiplayer")
        {
            // The scene name is a random prefix from 1 to 5 followed by the saved mode, for
            // example "3multiplayer5".
            Application.LoadLevel(UnityEngine.Random.Range(1, 6) + PlayerPrefs.GetString("MultiplayerMode"));
        }

        if (nameHit == "b_additem")
        {
            // Adds a random weapon type from 10 to 24.
            AddWeaponItem(UnityEngine.Random.Range(10, 25));
        }

        if (nameHit == "b_delete")
        {
            if (selectedItem != "")
            {
                DeleteWeaponItem(selectedItem);
                UpdateItemsView();
            }
        }

        if (nameHit == "b_buyMoney")
        {
            GameObject.Find("Menu").transform.position = new Vector3(-100, 0, 0);
            GameObject.Find("ShopMenu").transform.position = new Vector3(0, 200, 0);
            GameObject.Find("shopButtonSelect").transform.position = GameObject.Find("b_resources").transform.position;
            GameObject.Find("bg_buttonMain").transform.position = GameObject.Find("b_shop").transform.position;
        }

        if (nameHit == "b_shopItem")
        {
            hit.SendMessage("ButtonPress");
        }

        if (nameHit == "b_destroyParent")
        {
            // Closes a popup by destroying the button's grandparent. b_destroyParent2 below
            // destroys only the direct parent.
            Destroy(hit.transform.parent.transform.parent.transform.gameObject);
        }

        if (nameHit == "b_destroyParent2")
        {
            Destroy(hit.transform.parent.transform.gameObject);
        }

        if (nameHit == "b_equip")
        {
            // Equips the selection: it saves the id, re-reads it into the field, rebuilds the grid
            // so weapSelect moves, and hides the equip button because the item is now equipped.
            PlayerPrefs.SetString("weapon", selectedItem);
            weapon = PlayerPrefs.GetString("weapon");
            UpdateItemsView();
            GameObject.Find("b_equip").transform.position = new Vector3(-10000f, -3f, 0f);
        }

        // Upgrading needs a selected item. The panel is created under "0.weapon" at local zero and
        // told which item id to upgrade.
        if (selectedItem != "")
        {
            if (nameHit == "b_upgrade")
            {
                GameObject upg = Instantiate(upgradeWeaponPanel, transform.position, upgradeWeaponPanel.transform.rotation);
                upg.transform.parent = GameObject.Find("0.weapon").transform;
                upg.transform.localPosition = Vector3.zero;
                upg.SendMessage("SetUpgradePanel", selectedItem);

                Debug.Log("6");
                AdManager.Get().PlayNative();
            }
        }

        if (nameHit == "b_weapons")
        {
            applyClickEffect = false;
            ItemMenu(hit);
        }

        if (nameHit == "b_character")
        {
            applyClickEffect = false;
            ItemMenu(hit);
        }

        if (nameHit == "b_craft")
        {
            applyClickEffect = false;
            ItemMenu(hit);
        }

        if (nameHit == "b_skin")
        {
            applyClickEffect = false;
            ItemMenu(hit);
        }

        if (nameHit == "b_offerDay")
        {
            applyClickEffect = false;
            ShopMenu(hit);
        }

        if (nameHit == "b_chests")
        {
            applyClickEffect = false;
            ShopMenu(hit);
        }

        if (nameHit == "b_resources")
        {
            applyClickEffect = false;
            ShopMenu(hit);
        }

        if (nameHit == "b_other")
        {
            applyClickEffect = false;
            ShopMenu(hit);
        }

        if (nameHit == "b_skillLevelUp")
        {
            // The cost rises by 2 gems per character level, so at charLevel 5 it is 30 + 10 = 40
            // gems. Nothing happens if the player cannot afford it.
            int cost = 30 + PlayerPrefs.GetInt("charLevel") * 2;
            if (PlayerPrefs.GetInt("gem") >= cost)
            {
                SetGoldGem(0, cost * -1);
                GameObject.Find("100.Character").SendMessage("RandomSkill");
                GameObject.Find("100.Character").SendMessage("UpdateSkillsInfo");
                GameObject.Find("s_skillUpgrade").GetComponent<AudioSource>().Play();
            }
        }

        if (nameHit == "b_buyWeap")
        {
            hit.transform.parent.gameObject.GetComponent<itemShopWeapon>().BuyItem();
        }

        if (nameHit == "b_1v1")
        {
            MultiplayerSelectMode(hit);
        }

        if (nameHit == "b_5players")
        {
            MultiplayerSelectMode(hit);
        }

        if (nameHit == "b_5noweapon")
        {
            MultiplayerSelectMode(hit);
        }

        if (nameHit == "b_receive2dailyRew")
        {
            // The reward is granted only inside the callback passed to PlayRewardVideo.
            // SetGoldGem(0, 0) then refreshes the labels after the resources change.
            AdManager.Get().PlayRewardVideo(
                delegate {
            GameObject.Find("DailyReward").GetComponent<GetResources>().SetResource();
            Destroy(GameObject.Find("DailyReward"));
                    GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0, 0);

                });
            
        }

        // A ButtonClickEffect is added only if the button does not already have one, so repeated
        // clicks do not stack components.
        if (applyClickEffect && !hit.GetComponent<ButtonClickEffect>())
        {
            hit.AddComponent<ButtonClickEffect>();
        }
    }

    /// <summary>
    /// Adds signed deltas to the saved gold and gems, where a negative value spends them, and then
    /// redraws both labels. There is no lower bound here; callers such as b_spin and b_skillLevelUp
    /// check the balance first.
    /// </summary>
    public void SetGoldGem(int gold, int gem)
    {
        if (gold != 0)
        {
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + gold);
        }
        if (gem != 0)
        {
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + gem);
        }
        GameObject.Find("t_gold").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("gold");
        GameObject.Find("t_gem").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("gem");
    }

    /// <summary>
    /// Moves the highlight onto the chosen button and saves the matching mode string, which
    /// b_playMultiplayer uses as the scene suffix.
    /// </summary>
    void MultiplayerSelectMode(GameObject btn)
    {
        GameObject.Find("multiplayerSelect").transform.position = btn.transform.position;
        if (btn.name == "b_1v1")
        {
            PlayerPrefs.SetString("MultiplayerMode", "multiplayer1v1");
        }
        if (btn.name == "b_5players")
        {
            PlayerPrefs.SetString("MultiplayerMode", "multiplayer5");
        }
        if (btn.name == "b_5noweapon")
        {
            PlayerPrefs.SetString("MultiplayerMode", "multiplayer5nw");
        }
    }

    /// <summary>
    /// Moves the highlight onto the chosen shop tab and slides the ShopMenu container to that tab's
    /// local y offset of 0, 100, 200 or 300.
    /// </summary>
    void ShopMenu(GameObject btn)
    {
        GameObject ShopMenus = GameObject.Find("ShopMenu");
        GameObject.Find("shopButtonSelect").transform.position = btn.transform.position;

        if (btn.name == "b_offerDay")
        {
            ShopMenus.transform.localPosition = new Vector3(0, 0, 0);
        }

        if (btn.name == "b_chests")
        {
            ShopMenus.transform.localPosition = new Vector3(0, 100, 0);
        }

        if (btn.name == "b_resources")
        {
            ShopMenus.transform.localPosition = new Vector3(0, 200, 0);
        }

        if (btn.name == "b_other")
        {
            ShopMenus.transform.localPosition = new Vector3(0, 300, 0);
        }
    }

    /// <summary>
    /// Works the same way as ShopMenu, but for the item screen's tabs inside ItemMenus.
    /// </summary>
    void ItemMenu(GameObject btn)
    {
        GameObject ItemMenus = GameObject.Find("ItemMenus");
        GameObject.Find("itemButtonSelect").transform.position = btn.transform.position;

        if (btn.name == "b_weapons")
        {
            ItemMenus.transform.localPosition = new Vector3(0, 0, 0);
        }

        if (btn.name == "b_character")
        {
            ItemMenus.transform.localPosition = new Vector3(0, 100, 0);
        }

        if (btn.name == "b_craft")
        {
            ItemMenus.transform.localPosition = new Vector3(0, 200, 0);
        }

        if (btn.name == "b_skin")
        {
            ItemMenus.transform.localPosition = new Vector3(0, 300, 0);
        }
    }

    /// <summary>
    /// Places the main tab highlight on the pressed button, then moves this menu object to that
    /// screen's x offset. Every tab except b_shopRew also calls PlayNative.
    /// </summary>
    void GameType(GameObject btn)
    {
        bg_buttonMain.transform.position = btn.transform.position;

        if (btn.name == "b_shopRew")
        {
            transform.position = new Vector3(-100, 0f, 0f);
            // b_shopRew opens the shop, but the highlight is moved to the b_shop button, which
            // overrides the line above.
            bg_buttonMain.transform.position = GameObject.Find("b_shop").transform.position;
        }

        if (btn.name == "b_shop")
        {
            transform.position = new Vector3(-100, 0f, 0f);

            AdManager.Get().PlayNative();
            Debug.Log("native1");
        }

        if (btn.name == "b_story")
        {
            transform.position = new Vector3(0f, 0f, 0f);
            AdManager.Get().PlayNative();
            Debug.Log("native1");
        }

        if (btn.name == "b_online")
        {
            transform.position = new Vector3(100f, 0f, 0f);
            AdManager.Get().PlayNative();
            Debug.Log("native1");
        }

        if (btn.name == "b_items")
        {
            transform.position = new Vector3(200f, 0f, 0f);
            // Opening the items screen clears the new-weapon marker and resets "HaveNewWeap", so
            // Start will not show the marker again.
            GameObject.Find("redMarkerItems").transform.localPosition = new Vector3(2.71f,999f, 0f);
            PlayerPrefs.SetInt("HaveNewWeap", 0);
            AdManager.Get().PlayNative();
            Debug.Log("native1");
        }
    }

    /// <summary>
    /// Removes every entry equal to str from the id list and destroys the matching grid object. The
    /// item's own record key is left untouched in PlayerPrefs.
    /// </summary>
    void DeleteWeaponItem(string str)
    {
        GameObject.Find("itemsCharacteristics").SendMessage("SetSelected", "");
        pickItem.transform.Translate(Vector3.up * 9999f);
        string[] _items = items.Split(";"[0]);
        items = "";
        // x stays 1 until the first kept entry, so that entry is written without a leading
        // separator. For example, deleting "1" from "1;2;3" gives "2;3", and deleting the only
        // entry gives "".
        int x = 1;
        foreach (string i in _items)
        {
            if (x == 1)
            {
                if(i != str)
                {
                    x = 0;
                    items += i;
                }
            }
            else
            {
                if (i != str)
                {
                    items += ";" + i;
                }
            }
        }
        PlayerPrefs.SetString("items", items);
        Destroy(GameObject.Find(str));
        GameObject.Find("b_equip").transform.position = new Vector3(-10000f, -3f, 0f);
    }

    /// <summary>
    /// Adds an item whose full record is given by the caller, for example "12;crafted;...". It
    /// appends the new id and stores the record under that id.
    /// </summary>
    public void CreateWeaponItem(string hash)
    {
        lastItem += 1;
        if (items != "")
        {
            items += ";" + lastItem;
        }
        else
        {
            items += lastItem;
        }

        // создание шмотки
        itemOne = hash;
        string[] _itemOne = itemOne.Split(";"[0]);
        int x = 1;
        itemOne = "";
        // Splitting on ';' and rejoining with ';' reproduces the input, so the stored record
        // equals hash.
        foreach (string i in _itemOne)
        {
            if (x == 1)
            {
                x = 0;
                itemOne += i;
            }
            else
            {
                itemOne += ";" + i;
            }
        }

        PlayerPrefs.SetString("" + lastItem, itemOne);
        PlayerPrefs.SetString("items", items);
        PlayerPrefs.SetInt("lastItem", lastItem);

        UpdateItemsView();
    }

    /// <summary>
    /// Adds a fresh item of type numItem with eight zero fields. Unlike CreateWeaponItem, it also
    /// shows the new-item marker and equips the item if nothing is equipped yet.
    /// </summary>
    public void AddWeaponItem(int numItem)
    {
        GameObject.Find("redMarkerItems").transform.localPosition = new Vector3(2.71f, 2.16f, 0f);

        lastItem += 1;
        if (items != "")
        {
            items += ";" + lastItem;
        }
        else
        {
            items += lastItem;
        }

        // создание шмотки
        itemOne = ";0;0;0;0;0;0;0;0";
        // The template splits into 9 parts with an empty first part. That part becomes the type,
        // so numItem 12 gives the record "12;0;0;0;0;0;0;0;0".
        string[] _itemOne = itemOne.Split(";"[0]);
        _itemOne[0] = "" + numItem;
        int x = 1;
        itemOne = "";
        foreach (string i in _itemOne)
        {
            if (x == 1)
            {
                x = 0;
                itemOne += i;
            }
            else
            {
                itemOne += ";" + i;
            }
        }

        PlayerPrefs.SetString("" + lastItem, itemOne);
        PlayerPrefs.SetString("items", items);
        PlayerPrefs.SetInt("lastItem", lastItem);

        if (PlayerPrefs.GetString("weapon") == "")
        {
            PlayerPrefs.SetString("weapon", "" + lastItem);
            weapon = "" + lastItem;
        }

        UpdateItemsView();
    }

    /// <summary>
    /// Destroys every grid child except one named "empty", then creates one object per id, named by
    /// that id so that clicks and the equip check can match it. Each sprite comes from the "weap2"
    /// child of WeaponCollector.Weapons at the record's type index.
    /// </summary>
    void UpdateItemsView()
    {
        string[] _items = items.Split(";"[0]);

        // The offsets start slightly above 0 and are laid out in rows of 5, because dx goes 0.001,
        // 1.501, 3.001, 4.501, 6.001 and then passes 7.
        float dy = 0.001f;
        float dx = 0.001f;
        GameObject itemsView = GameObject.Find("itemsView");
        foreach (Transform item in itemsView.transform)
        {
            if (item.name != "empty")
            {
                Destroy(item.gameObject);
            }
        }
        foreach (string i in _items)
        {
            if (i != "")
            {
                // Field 0 of the record is the weapon type index; field 1 is checked for
                // "crafted". A record therefore needs at least two fields.
                string[] _item = PlayerPrefs.GetString(i).Split(";"[0]);

                GameObject obj2 = Instantiate(itemPrefab, itemsView.transform.position + new Vector3(dx, dy, 0), itemPrefab.transform.rotation);
                obj2.transform.parent = itemsView.transform;

                foreach (Transform part in GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[int.Parse(_item[0])].transform)
                {
                    if (part.name == "weap2")
                    {
                        obj2.GetComponent<SpriteRenderer>().sprite = part.GetComponent<SpriteRenderer>().sprite;
                    }
                }
                if (_item[1] == "crafted")
                {
                    foreach (Transform part in obj2.transform)
                    {
                        part.GetComponent<SpriteRenderer>().color = new Color(1f, 0.5f, 0f, 0.3f);
                    }
                }
                else 
                {
                    // These checks are not exclusive, so the last match wins. Type 22 is first
                    // tinted blue (over 14) and then magenta (over 20); types over 24 end red.
                    if (int.Parse(_item[0]) > 14)
                    {
                        foreach (Transform part in obj2.transform)
                        {
                            part.GetComponent<SpriteRenderer>().color = new Color(0f, 0.5f, 1f, 0.3f);
                        }
                    }
                    if (int.Parse(_item[0]) > 20)
                    {
                        foreach (Transform part in obj2.transform)
                        {
                            part.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 1f, 0.3f);
                        }
                    }
                    if (int.Parse(_item[0]) > 24)
                    {
                        foreach (Transform part in obj2.transform)
                        {
                            part.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 0.3f);
                        }
                    }
                }

                obj2.name = i;

                dx += 1.5f;
                if(dx > 7)
                {
                    // Rows step down 1.5 units. When a fifth row would start (dy about -6), dy
                    // jumps to -999, so only the first 20 items sit in view and every later item
                    // is placed at -999.
                    dy -= 1.5f;
                    dx = 0;
                    if (dy < -5)
                    {
                        dy = -999;
                    }                   
                }
            }
        }
        foreach (Transform item in itemsView.transform)
        {
            if (item.name == weapon)
            {
                weapSelect.transform.position = item.position;
            }
        }
    }

    /// <summary>
    /// Steps the mode index by num and wraps it within 0 to 2: 2 + 1 becomes 0, and 0 - 1 becomes
    /// 2. It then slides storyView to that mode's panel and sets the scene for b_play.
    /// </summary>
    void StoryModeType(int num)
    {
        string showBtn = "";
        storyModeNum += num;
        if (storyModeNum > 2)
        {
            storyModeNum = 0;
        }
        if (storyModeNum < 0)
        {
            storyModeNum = 2;
        }

        if (storyModeNum == 0)
        {
            GameObject.Find("storyView").transform.localPosition = new Vector3(0, 0, 0);
            showBtn = "bb_story";
        }
        if (storyModeNum == 1)
        {
            // The panels are not in index order: survival is at y = -200 and training is at y =
            // -100.
            GameObject.Find("storyView").transform.localPosition = new Vector3(0, -200, 0);
            showBtn = "bb_survival";
        }
        if (storyModeNum == 2)
        {
            GameObject.Find("storyView").transform.localPosition = new Vector3(0, -100, 0);
            showBtn = "bb_training";
        }

        if (showBtn == "bb_story")
        {
            if (int.Parse(PlayerPrefs.GetString("StoryLevel")) < 18)
            {
                sceneNameLoad = PlayerPrefs.GetString("StoryLevel");
            }
            else
            {
                sceneNameLoad = "" + UnityEngine.Random.Range(18, 25);
            }
        }

        if (showBtn == "bb_survival")
        {
            // Picks one of "1Survival" to "5Survival", because the int upper bound is exclusive.
            sceneNameLoad = UnityEngine.Random.Range(1, 6) + "Survival";
        }
        if (showBtn == "bb_training")
        {
            sceneNameLoad = "TrainingRoom";
        }
    }
}
