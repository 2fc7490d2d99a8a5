/*
 * Drives the main menu through scripted taps, typed text, sends, scene loads and waits, then
 * checks the saved prefs, object positions, colours and printed lines. Each test builds a Play
 * from Menu, issues commands with Do and reads results back through Pref, Int, Show, Lines and
 * Printed. The static helpers turn those readings into assertions: Prefs packs several keys into
 * one string, At matches a position, Gone matches the missing marker, and Scene picks the latest
 * scene line. Several tests seed resources by typing promo codes before buying, so what they check
 * depends on what those codes pay.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu, played through the host's MainMenu scene.
public class MenuTests
{
    /// <summary>
    /// Path prefixes for shop items and achievement rows; a test appends the rest of the path, such
    /// as "StoryLevel/b_achi".
    /// </summary>
    const string Shop = "Menu/shop/ShopMenu/", Achi = "Menu/achievements/achi";

    // The first launch: the menu one second after the splash.
    static Play Menu(params string[] commands) { return new Play("wait 1.5").Do(commands); }
    /// <summary>
    /// Splits the keys on single spaces and joins "key=value" pairs, so Prefs(p, "gold gem") on a
    /// fresh profile gives "gold=2000 gem=15"; extra spaces would add empty keys.
    /// </summary>
    static string Prefs(Play p, string keys) { return string.Join(" ", keys.Split(' ').Select(k => k + "=" + p.Pref(k))); }
    /// <summary>
    /// The z part is fixed at 0.00, so At(p, "Menu", "-100.00, 0.00") looks for "pos=(-100.00,
    /// 0.00, 0.00)" as a substring of what Show returns.
    /// </summary>
    static void At(Play p, string name, string xy) { Assert.Contains("pos=(" + xy + ", 0.00)", p.Show(name)); }
    /// <summary>
    /// A missing object is only recognised by the exact text "&lt;name&gt; missing".
    /// </summary>
    static void Gone(Play p, string name) { Assert.Equal(name + " missing", p.Show(name)); }
    /// <summary>
    /// Uses the last matching line, so after several loads only the newest scene counts; Last
    /// throws if no line starts with "scene".
    /// </summary>
    static string Scene(Play p) { return p.Lines.Last(l => l.StartsWith("scene")); }
    static void NoErrors(Play p) { Assert.DoesNotContain(p.Lines, l => l.StartsWith("error")); }

    [Fact]
    public void FirstLaunchSavesTheProfileAndALaterLaunchKeepsIt()
    {
        Play p = Menu();
        Assert.Matches(@"^Player \d{4}$", p.Pref("Name"));
        // Slot "1" is the first weapon's semicolon record; items lists the owned slots and weapon
        // is the equipped one.
        Assert.Equal("gold=2000 gem=15 charLevel=1 StoryLevel=1 rank=99 noads=1 DoWeapRew=-2 MultiplayerMode=multiplayer1v1 items=1 weapon=1 1=1;0;0;0;0;0;0;0;0",
            Prefs(p, "gold gem charLevel StoryLevel rank noads DoWeapRew MultiplayerMode items weapon 1"));
        At(p, "tutorial_Hand", "0.00, 0.00");
        Gone(p, "WeekReward");
        // Reloading MainMenu checks that the typed name and gold persist, and that the tutorial
        // hand is not shown again.
        p.Do("tap b_online", "type InputField Bob", "load MainMenu", "wait 0.1");
        Assert.Equal("Bob 2000", p.Pref("Name") + " " + p.Pref("gold"));
        Gone(p, "tutorial_Hand");
        NoErrors(p);
    }

    [Fact]
    public void StartShowsTheLabelsAndOneTilePerItem()
    {
        Play p = Menu("tap b_items");
        foreach (string l in new[] { "t_gold text=\"2000\"", "t_gem text=\"15\"", "t_numChapter text=\"1\"", "t_rankPlace text=\"99\"", "t_wins text=\"0\"", "t_lose text=\"0\"", "t_survDeath text=\"0\"" })
            Assert.Contains(l.Split(' ')[1], p.Show(l.Split(' ')[0]));
        Assert.Contains("text=\"" + p.Pref("Name") + "\"", p.Show("InputField"));
        // Each record is the weapon kind and a second field followed by seven zeros; these fill
        // slots 2 to 6 after the starting weapon in slot 1.
        foreach (string r in new[] { "15;0", "22;0", "25;0", "3;crafted", "16;0" }) p.Do("send Menu CreateWeaponItem " + r + ";0;0;0;0;0;0;0");
        p.Do("wait 0.1");
        string tile = "Menu/items/ItemMenus/0.weapon/itemsView/";
        string[] tints = { "0.000, 0.500, 1.000", "1.000, 0.000, 1.000", "1.000, 0.000, 0.000", "1.000, 0.500, 0.000" };   // 15, 22, 25, crafted
        // Tiles are named by slot, so i maps to tiles 2 to 5, the kinds 15, 22, 25 and the crafted
        // one, in order; all share alpha 0.3.
        for (int i = 0; i < tints.Length; i++) Assert.Contains("color=RGBA(" + tints[i] + ", 0.300)", p.Show(tile + (i + 2) + "/tint"));
        // Tile 6 sits in the same column as tile 1, whose selection marker is at (-7, 2.5), one
        // row of 1.5 lower, which confirms five tiles per row.
        At(p, tile + "6", "-7.00, 1.00");   // five a row
        At(p, "weapSelect", "-7.00, 2.50");
        NoErrors(p);
    }

    [Fact]
    public void TypingANameSavesItAndAnEmptyFieldKeepsIt()
    {
        Play p = Menu("tap b_online", "type InputField Bob");
        Assert.Equal("Bob", p.Pref("Name"));
        // An empty string is typed; the saved name must stay "Bob".
        p.Do("type InputField ", "wait 0.1");
        Assert.Equal("Bob", p.Pref("Name"));
    }

    [Fact]
    public void PromoCodes()
    {
        Play p = Menu("tap b_info", "type InputField2 levelup20");
        Assert.Contains("text=\"CORRECT! RESTART GAME!\"", p.Show("InputField2"));
        Assert.Equal("StoryLevel=20 winCoef=10", Prefs(p, "StoryLevel winCoef"));
        // Each code is typed twice to show a repeat pays nothing: gold goes from 2000 to 72000,
        // which matches the 70000 that bigthx888 pays once (see ShopChestsPayByType), and slot 2
        // gets a single kind-17 weapon.
        p.Do("type InputField2 testerprize77", "type InputField2 testerprize77", "type InputField2 bigthx888", "type InputField2 bigthx888");
        Assert.Equal("1;2", p.Pref("items"));
        Assert.StartsWith("17;", p.Pref("2"));
        Assert.Equal("gold=72000 wood=500", Prefs(p, "gold wood"));
        p.Do("type InputField2 57055705");
        Assert.Equal("gold=5000000 fireRune=800", Prefs(p, "gold fireRune"));
        p.Do("type InputField2 videorecord", "wait 0.1");
        Assert.Equal("scene: videoRecord", Scene(p));
    }

    [Fact]
    public void ScreensAndTabsMoveTheMenu()
    {
        // Channel 3 is sent first because the shop tap is expected to print the PlayNative1
        // activity under that channel.
        Play p = Menu("send AdManager GetChannel 3", "tap b_shop");
        At(p, "Menu", "-100.00, 0.00");
        At(p, "bg_buttonMain", "-6.00, -4.40");
        Assert.True(p.Printed("activity: PlayNative1()"));
        // The shop button has a ButtonClickEffect but the chest tab does not.
        Assert.NotNull(GameObject.Find("b_shop").GetComponent<ButtonClickEffect>());
        p.Do("tap b_chests");
        At(p, "ShopMenu", "0.00, 100.00");
        Assert.Null(GameObject.Find("b_chests").GetComponent<ButtonClickEffect>());
        p.Do("tap b_items", "tap b_craft");
        At(p, "Menu", "200.00, 0.00");
        At(p, "ItemMenus", "0.00, 200.00");
        // Opening the items screen clears HaveNewWeap to 0.
        At(p, "redMarkerItems", "2.71, 992.50");
        Assert.Equal("0", p.Pref("HaveNewWeap"));
        // Each entry is "button menuX"; the tap and the position check happen in one expression
        // for each screen.
        string[] screens = { "b_online 100", "b_spinMenu 400", "b_achievements 500", "b_info 300", "b_story 0", "b_shopRew -100" };
        foreach (string s in screens)
            Assert.Contains("pos=(" + s.Split(' ')[1] + ".00, 0.00", p.Do("tap " + s.Split(' ')[0]).Show("Menu"));
        // b_buyMoney jumps from the story screen straight to the shop's resources tab at y 200.
        p.Do("tap b_story", "tap b_buyMoney");
        At(p, "Menu", "-100.00, 0.00");
        At(p, "ShopMenu", "0.00, 200.00");
        NoErrors(p);
    }

    [Fact]
    public void StoryPickerAndPlayLoadTheirScenes()
    {
        Play p = Menu("tap b_arrowRight");
        At(p, "storyView", "0.00, -200.00");
        p.Do("tap b_play", "wait 0.1");
        // Right arrow selects survival; the number prefix can be anything from 1 to 5.
        Assert.Matches("^scene: [1-5]Survival$", Scene(p));
        // Left arrow from a fresh menu picks the training room, and a plain play tap loads the
        // current story level, 1 on a new profile.
        p.Do("load MainMenu", "wait 0.1", "tap b_arrowLeft", "tap b_play", "wait 0.1");
        Assert.Equal("scene: TrainingRoom", Scene(p));
        p.Do("load MainMenu", "wait 0.1", "tap b_play", "wait 0.1");
        Assert.Equal("scene: 1", Scene(p));
        p.Do("load MainMenu", "wait 0.1", "tap b_online", "tap b_playMultiplayer", "wait 0.1");
        Assert.Matches("^scene: [1-5]multiplayer1v1$", Scene(p));
        p.Do("load MainMenu", "wait 0.1", "type InputField2 levelup20", "load MainMenu", "wait 0.1", "tap b_play", "wait 0.1");
        // Substring(7) drops "scene: ", so "scene: 20" parses to 20; after levelup20 the loaded
        // level may fall anywhere from 18 to 24.
        Assert.InRange(int.Parse(Scene(p).Substring(7)), 18, 24);
    }

    [Fact]
    public void MultiplayerModeIsSavedAndItsMarkerRestored()
    {
        Play p = Menu("tap b_online", "tap b_5players");
        Assert.Equal("multiplayer5", p.Pref("MultiplayerMode"));
        // The selection marker's position must survive a reload, not only the saved mode.
        At(p, "multiplayerSelect", "0.00, -0.50");
        p.Do("load MainMenu", "wait 0.1", "tap b_online");
        At(p, "multiplayerSelect", "0.00, -0.50");
        p.Do("tap b_5noweapon");
        Assert.Equal("multiplayer5nw", p.Pref("MultiplayerMode"));
        p.Do("tap b_1v1");
        Assert.Equal("multiplayer1v1", p.Pref("MultiplayerMode"));
        At(p, "multiplayerSelect", "-3.00, -0.50");
    }

    [Fact]
    public void InventorySelectEquipDeleteAndAdd()
    {
        // Delete and upgrade with no item picked must change nothing and open no panel.
        Play p = Menu("tap b_items", "tap b_delete", "tap b_upgrade", "wait 0.1");   // nothing selected yet
        Assert.Equal("1", p.Pref("items"));
        Gone(p, "upgradePanel(Clone)");
        p.Do("tap b_additem");
        Assert.Equal("1;2", p.Pref("items"));
        // A weapon added this way gets a kind from 10 to 24.
        Assert.InRange(int.Parse(p.Pref("2").Split(';')[0]), 10, 24);
        p.Do("tap 2");
        At(p, "pickItem", "-5.50, 2.50");
        Assert.Contains("\\nLevel: 0\\nDamage: 0", p.Show("itemsCharacteristics"));
        At(p, "b_equip", "5.93, -0.85");
        p.Do("tap b_equip");
        Assert.Equal("2", p.Pref("weapon"));
        At(p, "weapSelect", "-5.50, 2.50");
        p.Do("tap 2");
        // Tapping the equipped item moves the equip button off screen to x -10000.
        Assert.Contains("pos=(-10000.00", p.Show("b_equip"));   // already equipped
        p.Do("tap 1", "tap b_delete", "wait 0.1");
        Assert.Equal("2", p.Pref("items"));
        Gone(p, "1");
        // With slots 1 gone and 2 used, the next record goes into slot 3, stored verbatim.
        p.Do("send Menu CreateWeaponItem 4;0;3;1;0;0;0;0;0");
        Assert.Equal("items=2;3 3=4;0;3;1;0;0;0;0;0", Prefs(p, "items 3"));
        NoErrors(p);
    }

    [Fact]
    public void UpgradeSpendsRunesAndGoldOnlyWhenPaid()
    {
        Play p = Menu("tap b_items", "tap 1", "tap b_upgrade", "wait 0.1", "tap rune_fire", "tap bb_upgrade");
        Assert.Contains("text=\"0/2\"", p.Show("t_fireRune"));
        // With no fire runes ("0/2") the upgrade button stays untagged and the weapon record is
        // unchanged.
        Assert.Contains("tag=Untagged", p.Show("bb_upgrade"));
        Assert.Equal("1;0;0;0;0;0;0;0;0", p.Pref("1"));
        p.Do("type InputField2 57055705", "tap rune_fire", "tap bb_upgrade");
        // With 57055705's 5000000 gold and 800 fire runes, one upgrade costs 2 runes and 2000 gold
        // and raises the third field from 0 to 1.
        Assert.Equal("1=1;0;1;0;0;0;0;0;0 fireRune=798 gold=4998000 f1=1", Prefs(p, "1 fireRune gold f1"));
        Assert.Contains("Level: 1", p.Show("itemsCharacteristics"));
        p.Do("tap bb_upgradeScroll");
        // The scroll upgrade sets the fourth and fifth fields to 5 and 1 and spends one scroll,
        // leaving 799.
        Assert.Equal("1=1;0;1;5;1;0;0;0;0 scrollUpgrade=799", Prefs(p, "1 scrollUpgrade"));
        p.Do("tap b_close", "wait 0.1");
        Gone(p, "upgradePanel(Clone)");
        NoErrors(p);
    }

    [Fact]
    public void SpinCostsTwelveGemsAndPaysAPrize()
    {
        Play p = Menu("tap b_spinMenu", "tap b_spin");
        // A spin costs 12 gems: 15 - 12 = 3.
        Assert.Equal("3", p.Pref("gem"));
        p.Do("wait 3.2");
        Assert.StartsWith("prize(Clone) active=true", p.Show("prize(Clone)"));
        string[] keys = { "gold", "gem", "fireRune", "starRune", "sunRune", "lightningRune", "waterRune", "scrollUpgrade", "wood" };
        // Before the prize these keys sum to 2000 gold + 3 gems = 2003, so any paid prize changes
        // the total.
        Assert.NotEqual(2003, keys.Sum(k => p.Int(k)));
        Assert.Contains("text=\"" + p.Pref("gem") + "\"", p.Show("t_gem"));
    }

    [Fact]
    public void SpinWithTooFewGemsOpensTheResourcesShopAndAFreeSpinIsFree()
    {
        // The second tap finds only 3 gems, so it charges nothing and opens the resources shop at
        // x -100, y 200.
        Play p = Menu("tap b_spinMenu", "tap b_spin", "tap b_spin");
        Assert.Equal("3", p.Pref("gem"));
        At(p, "Menu", "-100.00, 0.00");
        At(p, "ShopMenu", "0.00, 200.00");
        p.Do("wait 3.2", "tap b_spinMenu", "tap b_freeSpin", "wait 3.2");
        // spine holds the next free-spin time in this exact format; the free spin sets it about an
        // hour ahead.
        DateTime next = DateTime.ParseExact(p.Pref("spine"), "yyMMddHHmmssmm", null);
        Assert.InRange((next - DateTime.Now).TotalMinutes, 58, 61);
        // One prize comes from the paid spin and one from the free spin.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "prize(Clone)"));
    }

    [Fact]
    public void AchievementPaysOnceWhenItsGoalIsReached()
    {
        // The first tap comes before the goal is reached, so gem stays at 15.
        Play p = Menu("tap b_achievements", "tap " + Achi + "StoryLevel/b_achi");
        Assert.Equal("15", p.Pref("gem"));
        // After levelup20 the StoryLevel row pays once (+20 gems) despite two taps, and the wins
        // row pays nothing with 0 wins.
        p.Do("type InputField2 levelup20", "tap " + Achi + "StoryLevel/b_achi", "tap " + Achi + "StoryLevel/b_achi", "tap " + Achi + "wins/b_achi");
        Assert.Equal("35", p.Pref("gem"));
    }

    [Fact]
    public void LevelUpSpendsGemsAndRaisesOneSkill()
    {
        Play p = Menu("tap b_items", "tap b_character", "tap b_skillLevelUp");
        // 15 gems is short of the 32 needed, so nothing changes.
        Assert.Equal("gem=15 charLevel=1", Prefs(p, "gem charLevel"));   // 32 gems needed
        p.Do("type InputField2 bigthx888", "tap b_skillLevelUp");
        // bigthx888 adds 350 gems: 15 + 350 - 32 = 333.
        Assert.Equal("gem=333 charLevel=2", Prefs(p, "gem charLevel"));
        Assert.Contains("text=\"2\"", p.Show("t_charLevel"));
        string[] skills = { "maxHp", "stunLess", "speed", "chanceRevive", "regenHp", "critDamage", "lifeSteal" };
        // Exactly one of the seven skills is raised, by one, both in prefs and on its label.
        Assert.Equal(1, skills.Sum(s => p.Int(s)));
        Assert.Equal(1, skills.Count(s => p.Show("t_" + s).Contains("text=\"1\"")));
    }

    [Fact]
    public void ShopWeaponIsBoughtOnlyWhenPaid()
    {
        Play p = Menu("tap b_shop", "tap " + Shop + "offerDay/weapon21/b_buyWeap");
        // The kind-21 weapon is not affordable at 15 gems; the kind-12 weapon then costs 1500
        // gold, leaving 500.
        Assert.Equal("gem=15 items=1", Prefs(p, "gem items"));
        p.Do("tap " + Shop + "offerDay/weapon12/b_buyWeap");
        Assert.Equal("gold=500 items=1;2 2=12;0;0;0;0;0;0;0;0", Prefs(p, "gold items 2"));
    }

    [Fact]
    public void ShopChestsPayByType()
    {
        Play p = Menu("tap b_shop", "tap b_resources", "tap " + Shop + "resources/chest1/b_shopItem", "wait 0.1");
        Gone(p, "ChestOpen(Clone)");   // 2500 gold: too dear
        p.Do("type InputField2 bigthx888", "tap " + Shop + "resources/chest1/b_shopItem", "wait 1.6");
        // chest1 costs 2500 gold: 2000 + 70000 - 2500 = 69500.
        Assert.Equal("69500", p.Pref("gold"));
        Assert.InRange(p.Int("wood"), 542, 585);
        Assert.Contains("text=\"" + p.Pref("wood") + "\"", p.Show("t_wood"));
        p.Do("tap b_destroyParent2", "tap " + Shop + "resources/chest2/b_shopItem", "wait 1.6");
        Assert.InRange(p.Int("fireRune"), 2, 5);
        p.Do("tap b_destroyParent2", "tap " + Shop + "resources/chest3/b_shopItem", "wait 1.6");
        Assert.Equal("405", p.Pref("gem"));
        p.Do("tap b_destroyParent2", "tap b_other", "tap " + Shop + "other/chest4/b_shopItem", "wait 1.6");
        Assert.Equal("1", p.Pref("scrollUpgrade"));
        p.Do("tap b_destroyParent2", "tap b_chests", "tap " + Shop + "chests/chest-1/b_shopItem", "wait 1.6");
        // chests/chest-1 gives a weapon kind from 0 to 14, chest-2 a kind from 7 to 20; each lands
        // in the next free slot.
        Assert.InRange(int.Parse(p.Pref("2").Split(';')[0]), 0, 14);
        p.Do("tap b_destroyParent2", "tap " + Shop + "chests/chest-2/b_shopItem", "wait 1.6");
        Assert.InRange(int.Parse(p.Pref("3").Split(';')[0]), 7, 20);
        Assert.Equal("1;2;3", p.Pref("items"));
        NoErrors(p);
    }

    [Fact]
    public void CalendarShowsOnceADayAndPaysTheDailyReward()
    {
        // The calendar appears only on the second load of the day, not on the first launch.
        Play p = Menu("load MainMenu", "wait 0.1");
        At(p, "WeekReward", "0.00, 0.00");
        Assert.Contains("color=RGBA(0.000, 1.000, 0.000, 1.000)", p.Show("d1"));
        Assert.Equal("1", p.Pref("dayNum2"));
        p.Do("tap b_getRewards", "wait 0.1");
        // Day 1 pays 25 gems (15 to 40) and 6000 to 10000 gold; the doubled reward after the ad
        // pays another 25.
        Assert.Equal("40", p.Pref("gem"));
        Assert.InRange(p.Int("gold"), 6000, 10000);
        Assert.Contains("text=\"40\"", p.Show("t_gem"));
        p.Do("tap b_receive2dailyRew", "send AdManager OnRewardVideoPlayed", "wait 0.1");
        Assert.True(p.Printed("activity: PlayRewardVideo(true)"));
        Assert.Equal("65", p.Pref("gem"));
        Gone(p, "DailyReward");
        p.Do("load MainMenu", "wait 0.1");
        Gone(p, "WeekReward");
        NoErrors(p);
    }

    [Fact]
    public void DayFiveOpensABonusWeaponChestAndDayElevenWraps()
    {
        Play p = Menu();
        // Writing PlayerPrefs directly before a reload moves the calendar to a chosen day;
        // weekDay4 = 0 makes the day look unclaimed.
        PlayerPrefs.SetInt("dayNum2", 4);
        PlayerPrefs.SetInt("weekDay4", 0);   // saved on another day
        p.Do("load MainMenu", "wait 0.1");
        // Yellow marks a past day and green the current one.
        Assert.Contains("color=RGBA(1.000, 1.000, 0.000, 1.000)", p.Show("d4"));
        Assert.Contains("color=RGBA(0.000, 1.000, 0.000, 1.000)", p.Show("d5"));
        p.Do("tap b_getRewards", "wait 1.6");
        Assert.Equal("1;2", p.Pref("items"));
        Assert.InRange(int.Parse(p.Pref("2").Split(';')[0]), 15, 20);
        PlayerPrefs.SetInt("dayNum2", 10);
        PlayerPrefs.SetInt("weekDay4", 0);
        p.Do("load MainMenu", "wait 0.1");
        Assert.Contains("color=RGBA(1.000, 1.000, 0.000, 1.000)", p.Show("d10"));
        Assert.Contains("color=RGBA(0.000, 1.000, 0.000, 1.000)", p.Show("d11"));
        PlayerPrefs.SetInt("weekDay4", 0);
        p.Do("load MainMenu", "wait 0.1");
        // The load after day 11 starts the cycle again at day 1.
        Assert.Equal("1", p.Pref("dayNum2"));
    }

    [Fact]
    public void SoundButtonTogglesTheVolume()
    {
        Play p = Menu("tap b_sound");
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 0.600)", p.Show("b_sound"));
        p.Do("tap b_sound");
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("color=RGBA(1.000, 1.000, 1.000, 1.000)", p.Show("b_sound"));
    }

    [Fact]
    public void RateItPolicyAndInstagram()
    {
        Play p = Menu("tap b_rateIt", "wait 0.1");
        // Rating stores 100 in RateIts and closes the panel, while "not now" leaves RateIts unset.
        Assert.Equal("100", p.Pref("RateIts"));
        Assert.True(p.Printed("url: https://play.google.com/store/apps/details?id=com.example.game"));
        Gone(p, "RateItPanel");
        p = Menu("tap b_notNow", "wait 0.1", "tap b_info", "tap b_policy");
        Gone(p, "RateItPanel");
        Assert.Equal("", p.Pref("RateIts"));
        Assert.True(p.Printed("url: https://www.studio.example/apps-privacy-policy"));
        p.Do("tap b_story", "tap b_insta", "wait 1.5");
        Assert.True(p.Printed("url: https://www.instagram.com/studio.example/"));
        Gone(p, "b_insta");
        // The Instagram reward arrives after 1.5 s and by 2.1 s: 3000 gold and 40 gems. The button
        // stays hidden after a reload.
        Assert.Equal("2000", p.Pref("gold"));
        p.Do("wait 0.6");
        Assert.Equal("gold=5000 gem=55", Prefs(p, "gold gem"));
        p.Do("load MainMenu", "wait 0.1");
        Gone(p, "b_insta");
    }

    [Fact]
    public void ChannelButtonsAndThePrivacyPanel()
    {
        Play p = Menu();
        Assert.Contains("active=true", p.Show("contactus"));
        Assert.Contains("active=false", p.Show("privacybtn"));
        Assert.Contains("active=false", p.Show("moregamesbtn"));
        p.Do("send AdManager GetChannel 3", "load MainMenu", "wait 0.1", "tap privacybtn", "tap b_shop");
        // While the privacy panel is open a shop tap must not move the menu.
        At(p, "Menu", "0.00, 0.00");   // taps ignored under the panel
        p.Do("tap confirmbtn", "wait 0.1", "tap b_shop", "tap moregamesbtn");
        Gone(p, "prefab_ui_privacypanel(Clone)");
        At(p, "Menu", "-100.00, 0.00");
        Assert.True(p.Printed("activity: MoreGames()"));
        // Channel 1 hides the contact button and channel 4 shows it.
        p.Do("send AdManager GetChannel 1", "load NguiMenu", "wait 0.1");
        Assert.Contains("active=false", p.Show("contactus"));
        p.Do("send AdManager GetChannel 4", "load NguiMenu", "wait 0.1", "tap privacybtn");
        Assert.Contains("active=true", p.Show("contactus"));
        Assert.Contains("active=false", p.Show("moregamesbtn"));
        Assert.StartsWith("prefab_ui_privacypanel(Clone) active=true", p.Show("prefab_ui_privacypanel(Clone)"));
        p.Do("tap confirmbtn", "wait 0.1");
        // global:: is needed because the Menu helper method hides the Menu class inside this test
        // class.
        Assert.False(global::Menu.privacyIsShowing);
        NoErrors(p);
    }

    [Fact]
    public void CloseButtonsCloseTheirPanels()
    {
        // Each panel is closed by its own close button, and the test checks that the object is
        // then gone.
        Play p = Menu("load MainMenu", "wait 0.1", "tap b_getRewards", "wait 0.1", "tap DailyReward/b_destroyParent2", "wait 0.1");
        Gone(p, "DailyReward");
        p.Do("tap b_spinMenu", "tap b_spin", "wait 3.2", "tap b_destroyParent", "wait 0.1");
        Gone(p, "prize(Clone)");
        p.Do("type InputField2 bigthx888", "tap b_shop", "tap b_chests", "tap " + Shop + "chests/chest-1/b_shopItem", "wait 1.6", "tap b_destroyParent2", "wait 0.1");
        Gone(p, "ChestOpen(Clone)");
        NoErrors(p);
    }
}
