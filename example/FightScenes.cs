using UnityEngine;

// The fight scenes: story "1".."24" ("2" the tutorial), "1Survival".."5Survival",
// "Nmultiplayer1v1", "Nmultiplayer5", "Nmultiplayer5nw" (N 1..5) and "TrainingRoom", all from one
// builder. The hero is HERO (HERO/_BodyMain), bots BOT1.. (BOT(Clone) in survival).
public static partial class Scenes
{
    enum Mode { Story, Survival, Multi1v1, Multi5, Multi5nw, Training }

    static void RegisterFights()
    {
        for (int n = 1; n <= 24; n++) { int k = n; Engine.RegisterScene("" + n, () => Fight(Mode.Story, k)); }
        for (int n = 1; n <= 5; n++)
        {
            int k = n;
            Engine.RegisterScene(n + "Survival", () => Fight(Mode.Survival, k));
            Engine.RegisterScene(n + "multiplayer1v1", () => Fight(Mode.Multi1v1, k));
            Engine.RegisterScene(n + "multiplayer5", () => Fight(Mode.Multi5, k));
            Engine.RegisterScene(n + "multiplayer5nw", () => Fight(Mode.Multi5nw, k));
        }
        Engine.RegisterScene("TrainingRoom", () => Fight(Mode.Training, 1));
    }

    const float Off = -500; // y of the templates the scripts copy (kept out of view)

    static void Fight(Mode mode, int n)
    {
        bool story = mode == Mode.Story, multi = mode >= Mode.Multi1v1 && mode <= Mode.Multi5nw;
        // _MainConfig first: its Update reads a tap before the camera shake moves the view.
        MainConfig mc = Build.Obj("_MainConfig").AddComponent<MainConfig>();
        mc.StoryMode = story;
        mc.multiplayerMode = multi;
        mc.survival = mode == Mode.Survival;
        mc.startFight = true;
        WeaponCollector wc = Common.WeaponCollector();
        Common.SkinCollector();
        float w = 22 + 2 * n; // arena half-width; the camera stays inside it

        Camera cam = Build.Camera();
        cam.gameObject.AddComponent<CameraShake>();
        CameraMovement follow = cam.gameObject.AddComponent<CameraMovement>();
        follow.minX = -w + 9; follow.maxX = w - 9; follow.minY = -8; follow.maxY = 8;
        if (story && n == 2) cam.gameObject.AddComponent<TUTORIAL2>().step = 99;

        // The fighters: the hero at the centre, bots around it.
        GameObject hero = Fighter("HERO", 0, 0, 100, false, null);
        follow.hero = hero;
        GameObject pivot = Build.Obj("movePivot");
        pivot.AddComponent<BotMovePivot>().pivot = Build.Obj("pivot", pivot, 0, 0, 5);
        Build.Prefab(pivot);
        int bots = mode == Mode.Multi5 || mode == Mode.Multi5nw ? 4 : mode == Mode.Survival ? 0 : 1;
        mc.players = new GameObject[bots + 1];
        mc.players[0] = hero;
        for (int i = 1; i <= bots; i++)
        {
            float a = (i - 1) * Mathf.PI / 2;
            GameObject bot = Fighter("BOT" + i, 10 * Mathf.Cos(a), 7 * Mathf.Sin(a), story ? 60 + 5 * n : mode == Mode.Training ? 200 : 100, true, pivot);
            mc.players[i] = bot;
            BOT b = bot.GetComponent<BOT>();
            b.CanDropWeapon = story && n >= 8; // later story bots may throw from afar
            if (multi) Build.Add<SetBotParams>(bot, s => { s.mode5 = mode != Mode.Multi1v1; s.noweapon = mode == Mode.Multi5nw; });
            else if (story && n >= 17) bot.AddComponent<SetBotStoryMode>();
            else
            {
                // Story up to 16 and training: tuned in the inspector, armed in the scene.
                b.Difficult = story ? System.Math.Min(10, (n - 1) * 2 / 3) : 0;
                b.skinNum = story ? n % Common.SkinCount : 0;
                Hold(bot, wc.Weapons[story ? System.Math.Min(n + 1, 14) : 0]);
            }
        }
        // Loose weapons: many in the no-weapon arenas, one spare elsewhere.
        int loose = mode == Mode.Multi5nw ? 6 : mode == Mode.Training ? 2 : 1;
        for (int i = 0; i < loose; i++)
        {
            GameObject lw = UnityEngine.Object.Instantiate(wc.Weapons[20 + i], new Vector3(-w + 4 + i * 5, i % 2 == 0 ? 9 : -9, 0), Quaternion.identity);
            lw.name = lw.name.Replace("(Clone)", "");
        }
        if (mode == Mode.Survival)
        {
            mc.deathForWin = 9999; // survival ends only with the hero's death
            GameObject proto = Fighter("BOT", 0, 0, 100, true, pivot);
            proto.AddComponent<SetBotSurvival>();
            mc.gameObject.AddComponent<survivalRespawn>().botPrefab = Build.Prefab(proto.transform.parent.gameObject);
            Build.Obj("resp1", null, -w + 3, 0);
            Build.Obj("resp2", null, w - 3, 0);
            Build.Text("t_death", cam.gameObject, 0, 4.3f).transform.localPosition = new Vector3(0, 4.3f, 10);
        }

        // The on-screen controls, wired as the inspector would.
        GameObject canvas = Build.Obj("Canvas");
        Build.Obj("Joystick", canvas, -6, -3).AddComponent<CnControls.SensitiveJoystick>();
        Build.UiButton("ButtonPause", canvas, () => mc.PauseStart(), 7.5f, 4);
        Controll heroControl = hero.GetComponent<Controll>();
        GameObject release = Build.UiButton("releaseButton", canvas, () => heroControl.ReleaseWeapon(), 6, -3).gameObject;
        Build.Sprite("ButtonReleaseWeap", release);

        // Pause menu, out of view until PauseStart brings it to the camera.
        GameObject pause = Build.Sprite("pauseMenu", null, 0, 999);
        Btn("b_play", pause, -3, 1);
        Btn("b_restart", pause, 0, 1);
        Btn("b_exit", pause, 3, 1);

        // Templates and effects the scripts copy or move.
        Fx("dmgText", 0);
        Fx("restoreHp", 2);
        GameObject reviveFx = Build.Sprite("reviveEffect");
        reviveFx.AddComponent<rotateZ>();
        Build.Obj("effectRevive", null, 4, Off).AddComponent<InstantiatePrefab>().prefabs = Build.Prefab(reviveFx);
        GameObject here = Build.Sprite("weaponHere", null, 6, Off);
        Build.Sprite("ring", here).AddComponent<rotateZ>();
        foreach (string fx in new[] { "fireWeapon", "electicWeapon", "sunWeapon", "flameEffect" }) Build.Sprite(fx, null, 8 + fx.Length, Off);
        Build.Add<AutoDestroy>(Build.Text("fightLabel", null, 0, 3, "FIGHT!").gameObject, a => a.delayTime = 2);
        GameObject level = Build.Obj("levelText", null, 0, Off - 10);
        level.AddComponent<levelTextNum>().texts = Build.Text("texts", level, 0, 4.3f).gameObject;

        // Offers: revive (shown by Stats) and weapon (every 4th story fight); the buttons sit one
        // level down so that parent.parent is the offer.
        GameObject revive = Build.Sprite("reviveHero", null, 0, Off - 20);
        revive.AddComponent<rewardRevive>();
        GameObject rp = Build.Obj("panel", revive);
        Btn("b_receiveRevive", rp, 4, 3);
        Btn("b_notNeedRevive", rp, 6, 3);
        GameObject offer = Build.Sprite("rewardWeapon", null, 0, Off - 30);
        offer.AddComponent<rewardWeaponInGame>();
        GameObject op = Build.Obj("panel", offer);
        Btn("b_receiveWeapon", op, -6, 3);
        Btn("b_notNeed", op, -4, 3);

        // End screens and, in some story fights, the bonus chest "Dialog" shown first.
        GameObject victory = Build.Prefab(EndScreen("victoryMainPrefab", false));
        mc.defeatMainPrefab = Build.Prefab(EndScreen("defeatMainPrefab", true));
        mc.victoryMainPrefab = victory;
        if (story && n % 2 == 1)
        {
            GameObject dialog = Build.Sprite("Dialog");
            if (n % 4 == 1) Build.Add<NewWeaponBonus>(dialog, d => { d.endLevelPref = victory; d.ChestOpenInGame = Chest(false); });
            else Build.Add<NewWeaponBonusScroll>(dialog, d => { d.endLevelPref = victory; d.ChestOpenScrollInGame = Chest(true); });
            dialog.SetActive(false);
            mc.victoryMainPrefab = dialog;
        }
    }

    // A fighter: root with Stats, limbs FOOT/HAND/HEAD, and _BodyMain with the controller, the hp
    // bar (it leaves for the root, named hpBar_NAME) and, for bots, BOT and the enemy arrow.
    static GameObject Fighter(string name, float x, float y, float hp, bool bot, GameObject pivot)
    {
        GameObject root = Build.Obj(name, null, x, y);
        Build.Add<Stats>(root, s => { s.hp = hp; s.maxHp = hp; });
        root.AddComponent<AudioSource>();
        GameObject body = Build.Sprite("_BodyMain", root);
        body.tag = "Hero";
        Build.Add<Controll>(body, c => { c.speed = 40; c.limitVelocity = 15; c.bot = bot; });
        Rigidbody2D rb = Build.Add<Rigidbody2D>(body, r => r.drag = 2);
        body.AddComponent<BoxCollider2D>();
        Build.Obj("bashEffect", body).SetActive(false);
        string[] limbs = { "FOOT", "HAND", "HEAD" };
        for (int i = 0; i < 3; i++)
        {
            GameObject limb = Build.Obj(limbs[i], root, 0, i - 1);
            limb.AddComponent<bodyPointFix>();
            limb.AddComponent<HingeJoint2D>().connectedBody = rb;
            for (int j = 0; j < (i == 2 ? 1 : 2); j++) Build.Sprite(limbs[i].ToLower() + j, limb, j * 0.4f - 0.2f, 0);
        }
        GameObject barRoot = Build.Obj("hpBar_" + name, body, 0, 1.6f);
        GameObject bar = Build.Obj("levelbar", barRoot);
        GameObject main = Build.Sprite("hp", bar);
        Build.Sprite("levelbar_shkala", main);
        Build.Add<lerpVector3>(Build.Sprite("hpTrail", bar, 0, 0, 0.1f), l => l.mainHpBar = main);
        barRoot.AddComponent<hpBar>().hpbar = main;
        if (bot)
        {
            body.AddComponent<BOT>().movePivot = pivot;
            Build.Sprite("arrowEnemy", body).AddComponent<arrowEnemy>();
        }
        return body;
    }

    // A weapon placed in the scene already on the bot's tether (as the inspector would keep it).
    static void Hold(GameObject body, GameObject prefab)
    {
        GameObject w = UnityEngine.Object.Instantiate(prefab, body.transform.position + new Vector3(1.5f, 0, 0), Quaternion.identity);
        w.name = prefab.name;
        w.GetComponent<DistanceJoint2D>().connectedBody = body.GetComponent<Rigidbody2D>();
        w.GetComponent<DistanceJoint2D>().enabled = true;
        w.GetComponent<WeaponMain>().SetPlayer(body);
        body.GetComponent<Controll>().weapon = w;
    }

    static GameObject Btn(string name, GameObject parent, float x, float y)
    {
        return Build.Button(name, parent, x, y, 1); // on a panel at the camera (z -10): z -9, before any fighter
    }

    static void Fx(string name, float x)
    {
        TextMesh t = Build.Text(name, null, x, Off);
        t.gameObject.AddComponent<dmgTextEffect>().enabled = false;
    }

    // The staged end screen: title, resources (GetResourcesPlayMode) and, once shown, the buttons.
    static GameObject EndScreen(string name, bool defeat)
    {
        GameObject root = Build.Obj(name);
        victoryMainPrefab v = root.AddComponent<victoryMainPrefab>();
        v.defeat = defeat;
        v.textVictory = Build.Text("textVictory", root, 0, 3.5f, defeat ? "DEFEAT" : "VICTORY").gameObject;
        Build.Sprite("shine", v.textVictory).AddComponent<rotateZ>();
        v.resurcesBg = Build.Sprite("resurcesBg", root, 0, 0, 2);
        v.resurces = Common.Resources("GetResourcesPlayMode", root).gameObject;
        v.resurcesContain = Build.Obj("resurcesContain", root);
        Build.Add<ButtonZfix>(Btn("b_receive2", v.resurcesContain, -4.5f, -3));
        Btn("b_restart", v.resurcesContain, -1.5f, -3);
        Build.Add<ExitButtonShow>(Btn("b_exit", v.resurcesContain, 1.5f, -3), e => e.timer = 1);
        if (!defeat) Build.Add<ButtonZfix>(Btn("b_nextLevel", v.resurcesContain, 4.5f, -3));
        return root;
    }

    // The in-game chests that a "Dialog" victory opens at the camera.
    static GameObject Chest(bool scroll)
    {
        GameObject root = Build.Obj(scroll ? "ChestOpenScrollInGame" : "ChestOpenInGame");
        GameObject anim = Build.Sprite("ChestAnim", root);
        GameObject weapon = Build.Sprite("GetWeapon", root, 0, 1);
        if (scroll)
        {
            Build.Add<ChestAnimScrollInGame>(root, c => { c.ChestAnim = anim; c.GetWeapon = weapon; });
            Btn("b_destroyParent2", root, 0, -1.5f);
        }
        else
        {
            GameObject res = Build.Obj("GetResorces", root, 0, 1);
            Build.Add<ChestAnimOpen>(root, c => { c.ChestAnim = anim; c.GetWeapon = weapon; c.GetResorces = res; });
            Btn("b_destroyParent", root, -3, -1.5f);
            Btn("b_equip", root, 3, -1.5f);
        }
        return Build.Prefab(root);
    }
}

