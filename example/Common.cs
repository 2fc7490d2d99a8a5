using UnityEngine;

// Pieces that the menu and the fight scenes share: the weapon and skin collectors and the
// resource panels that GetResources writes to.
public static class Common
{
    public const int WeaponCount = 26;
    public const int SkinCount = 8;

    // _WeaponCollector with its weapon prefabs; field 0 of an item record indexes Weapons.
    public static WeaponCollector WeaponCollector()
    {
        WeaponCollector wc = Build.Obj("_WeaponCollector").AddComponent<WeaponCollector>();
        wc.Weapons = new GameObject[WeaponCount];
        for (int i = 0; i < WeaponCount; i++) wc.Weapons[i] = Build.Prefab(Weapon(i));
        return wc;
    }

    static GameObject Weapon(int i)
    {
        GameObject w = Build.Sprite("weapon" + i);
        WeaponMain main = w.AddComponent<WeaponMain>();
        main.weaponName = "Weapon " + i;
        main.damage = 10 + i;
        main.chanceCrit = 5;
        main.critDamage = 0.5f;
        main.stunCoeficient = 1;
        main.chanceDisarm = 5;
        Rigidbody2D rb = w.AddComponent<Rigidbody2D>();
        rb.drag = 1;
        w.AddComponent<LineRenderer>();
        w.AddComponent<DistanceJoint2D>().enabled = false;
        w.AddComponent<AudioSource>();
        w.AddComponent<BoxCollider2D>();
        w.AddComponent<OnWeapon>();
        Build.Obj("freeWeapon", w);
        Build.Obj("effectHitWeapon", w);
        Build.Sprite("weap2", w);
        Build.Obj("Smoke", w).AddComponent<ParticleSystemRenderer>();
        return w;
    }

    // _SkinCollector: one index is one skin in every array.
    public static SkinCollector SkinCollector()
    {
        SkinCollector sc = Build.Obj("_SkinCollector").AddComponent<SkinCollector>();
        sc.hpBonus = new int[SkinCount];
        sc.body = new Sprite[SkinCount];
        sc.leg = new Sprite[SkinCount];
        sc.hand = new Sprite[SkinCount];
        sc.head = new Sprite[SkinCount];
        for (int i = 0; i < SkinCount; i++)
        {
            sc.hpBonus[i] = i * 5;
            sc.body[i] = new Sprite { name = "body" + i };
            sc.leg[i] = new Sprite { name = "leg" + i };
            sc.hand[i] = new Sprite { name = "hand" + i };
            sc.head[i] = new Sprite { name = "head" + i };
        }
        return sc;
    }

    static readonly string[] resourceNames = { "gold", "gem", "fire", "star", "sun", "lightning", "water", "scroll", "wood", "rock", "iron", "powder", "lava", "diamond" };

    // An object with GetResources and one TextMesh child per resource ("r_gold", ...), the
    // buttonOk and buttonReward children that its Start picks between.
    public static GetResources Resources(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Build.Obj(name, parent, x, y, z);
        GetResources r = go.AddComponent<GetResources>();
        for (int i = 0; i < resourceNames.Length; i++)
        {
            GameObject t = Build.Text("r_" + resourceNames[i], go, -3 + (i % 7), i < 7 ? 0.5f : -0.5f).gameObject;
            typeof(GetResources).GetField(resourceNames[i]).SetValue(r, t);
        }
        r.buttonOk = Build.Obj("buttonOk", go);
        r.buttonReward = Build.Obj("buttonReward", go);
        return r;
    }
}
