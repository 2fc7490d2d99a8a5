/*
 * Builds the main menu scene and two small ones. MainMenu first makes the camera, the weapon
 * collector, the registered privacy panel and one chest prefab. Next comes the Menu root, whose
 * children are the screens, and last the bars, overlays and NovaMenu buttons that live outside
 * Menu. The chest prefab is made once and handed both to the shop's chest slots and to the daily
 * calendar. Objects parked at y 50 or higher start out of the camera's view. Buttons get the
 * "Button" tag from Build unless another tag is passed.
 */
using UnityEngine;
using UnityEngine.UI;

// The main menu (build index 1), NguiMenu's panel scene and the videoRecord scene. Menu shows a
// screen by moving itself along x (shop +100 .. achievements -500 in Menu's space), so each screen
// sits at the opposite x; sections of ShopMenu and ItemMenus are stacked 100 apart down y, the
// story view's panels up y. The camera sees x -8.9..8.9, y -5..5: the top and bottom bars (outside
// Menu) use y 4.4 and -4.4, the screens y -2.2..3.2, the overlays' buttons y -3.2 at lower z.
public static partial class Scenes
{
    static void MainMenu()
    {
        Build.Camera();
        Common.WeaponCollector();
        PrivacyPanel();
        // The chest prefab is made before ShopScreen and Overlays, which both receive it.
        GameObject chest = ChestPrefab();

        GameObject menu = Build.Obj("Menu");
        Menu m = menu.AddComponent<Menu>();
        menu.AddComponent<AudioSource>();
        // Menu keeps prefabs, not scene objects, for the item tile and the upgrade panel.
        m.itemPrefab = ItemTile();
        m.upgradeWeaponPanel = UpgradePanel();
        MenuBars();
        StoryScreen(Build.Obj("story", menu));
        // With the shop at +100 and the other screens from 0 down to -500, Menu standing at x 200,
        // for example, puts items at world x 0.
        OnlineScreen(Build.Obj("online", menu, -100));
        ItemsScreen(Build.Obj("items", menu, -200));
        InfoScreen(Build.Obj("info", menu, -300));
        SpinScreen(Build.Obj("spin", menu, -400));
        AchievementsScreen(Build.Obj("achievements", menu, -500));
        ShopScreen(Build.Obj("shop", menu, 100), chest);
        Overlays(chest);

        GameObject nova = Build.Obj("NovaMenu");
        nova.AddComponent<NovaMenu>();
        // These three buttons get no click listener here.
        Build.UiButton("contactus", nova, null, 6, -3);
        Build.UiButton("privacybtn", nova, null, 7, -3);
        Build.UiButton("moregamesbtn", nova, null, 8, -3);
    }

    /// <summary>
    /// Only a camera.
    /// </summary>
    static void VideoRecord() { Build.Camera(); }

    // NguiMenu's panel; the inspector wires privacybtn to its Privacy message and moregamesbtn to MoreGames.
    static void NguiMenuScene()
    {
        Build.Camera();
        PrivacyPanel();
        GameObject root = Build.Obj("NguiMenu");
        NguiMenu ngui = root.AddComponent<NguiMenu>();
        GameObject bg = Build.Obj("Bg", root);
        Build.UiButton("contactus", Build.Obj("rightPanel", bg));
        GameObject left = Build.Obj("leftBg", bg);
        // SendMessage reaches each component on the NguiMenu root that has a Privacy method, while
        // moregamesbtn calls NguiMenu directly; contactus gets no listener.
        Build.UiButton("privacybtn", left, () => root.SendMessage("Privacy"));
        Build.UiButton("moregamesbtn", left, () => ngui.MoreGames());
    }

    static void PrivacyPanel()
    {
        GameObject p = Build.Obj("prefab_ui_privacypanel");
        p.AddComponent<PrivacyView>();
        Build.UiButton("confirmbtn", Build.Obj("popup", p));
        // The panel is built, turned into a prefab and registered as a resource under its own
        // name; both menu scenes call this.
        Engine.RegisterResource("prefab_ui_privacypanel", Build.Prefab(p));
    }

    // Labels and buttons that stay on screen whatever Menu shows.
    static void MenuBars()
    {
        // Top bar at y 4.4, outside Menu so it stays put while screens move.
        Build.Text("t_gold", null, -7, 4.4f);
        Build.Text("t_gem", null, -4.5f, 4.4f);
        Build.Button("b_buyMoney", null, -3, 4.4f);
        Build.Button("b_info", null, 5, 4.4f);
        Build.Button("b_sound", null, 7.5f, 4.4f);
        GameObject bar = Build.Obj("tabBar", null, 0, -6.5f);
        string[] tabs = { "b_shop", "b_story", "b_online", "b_items" };
        // Tabs at x -6, -3, 0, 3; local y 2.1 under a bar at -6.5 puts them at world y -4.4, on
        // the bottom bar.
        for (int i = 0; i < tabs.Length; i++) Build.Button(tabs[i], bar, -6 + 3 * i, 2.1f);
        Build.Sprite("redMarkerItems", bar, 2.71f, 999);   // shown at 2.71, 2.16: on b_items
        Build.Sprite("bg_buttonMain", null, -3, -4.4f, 0.5f);
        // Parked at y 50, out of view.
        Build.Sprite("tutorial_Hand", null, 0, 50);
    }

    static void StoryScreen(GameObject s)
    {
        // storyView panels stack upward: the chapter label at 1.5 and the survival label 200
        // higher at 201.5.
        GameObject view = Build.Obj("storyView", s);
        Build.Text("t_numChapter", view, 0, 1.5f);
        Build.Text("t_survDeath", view, 0, 201.5f);
        Build.Button("b_arrowLeft", s, -3, 0);
        Build.Button("b_arrowRight", s, 3, 0);
        Build.Button("b_play", s, 0, -1.5f);
        Build.Button("b_shopRew", s, -7, 2.5f);
        Build.Button("b_spinMenu", s, -7, 1);
        Build.Button("b_achievements", s, -7, -0.5f);
        Build.Sprite("redMarkerAchi", s, -6.6f, -0.1f);
        Build.Button("b_insta", s, 7, 2.5f);
    }

    static void OnlineScreen(GameObject s)
    {
        Build.Obj("InputField", s, 0, 2.5f).AddComponent<InputField>();
        Build.Text("t_rankPlace", s, -3, 1);
        Build.Text("t_wins", s, 0, 1);
        Build.Text("t_lose", s, 3, 1);
        string[] modes = { "b_1v1", "b_5players", "b_5noweapon" };
        // Mode buttons at x -3, 0, 3; multiplayerSelect starts on b_1v1.
        for (int i = 0; i < modes.Length; i++) Build.Button(modes[i], s, -3 + 3 * i, -0.5f);
        Build.Sprite("multiplayerSelect", s, -3, -0.5f, 0.5f);
        Build.Button("b_playMultiplayer", s, 0, -2);
    }

    static void ItemsScreen(GameObject s)
    {
        string[] tabs = { "b_weapons", "b_character", "b_craft", "b_skin" };
        // Tabs down the right edge at y 2.5, 1, -0.5, -2; itemButtonSelect starts on b_weapons.
        for (int i = 0; i < tabs.Length; i++) Build.Button(tabs[i], s, 7.5f, 2.5f - 1.5f * i);
        Build.Sprite("itemButtonSelect", s, 7.5f, 2.5f, 0.5f);
        GameObject sections = Build.Obj("ItemMenus", s);

        // Section names carry their y offset: 0.weapon at 0, 100.Character at -100, 200.Craft at
        // -200.
        GameObject w = Build.Obj("0.weapon", sections);
        // itemsView holds only an empty child, at the section's top left.
        Build.Obj("empty", Build.Obj("itemsView", w, -7, 2.5f));
        // pickItem and weapSelect are parked at y 50.
        Build.Sprite("pickItem", w, 0, 50, 0.5f);
        Build.Sprite("weapSelect", w, 0, 50, 0.5f);
        Build.Text("itemsCharacteristics", w, 1, 2.5f).gameObject.AddComponent<itemSelected>();
        Build.Button("b_upgrade", w, 3, -0.85f);
        Build.Button("b_delete", w, 4.5f, -0.85f);
        Build.Button("b_equip", w, 5.93f, -0.85f);
        Build.Button("b_additem", w, 3, -2.2f);

        GameObject c = Build.Obj("100.Character", sections, 0, -100);
        c.AddComponent<characterSkills>();
        string[] skills = { "charLevel", "maxHp", "stunLess", "speed", "chanceRevive", "regenHp", "critDamage", "lifeSteal" };
        // Eight skill labels, 0.7 apart, from y 3 down to -1.9.
        for (int i = 0; i < skills.Length; i++) Build.Text("t_" + skills[i], c, -5, 3 - 0.7f * i);
        Build.Button("b_skillLevelUp", c, 2, -1.5f);
        Build.Obj("s_skillUpgrade", c).AddComponent<AudioSource>();

        GameObject craft = Build.Obj("200.Craft", sections, 0, -200);
        craft.AddComponent<mainCraftSystem>();
        string[] res = { "wood", "rock", "iron", "powder", "lava", "diamond" };
        // Six craft resource labels, 2 apart, from x -5 to 5.
        for (int i = 0; i < res.Length; i++) Build.Text("t_" + res[i], craft, -5 + 2 * i, 1);
    }

    static void InfoScreen(GameObject s)
    {
        Build.Obj("InputField2", s, 0, 1.5f).AddComponent<InputField>();
        Build.Button("b_policy", s, 0, -1);
    }

    static void SpinScreen(GameObject s)
    {
        // The prize panel is built at the scene root, gets its close button under buttonOk at z
        // -3, and becomes a prefab that Spin holds.
        GetResources prize = Common.Resources("prize");
        Build.Button("b_destroyParent", prize.buttonOk, -6, -3.7f, -3);
        Build.Sprite("400.Ruletka", s, 0, 0.5f).AddComponent<Spin>().prize = Build.Prefab(prize.gameObject);
        Build.Button("b_spin", s, -3, -2);
        Build.Button("b_freeSpin", s, 3, -2);
    }

    static void AchievementsScreen(GameObject s)
    {
        string[] prefs = { "wins", "StoryLevel", "SurvDeath" };
        // Parallel arrays by index: wins has goal 1 and reward 10, StoryLevel 5 and 20, SurvDeath
        // 3 and 15.
        int[] goals = { 1, 5, 3 }, rewards = { 10, 20, 15 };
        for (int i = 0; i < prefs.Length; i++)
        {
            // Every entry's button is named b_achi; only its parent (achiwins, achiStoryLevel or
            // achiSurvDeath) tells them apart.
            buttonAchivements a = Build.Button("b_achi", Build.Obj("achi" + prefs[i], s, -3 + 3 * i, 0)).AddComponent<buttonAchivements>();
            a.prefName = prefs[i];
            a.goal = goals[i];
            a.reward = rewards[i];
        }
    }

    // Offers of the day: weapons; chests: weapon chests; resources: craft, runes, gems; other: a scroll.
    static void ShopScreen(GameObject s, GameObject chest)
    {
        string[] tabs = { "b_offerDay", "b_chests", "b_resources", "b_other" };
        for (int i = 0; i < tabs.Length; i++) Build.Button(tabs[i], s, 7.5f, 2.5f - 1.5f * i);
        Build.Sprite("shopButtonSelect", s, 7.5f, 2.5f, 0.5f);
        GameObject shop = Build.Obj("ShopMenu", s);
        // Section i sits at y -100·i, so the first column of the chest rows indexes this array.
        GameObject[] sections = { Build.Obj("offerDay", shop), Build.Obj("chests", shop, 0, -100), Build.Obj("resources", shop, 0, -200), Build.Obj("other", shop, 0, -300) };

        int[,] weapons = { { 12, 1500, 0 }, { 21, 0, 150 } };   // weapon, gold, gem
        for (int i = 0; i < weapons.GetLength(0); i++)
        {
            // Two offers: weapon 12 for 1500 gold and weapon 21 for 150 gems; each sprite is named
            // after its weapon and holds its own b_buyWeap.
            itemShopWeapon offer = Build.Sprite("weapon" + weapons[i, 0], sections[0], -4 + 4 * i, 1).AddComponent<itemShopWeapon>();
            offer.weaponNum = weapons[i, 0];
            offer.goldPrice = weapons[i, 1];
            offer.gemPrice = weapons[i, 2];
            Build.Button("b_buyWeap", offer.gameObject, 0, -2);
        }

        int[,] chests = { { 1, -1, 4000, 0 }, { 1, -2, 0, 60 }, { 2, 1, 2500, 0 }, { 2, 2, 3000, 0 }, { 2, 3, 9000, 0 }, { 3, 4, 0, 20 } };   // section, type, gold, gem
        for (int i = 0; i < chests.GetLength(0); i++)
        {
            // Row {2, 3, 9000, 0} becomes slot chest3 in resources at x -4 + 3·(4 % 3) = -1. The x
            // follows the row index, not the place within the section, and negative types give
            // names such as chest-1. Every slot opens the shared chest prefab.
            GameObject slot = Build.Obj("chest" + chests[i, 1], sections[chests[i, 0]], -4 + 3 * (i % 3), 0);
            itemShopChest c = Build.Button("b_shopItem", slot).AddComponent<itemShopChest>();
            c.ChestOpen = chest;
            c.chestType = chests[i, 1];
            c.goldPrice = chests[i, 2];
            c.gemPrice = chests[i, 3];
        }
    }

    // The chest that itemShopChest and the daily calendar open at the camera.
    static GameObject ChestPrefab()
    {
        // One chest: an animation sprite, a resources panel, a weapon sprite one unit up and a
        // close button at the bottom right, made into a prefab.
        GameObject go = Build.Obj("ChestOpen");
        ChestAnimOpen c = go.AddComponent<ChestAnimOpen>();
        c.ChestAnim = Build.Sprite("ChestAnim", go);
        c.GetResorces = Common.Resources("GetResorces", go).gameObject;
        c.GetWeapon = Build.Sprite("GetWeapon", go, 0, 1);
        Build.Button("b_destroyParent2", go, 6, -3.2f);
        return Build.Prefab(go);
    }

    static GameObject ItemTile()
    {
        // Tagged Item instead of Button, with a tint sprite child.
        GameObject tile = Build.Button("item", null, 0, 0, 0, "Item");
        Build.Sprite("tint", tile);
        return Build.Prefab(tile);
    }

    // Opened under "0.weapon" at its origin, over the weapon section (z -1).
    static GameObject UpgradePanel()
    {
        GameObject p = Build.Obj("upgradePanel");
        p.AddComponent<weaponUpgradePanel>();
        Build.Sprite("weaponIconUpgrade", p, -6, 3, -1);
        Build.Sprite("runeSelectBg", p, 0, 50, -0.5f);
        string[] runes = { "fire", "star", "lightning", "sun", "water" };
        // i runs one past the rune list: five rune buttons and labels, then scroll_upgrade and its
        // label at i = 5, x 1.5. These buttons and b_close carry the Rune tag.
        for (int i = 0; i <= runes.Length; i++)
        {
            Build.Button(i < runes.Length ? "rune_" + runes[i] : "scroll_upgrade", p, -6 + 1.5f * i, 1.5f, -1, "Rune");
            Build.Text(i < runes.Length ? "t_" + runes[i] + "Rune" : "t_scrollUpgrade", p, -6 + 1.5f * i, 0.7f);
        }
        Build.Button("b_close", p, 5.5f, 3, -1, "Rune");
        // upgradeButtonPanel sits 100 below, out of view, while bb_upgradeScroll is placed
        // directly on the panel.
        GameObject buttons = Build.Obj("upgradeButtonPanel", p, 0, -100);
        Build.Button("bb_upgrade", buttons, -2, -1, -1, "Untagged");
        Build.Text("t_runeCost", buttons, -2, -1.8f);
        Build.Sprite("bb_upgradeScrollIco", Build.Button("bb_upgradeScroll", p, 2, -1, -1, "Untagged"));
        Build.Obj("s_upgradeWeapon", p).AddComponent<AudioSource>();
        return Build.Prefab(p);
    }

    // Panels over the menu: the rate-it prompt and the daily calendar (moved to 0,0 by weeklyReward).
    static void Overlays(GameObject chest)
    {
        // The rate prompt sits at z -1 with its buttons on the y -3.2 row.
        GameObject rate = Build.Obj("RateItPanel", null, 0, 0, -1);
        Build.Button("b_rateIt", rate, -2, -3.2f);
        Build.Button("b_notNow", rate, 2, -3.2f);

        // Parked at y 60.
        GameObject week = Build.Obj("WeekReward", null, 0, 60);
        weeklyReward wr = week.AddComponent<weeklyReward>();
        // Eleven day sprites, d1 to d11, at x -5 to 5.
        for (int d = 1; d <= 11; d++) Build.Sprite("d" + d, week, d - 6, 1, -1);
        Build.Sprite("daySelecter", week, 0, 50, -1.5f);
        Build.Button("b_getRewards", week, 0, -3.2f, -2);
        wr.ChestOpen = chest;

        // ShowReward is set on the daily panel, which gets buttons under buttonReward (z -3) and
        // on itself, and becomes the prefab held as weeklyReward's dailyReward.
        GetResources daily = Common.Resources("DailyReward");
        daily.ShowReward = true;
        Build.Button("b_receive2dailyRew", daily.buttonReward, -4, -3.2f, -3);
        Build.Button("b_destroyParent2", daily.gameObject, 4, -3.2f, -3);
        wr.dailyReward = Build.Prefab(daily.gameObject);
    }
}
