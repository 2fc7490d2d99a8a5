/*
 * Each test drives the game through Play script lines and reads results back as text. Show gives
 * an object's state as key=value pairs (hp, pos, velocity, tag, text, color, active, children) or
 * "missing", Pref gives a saved value, and Num pulls numbers out of that text. Menu waits 1.5 s
 * and then seeds UnityEngine.Random, so the draws that follow, from spawns to crits, repeat for a
 * given seed. Seed is also applied later, just before the taps whose draws it must fix. The string
 * arrays are reusable step sequences for killing, dying and swapping weapons.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The fights, played from the menu as a player would: taps, joystick drags, `hit` for
// the contacts the physics reports and `push` for a weapon's swing. Seeds fix the random draws.
public class FightTests
{
    const string H = "HERO/_BodyMain", B = "BOT1/_BodyMain", W = "weapon1(Clone)"; // W: the starting item's weapon
    /// <summary>
    /// A swing of the hero's weapon at speed 200, then the contact against BOT1's body; one such
    /// blow kills the story 1 bot.
    /// </summary>
    static readonly string[] Kill = { "push weapon1(Clone) 200 0", "hit weapon1(Clone) BOT1/_BodyMain" };
    static readonly string[] Die = { "push weapon2 200 0", "hit weapon2 HERO/_BodyMain" }; // by story 1's bot
    /// <summary>
    /// Drops the equipped weapon first, since an armed hero leaves a free weapon lying, then
    /// touches weapon20.
    /// </summary>
    static readonly string[] Spare = { "tap releaseButton", "hit weapon20 HERO/_BodyMain", "wait 0.5" }; // hero takes it
    /// <summary>
    /// Types levelup20 into InputField2 and taps the right arrow three times; the story fight
    /// started after it has its level read from loadedLevelName.
    /// </summary>
    static readonly string[] ToStory = { "type InputField2 levelup20", "tap b_arrowRight", "tap b_arrowRight", "tap b_arrowRight" };

    /// <summary>
    /// The seed is set after the 1.5 s wait, so draws made while the menu loads are not fixed by
    /// it.
    /// </summary>
    static Play Menu(int seed = 1) { return Seed(new Play("wait 1.5"), seed); }
    static Play Story(int seed = 1) { return Menu(seed).Do("tap b_play", "wait 0.1"); }
    static Play Seed(Play p, int seed) { Random.InitState(seed); return p; }
    /// <summary>
    /// The pattern takes key=, an optional "(" and quote, one number and an optional second after
    /// ", ": for "pos=(10.00, 0.00, 0.00)" group 1 is 10 and group 2 is 0. The match is
    /// case-sensitive, so "hp" skips the "maxHp=" that Show also prints.
    /// </summary>
    static float Num(string line, string key, int i = 1)
    {
        return float.Parse(Regex.Match(line, key + @"=\(?""?(-?[\d.]+)(?:, (-?[\d.]+))?").Groups[i].Value, CultureInfo.InvariantCulture);
    }
    static float Hp(Play p, string name) { return Num(p.Show(name), "hp"); }
    static float X(Play p, string name) { return Num(p.Show(name), "pos"); }
    static bool Active(Play p, string name) { return p.Show(name).Contains("active=true"); }

    [Fact]
    public void SetUpCountsTheFightAndStartsIt()
    {
        Play p = Menu().Do("tap b_play");
        Assert.False(Active(p, "Joystick")); // off until startFight
        Assert.Equal("1", p.Pref("numLvlPlayer"));
        Assert.True(Active(p, "Joystick"));
        Assert.Equal("1", p.Pref("noads")); // story "1" keeps it
        p.Do("drag Joystick 100 0", "wait 0.3");
        Assert.True(X(p, H) > 1);
        // Pausing, exiting and stepping right once starts a survival fight, counted as the
        // player's second.
        p.Do("release Joystick", "tap ButtonPause", "tap b_exit", "wait 0.1", "tap b_arrowRight", "tap b_play", "wait 0.1");
        Assert.Equal("2", p.Pref("numLvlPlayer"));
        Assert.Equal("0", p.Pref("noads")); // survival below StoryLevel 3
    }

    [Fact]
    public void FiveFighterArenaIsWonAfterFourKills()
    {
        // After the Spare swap the hero fights with weapon20; BOT1 to BOT4 each take one swing at
        // 200, and the victory screen exists only after the fourth.
        Play p = Menu().Do("tap b_online", "tap b_5players", "tap b_playMultiplayer", "wait 0.1").Do(Spare);
        for (int i = 1; i <= 4; i++)
        {
            Assert.Contains("missing", p.Show("victoryMainPrefab"));
            p.Do("push weapon20 200 0", "hit weapon20 BOT" + i + "/_BodyMain", "wait 0.6");
        }
        Assert.True(Active(p, "victoryMainPrefab"));
    }

    [Fact]
    public void JoystickMovesTheHeroWithinItsLimits()
    {
        Play p = Story().Do("drag Joystick 100 0", "wait 0.5");
        Assert.Equal(7.69f, Num(p.Show(H), "velocity"), 1); // speed 40 x 0.02 x 10, less drag
        Rigidbody2D rb = GameObject.Find(H).GetComponent<Rigidbody2D>();
        Assert.Equal(1f, rb.mass);
        p.Do("release Joystick", "wait 0.1");
        Assert.Equal(0.5f, rb.mass);
        // A 40 by 10 push keeps its 4 to 1 ratio through the clamp: x ends between 14 and 15 and y
        // is x / 4, about 3.7.
        string body = p.Do("push HERO/_BodyMain 40 10").Show(H); // clamped to 15, y alike
        Assert.InRange(Num(body, "velocity"), 14, 15);
        Assert.Equal(Num(body, "velocity") / 4, Num(body, "velocity", 2), 2);
        p.Do("push weapon2 30 0", "hit weapon2 HERO/_BodyMain"); // stunned: bash effect, no steering
        Assert.True(Active(p, "HERO/_BodyMain/bashEffect"));
        p.Do("drag Joystick 0 100", "wait 0.2");
        Assert.True(Num(p.Show(H), "velocity", 2) < 1);
        // A saved skill applies at start: seed 14 levels up maxHp (+10 hp).
        p = Seed(new Play("wait 1.5"), 14).Do("type InputField2 bigthx888", "tap b_items", "tap b_character", "tap b_skillLevelUp", "tap b_story", "tap b_play", "wait 0.1");
        // Seed 14 comes before the code is typed and the level-up is tapped, so that roll repeats.
        Assert.Equal(110f, Hp(p, "HERO"));
    }

    [Fact]
    public void ReleaseButtonDropsTheEquippedWeapon()
    {
        Play p = Story();
        // The space after Weapon keeps this from matching tag=WeaponFree.
        Assert.Contains("tag=Weapon ", p.Show(W)); // the saved item's weapon, jointed
        Assert.True(Active(p, "ButtonReleaseWeap"));
        p.Do("tap releaseButton");
        Assert.Contains("tag=WeaponFree", p.Show(W));
        Assert.False(Active(p, "ButtonReleaseWeap"));
        p.Do("tap releaseButton"); // nothing to drop: harmless
        Assert.DoesNotContain(p.Lines, l => l.StartsWith("error"));
        // The 2.1 s wait passes the two seconds in which a dropped weapon cannot be retaken, so
        // the touch rearms the hero before the right click.
        p.Do("wait 2.1", "hit weapon1(Clone) HERO/_BodyMain", "rightclick", "wait 0.1");
        Assert.False(Active(p, "ButtonReleaseWeap")); // the right mouse button drops it too
    }

    [Fact]
    public void FreeWeaponIsTakenByTouchButNotBackWithinTwoSeconds()
    {
        Play p = Story();
        Assert.Contains("tag=WeaponFree", p.Show("weapon20"));
        p.Do("hit weapon20 HERO/_BodyMain"); // already armed: left lying
        Assert.Equal(-20f, X(p, "weapon20"));
        p.Do("tap releaseButton", "hit weapon1(Clone) HERO/_BodyMain");
        Assert.False(Active(p, "ButtonReleaseWeap"));
        Assert.False(Active(p, "weapon1(Clone)/freeWeapon"));
        p.Do("wait 2.1");
        Assert.True(Active(p, "weapon1(Clone)/freeWeapon"));
        // The contact is reported directly, so the hero takes weapon20 at -20 wherever it stands,
        // and the weapon jumps to its body near x 3.
        p.Do("drag Joystick 100 0", "wait 0.3", "release Joystick", "hit weapon20 HERO/_BodyMain");
        Assert.True(Active(p, "ButtonReleaseWeap"));
        Assert.InRange(X(p, "weapon20"), 2, 4); // moved to the hero's body
    }

    [Fact]
    public void StrikeDealsSpeedScaledDamageAndKnocksBack()
    {
        Play p = Story().Do("push weapon1(Clone) 30 0", "hit weapon1(Clone) BOT1/_BodyMain");
        Assert.Contains("text=\"22\"", p.Show("dmgText(Clone)")); // 30 / 10 x 11 x 0.7, less drag
        Assert.InRange(Hp(p, "BOT1"), 47f, 48f);
        Assert.True(Num(p.Show(B), "velocity") > 5); // knocked away
        Assert.NotEqual(0f, X(p, "Main Camera")); // the hero's hit shakes the camera
        LineRenderer line = GameObject.Find(W).GetComponent<LineRenderer>();
        Assert.True(line.enabled);
        Assert.Equal(GameObject.Find(H).transform.position, line.GetPosition(1)); // the tether
        // Seed 65 gives a crit, marked with a leading ! and red, of 45, about twice the 22 above;
        // the bot is also disarmed.
        p = Story(65).Do("push weapon1(Clone) 30 0", "hit weapon1(Clone) BOT1/_BodyMain");
        string text = p.Show("dmgText(Clone)");
        Assert.Contains("text=\"!45\"", text); // a crit, in red
        Assert.Contains("color=RGBA(1.000, 0.000, 0.000", text);
        Assert.Contains("tag=WeaponFree", p.Show("weapon2")); // and the bot disarmed
    }

    [Fact]
    public void FireWeaponShowsItsAuraAndBurns()
    {
        Play p = Seed(Menu().Do("type InputField2 levelup20"), 4); // winCoef 10: tuned bot weapons
        // Seed 4 comes after the typed code; the bot first touches weapon19(Clone), and its aura
        // shows 1.1 s later.
        p.Do("tap b_playMultiplayer", "wait 0.1", "hit BOT1/_BodyMain weapon19(Clone)", "wait 1.1");
        Assert.Contains("fireWeapon(Clone)", p.Show("weapon19(Clone)")); // aura after 1 s
        p.Do("push weapon19(Clone) 10 0", "hit weapon19(Clone) HERO/_BodyMain");
        Assert.Contains("flameEffect(Clone)", p.Show(H));
        float hp = Hp(p, "HERO");
        p.Do("wait 1");
        // Burning costs 30 hp over the 1 s wait, checked to one decimal.
        Assert.Equal(hp - 30, Hp(p, "HERO"), 1); // 30 a second
    }

    [Fact]
    public void HitsHurtAndStunAndTheHpBarFollows()
    {
        Play p = Story().Do("push weapon2 30 0", "hit weapon2 HERO/_BodyMain");
        Assert.InRange(Hp(p, "HERO"), 75f, 76f); // 30 / 10 x 12 x 0.7
        Assert.True(Active(p, "HERO/_BodyMain/bashEffect")); // stun 2 s with no resist
        // The fill's x scale is hp / 100: 75.4 hp gives 0.754.
        Assert.Equal(Hp(p, "HERO") / 100f, GameObject.Find("hpBar_HERO/levelbar/hp").transform.localScale.x, 3);
        Assert.Contains("color=RGBA(1.000, 0.000, 0.000", p.Show("hpBar_BOT1/levelbar/hp/levelbar_shkala")); // bots' are red
        p.Do("wait 1");
        // After 1 s the trail is still between 0.76 and 0.99, above the fill near 0.75.
        Assert.InRange(GameObject.Find("hpBar_HERO/levelbar/hpTrail").transform.localScale.x, 0.76f, 0.99f); // trails behind
    }

    [Fact]
    public void DeathRagdollsTheBotAndEndsTheFightForTheHero()
    {
        Play p = Story().Do(Kill);
        Assert.Contains("missing", p.Show(B));
        Assert.Contains("missing", p.Show("hpBar_BOT1"));
        // Only the FOOT, HAND and HEAD children remain on BOT1 once its body is gone, and none
        // after 15 s.
        Assert.Contains("children=FOOT,HAND,HEAD", p.Show("BOT1")); // limbs stay 15 s
        p.Do("wait 15");
        Assert.DoesNotContain("children", p.Show("BOT1"));
        p = Story().Do(Die); // the bot is at full hp: no rescue offer
        Assert.Contains("missing", p.Show(H));
        Assert.True(Active(p, "defeatMainPrefab"));
    }

    [Fact]
    public void ReviveChanceAndRegeneration()
    {
        Play p = Seed(Menu().Do(ToStory), 9).Do("tap b_play", "wait 0.1", "push weapon1(Clone) 300 0", "hit weapon1(Clone) BOT1/_BodyMain");
        // Seed 9 makes the revive roll succeed on the 300-speed hit, so hp is back at maxHp.
        Assert.Equal(Num(p.Show("BOT1"), "maxHp"), Hp(p, "BOT1")); // a lethal hit, revived in full
        Assert.True(Active(p, "effectRevive(Clone)"));
        // A tuned multiplayer bot (winCoef 11) regenerates every 5 s and shows "+n".
        p = Menu().Do("type InputField2 levelup20", "tap b_playMultiplayer", "wait 0.1").Do(Spare)
            .Do("push weapon20 300 0", "hit weapon20 BOT1/_BodyMain", "wait 6.5", "tap b_exit", "wait 0.1");
        // The first win, already left through b_exit, lifts winCoef by one to the 11 this bot is
        // tuned with; seed 0 fixes only this second fight.
        Seed(p, 0).Do("tap b_playMultiplayer", "wait 0.1", "push weapon1(Clone) 50 0", "hit weapon1(Clone) BOT1/_BodyMain");
        float hp = Hp(p, "BOT1");
        p.Do("wait 5");
        // One 5 s tick adds 13 hp, and the same 13 shows as "+13".
        Assert.Equal(hp + 13, Hp(p, "BOT1"), 1);
        Assert.Contains("text=\"+13\"", p.Show("restoreHp(Clone)"));
    }

    [Fact]
    public void BotsMoveSeekWeaponsThrowAndAreMarked()
    {
        Play p = Menu().Do("tap b_online", "tap b_5noweapon", "tap b_playMultiplayer", "wait 0.1"); // 2multiplayer5nw
        Vector3 w = GameObject.Find("weapon22").transform.position;
        float d0 = Vector3.Distance(GameObject.Find(B).transform.position, w);
        p.Do("wait 2");
        // An unarmed bot must close at least 10 units on weapon22 within 2 s.
        Assert.True(Vector3.Distance(GameObject.Find(B).transform.position, w) < d0 - 10); // unarmed: heads for one
        p = Story(); // the arrow waits out of view while the bot is near...
        // (50, 50, 50) is the arrow's parked place while the story bot is near; in the survival
        // fight it sits at the origin.
        Assert.Contains("pos=(50.00, 50.00, 50.00)", p.Show("arrowEnemy"));
        p = Menu().Do("tap b_arrowRight", "tap b_play", "wait 0.1"); // ...and follows the hero while it is far
        Assert.Contains("pos=(0.00, 0.00, 0.00)", p.Show("arrowEnemy"));
        // A story bot from level 8 on may throw its weapon at a hero more than 22 away.
        p = Seed(Menu().Do(ToStory), 20).Do("tap b_play", "wait 0.1", "hit BOT1/_BodyMain weapon22(Clone)",
            "drag Joystick -100 0", "wait 2", "release Joystick", "push weapon22(Clone) 5 0", "wait 0.25");
        // Seed 20 fixes the throw roll; running left 2 s takes the hero beyond 22, and the thrown
        // weapon is free and moving left faster than 10.
        string thrown = p.Show("weapon22(Clone)");
        Assert.Contains("tag=WeaponFree", thrown);
        Assert.True(Num(thrown, "velocity") < -10); // towards the hero, on the left
    }

    [Fact]
    public void BotsAreTunedByMode()
    {
        Play p = Menu().Do("tap b_playMultiplayer", "wait 0.1"); // winCoef 0: weapon 1 at the bot's feet
        string w = p.Show(W);
        // At winCoef 0 the hero's weapon1 lies free at the bot's feet, x 10.
        Assert.Contains("pos=(10.00, 0.00, 0.00)", w);
        Assert.Contains("tag=WeaponFree", w);
        Menu().Do("tap b_online", "tap b_5noweapon", "tap b_playMultiplayer", "wait 0.1"); // none for the bots
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("WeaponFree").Length); // only the six lying there
        p = Menu().Do("tap b_arrowRight", "tap b_play", "wait 0.1"); // survival: first bot 100 - 60, next 100 - 50
        Assert.Equal(40f, Hp(p, "BOT(Clone)"));
        p.Do("push weapon1(Clone) 200 0", "hit weapon1(Clone) BOT(Clone)/_BodyMain", "wait 0.1");
        Assert.Equal(50f, GameObject.Find("BOT(Clone)/_BodyMain").transform.parent.GetComponent<Stats>().hp);
        p = Menu().Do(ToStory).Do("tap b_play", "wait 0.1"); // SetBotStoryMode adds to the scene's 60 + 5 n
        Assert.True(Hp(p, "BOT1") > 60 + 5 * int.Parse(Application.loadedLevelName) + 10);
    }

    [Fact]
    public void StoryVictoryOpensTheBonusChestThenStagesTheEndScreen()
    {
        Play p = Story().Do(Kill);
        // StoryLevel moves to 2 at once, while the chest holds the victory screen back for 1.6 s.
        Assert.Equal("2", p.Pref("StoryLevel"));
        Assert.True(p.Int("gold") > 2000); // story rewards
        Assert.False(Active(p, "victoryMainPrefab")); // built hidden behind the chest
        p.Do("wait 1.6");
        Assert.Equal("2", p.Pref("lastItem"));
        string item = p.Pref("2");
        // Nine semicolon fields, the first the chest's weapon id, 3 or 6, and the rest 0; item[0]
        // below names weapon3(Clone) or weapon6(Clone).
        Assert.Matches("^[36];0;0;0;0;0;0;0;0$", item); // the chest's weapon, 3 or 6
        p.Do("tap b_equip");
        Assert.Equal("2", p.Pref("weapon"));
        Assert.Contains("missing", p.Show("ChestOpenInGame(Clone)"));
        Assert.True(Active(p, "victoryMainPrefab"));
        Assert.False(Active(p, "textVictory"));
        p.Do("wait 1");
        Assert.True(Active(p, "textVictory"));
        Assert.False(Active(p, "resurcesContain"));
        p.Do("wait 4.2", "tap b_nextLevel", "wait 0.1"); // story "2", with the new weapon in hand
        Assert.Equal("2", Application.loadedLevelName);
        Assert.Contains("tag=Weapon ", p.Show("weapon" + item[0] + "(Clone)"));
        // b_destroyParent closes the chest without equipping, so weapon stays 1.
        p = Story().Do(Kill).Do("wait 1.6", "tap b_destroyParent"); // closes, keeps the equipped one
        Assert.Equal("1", p.Pref("weapon"));
        Assert.True(Active(p, "victoryMainPrefab"));
    }

    [Fact]
    public void MultiplayerVictoryAddsWinsRankAndWinCoef()
    {
        Play p = Menu().Do("tap b_playMultiplayer", "wait 0.1").Do(Spare).Do("push weapon20 200 0", "hit weapon20 BOT1/_BodyMain");
        Assert.True(Active(p, "victoryMainPrefab"));
        Assert.Equal("1", p.Pref("wins"));
        Assert.InRange(p.Int("rank"), 108, 120);
        Assert.Equal("1", p.Pref("winCoef"));
        Assert.True(p.Int("gold") >= 2400);
    }

    [Fact]
    public void DefeatPaysByMode()
    {
        Play p = Story().Do(Die);
        // The bounds are 275 apart, half of 500 + 50 x 1 = 550.
        Assert.InRange(p.Int("gold"), 2275, 2550); // story: 500 + 50 x level, rolled down to half
        Assert.Equal("1", p.Pref("StoryLevel"));
        // The bot touches weapon1(Clone) and carries it 0.5 s, so the killing swing is the bot's.
        p = Menu().Do("tap b_playMultiplayer", "wait 0.1", "hit BOT1/_BodyMain weapon1(Clone)", "wait 0.5",
            "push weapon1(Clone) 200 0", "hit weapon1(Clone) HERO/_BodyMain"); // the bot's weapon1 comes first
        Assert.Equal("1", p.Pref("lose"));
        Assert.Equal(0, p.Int("winCoef")); // not below 0
        // A loss then a win bring winCoef back to 1; with seed 2 the next loss takes it to 0 and
        // lose to 2.
        p.Do("wait 6.5", "tap b_exit", "wait 0.1", "tap b_playMultiplayer", "wait 0.1").Do(Spare)
            .Do("push weapon20 200 0", "hit weapon20 BOT1/_BodyMain", "wait 6.5", "tap b_exit", "wait 0.1");
        Assert.Equal("1", p.Pref("winCoef"));
        Seed(p, 2).Do("tap b_playMultiplayer", "wait 0.1", "hit BOT1/_BodyMain weapon2(Clone)", "wait 0.5",
            "push weapon2(Clone) 200 0", "hit weapon2(Clone) HERO/_BodyMain");
        Assert.Equal("2", p.Pref("lose"));
        Assert.Equal("0", p.Pref("winCoef"));
        // Survival keeps the best count: two kills, then the bot takes the dropped weapon.
        p = Menu().Do("tap b_arrowRight", "tap b_play", "wait 0.1");
        // Two kills 0.6 s apart; then the hero drops weapon1 and waits 2.1 s so the bot's touch
        // takes it.
        for (int i = 0; i < 2; i++) p.Do("push weapon1(Clone) 200 0", "hit weapon1(Clone) BOT(Clone)/_BodyMain", "wait 0.6");
        p.Do("tap releaseButton", "wait 2.1", "hit weapon1(Clone) BOT(Clone)/_BodyMain", "wait 0.5",
            "push weapon1(Clone) 200 0", "hit weapon1(Clone) HERO/_BodyMain");
        Assert.True(Active(p, "defeatMainPrefab"));
        Assert.Equal("2", p.Pref("SurvDeath"));
        // The bounds are 450 apart, half of 500 + 2 x 200 = 900.
        Assert.InRange(p.Int("gold"), 2450, 2900); // 500 + 200 a kill, rolled down to half
    }

    [Fact]
    public void PauseResumesAndLeaves()
    {
        // ButtonPause is tapped in the same step as b_play, with no wait, so pausing in the
        // fight's first frame must print no error.
        Play p = Menu().Do("tap b_play", "tap ButtonPause"); // in the fight's first frame
        Assert.DoesNotContain(p.Lines, l => l.StartsWith("error:"));
        Assert.Contains("pos=(0.00, 0.00, -10.00)", p.Show("pauseMenu")); // at the camera
        Assert.False(Active(p, "Canvas"));
        p.Do("wait 1");
        Assert.Equal(0f, X(p, H)); // time stands still
        p.Do("tap b_play", "wait 0.1");
        Assert.Contains("pos=(0.00, 999.00", p.Show("pauseMenu"));
        Assert.True(Active(p, W)); // the equipped weapon
        p.Do("drag Joystick 100 0", "wait 0.5", "release Joystick");
        Assert.True(X(p, H) > 3);
        p.Do("tap ButtonPause", "tap b_restart", "wait 0.1");
        // Restart runs the fight with timeScale back at 1, though pause had stopped time.
        Assert.Equal(1f, Time.timeScale); // the restarted fight runs
        p.Do("tap ButtonPause", "tap b_exit", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // The end screen's restart reloads story 1 as the player's second fight, with the hero at
        // full 100 hp.
        p = Story().Do(Die).Do("wait 6", "tap b_restart", "wait 0.1"); // the end screen's restart
        Assert.Equal("1", Application.loadedLevelName);
        Assert.Equal("2", p.Pref("numLvlPlayer"));
        Assert.Equal(100f, Hp(p, "HERO"));
    }

    [Fact]
    public void ReceiveTwicePaysAgainAfterTheVideo()
    {
        Play p = Story().Do(Die).Do("wait 6", "tap b_receive2");
        // got is read from the defeat screen's r_gold text; after the video gold rises by twice
        // that, and b_receive2 is gone.
        int gold = p.Int("gold"), got = (int)Num(p.Show("Main Camera/defeatMainPrefab/GetResourcesPlayMode/r_gold"), "text");
        Assert.Equal(gold, p.Int("gold")); // nothing until the video has played
        p.Do("send AdManager OnRewardVideoPlayed");
        Assert.Equal(gold + 2 * got, p.Int("gold"));
        Assert.Contains("missing", p.Show("b_receive2"));
    }

    static Play SixthStoryFight()
    {
        Play p = Menu();
        // Five fights are started and left through pause and exit, so the one returned is the
        // sixth.
        for (int i = 0; i < 5; i++) p.Do("tap b_play", "wait 0.1", "tap ButtonPause", "tap b_exit", "wait 0.1");
        return p.Do("tap b_play", "wait 0.1");
    }

    [Fact]
    public void WeaponOfferEveryFourthStoryFight()
    {
        Play p = SixthStoryFight(); // DoWeapRew starts at -2
        Assert.Contains("pos=(0.00, 0.00, -10.00)", p.Show("rewardWeapon")); // shown, game paused
        Assert.Contains("missing", p.Show("ButtonPause"));
        p.Do("tap b_receiveWeapon", "send AdManager OnRewardVideoPlayed");
        Assert.Contains("pos=(4.50, 0.00, 0.00)", p.Show("weaponHere(Clone)"));
        GameObject given = System.Array.Find(GameObject.FindGameObjectsWithTag("WeaponFree"), g => g.transform.position.x == 4.5f);
        // Names are weaponN(Clone): starting at 6 drops "weapon", and length minus 13 also drops
        // the 7 characters of "(Clone)", so weapon12(Clone), 15 long, gives 12.
        Assert.InRange(int.Parse(given.name.Substring(6, given.name.Length - 13)), 6, 15); // scene 1: 6..15
        p = SixthStoryFight().Do("tap b_notNeed", "drag Joystick 100 0", "wait 0.3");
        Assert.Contains("missing", p.Show("rewardWeapon"));
        Assert.True(X(p, H) > 1); // time runs again
        Assert.Equal("0", p.Pref("DoWeapRew"));
    }

    [Fact]
    public void ReviveOfferWhenTheOpponentIsWeak()
    {
        string[] nearDeath = { "push weapon1(Clone) 80 0", "hit weapon1(Clone) BOT1/_BodyMain", "wait 0.6", Die[0], Die[1] };
        // BOT1 at 8 hp is under 1 x 2 + 15 = 17, so the bot's killing blow pauses on the revive
        // offer.
        Play p = Story().Do(nearDeath); // BOT1 is left with 8 hp, below 1 x 2 + 15
        Assert.Contains(", -10.00) ", p.Show("reviveHero")); // brought to the camera, game paused
        Assert.Contains("missing", p.Show("ButtonPause"));
        p.Do("tap b_receiveRevive");
        // The hero stays at 0 hp until the video plays, then gets all 100 back.
        Assert.Equal(0f, Hp(p, "HERO"));
        p.Do("send AdManager OnRewardVideoPlayed");
        Assert.Equal(100f, Hp(p, "HERO"));
        Assert.Contains("missing", p.Show("reviveHero"));
        p = Story().Do(nearDeath).Do("tap b_notNeedRevive");
        Assert.Contains("missing", p.Show(H));
        Assert.True(Active(p, "defeatMainPrefab"));
    }

    [Fact]
    public void SurvivalSpawnsAwayFromTheHeroAndCounts()
    {
        Play p = Menu().Do("tap b_arrowRight", "tap b_play", "wait 0.1");
        Assert.True(X(p, "BOT(Clone)/_BodyMain") < -15); // resp1, left
        Assert.Contains("text=\"0\"", p.Show("t_death"));
        p.Do("push weapon1(Clone) 200 0", "hit weapon1(Clone) BOT(Clone)/_BodyMain", "wait 0.6");
        Assert.Contains("text=\"1\"", p.Show("t_death"));
        Assert.True(X(p, "BOT(Clone)/_BodyMain") < -15);
        // The first respawn stays left; once the hero runs past x -27, the next spawns on the
        // right, away from it.
        p.Do("drag Joystick -100 0", "wait 4", "release Joystick");
        Assert.True(X(p, H) < -27);
        p.Do("push weapon1(Clone) 200 0", "hit weapon1(Clone) BOT(Clone)/_BodyMain", "wait 0.1");
        Assert.Contains("text=\"2\"", p.Show("t_death"));
        Assert.True(X(p, "BOT(Clone)/_BodyMain") > 15); // resp2, right
    }

    /// <summary>
    /// Closes the end-of-level chest by level: b_destroyParent when level % 4 is 1,
    /// b_destroyParent2 when it is 3 (the scroll chest), nothing for 2 or 0. So WinStory(p, 1) wins
    /// story 1 and arrives in story 2.
    /// </summary>
    static Play WinStory(Play p, int level)
    {
        p.Do(Kill).Do("wait 1.6");
        if (level % 4 == 1) p.Do("tap b_destroyParent");
        if (level % 4 == 3) p.Do("tap b_destroyParent2");
        return p.Do("wait 5.2", "tap b_nextLevel", "wait 0.1");
    }

    [Fact]
    public void TutorialDropMakesTheWeaponItsOwnPlayer()
    {
        Play p = WinStory(Story(), 1).Do("tap releaseButton", "wait 2.1");
        Assert.Equal("2", Application.loadedLevelName);
        // In story 2's tutorial a dropped weapon keeps its freeWeapon marker off past 2 s, and a
        // touch does not rearm the hero.
        Assert.False(Active(p, "weapon1(Clone)/freeWeapon")); // still "held", by itself
        Assert.Equal(3, Camera.main.GetComponent<TUTORIAL2>().step);
        p.Do("hit weapon1(Clone) HERO/_BodyMain");
        Assert.False(Active(p, "ButtonReleaseWeap"));
    }

    [Fact]
    public void ScrollChestGivesOneScroll()
    {
        // Stories 1 and 2 are won; the kill in story 3 opens the scroll chest, which grants one
        // scroll between 1 and 1.6 s after.
        Play p = WinStory(WinStory(Story(), 1), 2).Do(Kill).Do("wait 1");
        Assert.Equal("3", Application.loadedLevelName);
        Assert.Equal("", p.Pref("scrollUpgrade"));
        Assert.False(Active(p, "ChestOpenScrollInGame(Clone)/GetWeapon"));
        p.Do("wait 0.6");
        Assert.Equal("1", p.Pref("scrollUpgrade"));
        Assert.True(Active(p, "ChestOpenScrollInGame(Clone)/GetWeapon"));
        p.Do("wait 2", "tap b_destroyParent2");
        Assert.Equal("1", p.Pref("scrollUpgrade"));
        Assert.Contains("missing", p.Show("ChestOpenScrollInGame(Clone)"));
        Assert.True(Active(p, "victoryMainPrefab"));
    }

    [Fact]
    public void CameraAndScreenEffects()
    {
        Play p = Story();
        Assert.Contains("text=\"关卡 1\"", p.Show("Main Camera/levelText/texts"));
        Assert.True(Active(p, "fightLabel"));
        p.Do("drag Joystick 100 0", "wait 1");
        Assert.InRange(X(p, "Main Camera"), 1, X(p, H)); // follows, behind
        p.Do("wait 6", "release Joystick");
        Assert.Equal(15f, X(p, "Main Camera")); // clamped at maxX
        Assert.Contains("missing", p.Show("fightLabel")); // AutoDestroy after 2 s
        p = Story().Do("push weapon1(Clone) 30 0", "hit weapon1(Clone) BOT1/_BodyMain", "wait 0.6");
        // The alpha digit after "0." must be 1 to 9, so at 0.6 s the text is partly faded, neither
        // opaque nor gone.
        Assert.Matches(@"color=RGBA\(1.000, 1.000, 1.000, 0\.[1-9]", p.Show("dmgText(Clone)")); // fading
        p.Do("wait 1");
        Assert.Contains("missing", p.Show("dmgText(Clone)"));
        p.Do(Die).Do("wait 5.1");
        string exit = "Main Camera/defeatMainPrefab/resurcesContain/b_exit";
        // 5.1 s after Die the defeat screen is up; its exit button sits beyond x 500 for 1 s, then
        // moves in under x 5.
        Assert.True(X(p, exit) > 500); // ExitButtonShow: hidden for 1 s
        p.Do("wait 1.1");
        Assert.True(X(p, exit) < 5);
        Menu().Do("tap b_playMultiplayer", "wait 0.1");
        Assert.Null(GameObject.Find("levelText")); // story only
    }
}
