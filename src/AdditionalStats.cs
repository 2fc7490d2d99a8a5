/*
 * Adds saved upgrades and the equipped weapon's stats to the WeaponMain and Rigidbody2D on the
 * same object, then removes itself. It reads PlayerPrefs keys, then parses a semicolon-separated
 * stat record stored under the weapon's name.
 */
using UnityEngine;

public class AdditionalStats : MonoBehaviour
{
    string weapon;
    float timer = 0;

    void Update()
    {
        timer += Time.deltaTime;

        if(timer > 0)
        {
            StartSet();
        }
    }

    void StartSet()
    {
        weapon = PlayerPrefs.GetString("weapon");

        GetComponent<WeaponMain>().critDamage += PlayerPrefs.GetInt("critDamage") * 0.15f;
        GetComponent<WeaponMain>().lifeSteal += PlayerPrefs.GetInt("lifeSteal");
        // Fire damage uses a per-weapon key made of "f" plus the weapon name, so weapon "axe"
        // reads "faxe", and a stored 2 adds 6.
        GetComponent<WeaponMain>().fireDamage += PlayerPrefs.GetInt("f" + weapon) * 3;

        // Replaces the name with the record stored under that name. WeaponStats reads fields 3 to
        // 8, so the record needs at least nine fields.
        weapon = PlayerPrefs.GetString(weapon);

        WeaponStats();

        // Only this component is destroyed, so the bonuses are added a single time.
        Destroy(this);
    }

    void WeaponStats()
    {
//        name;damage;speed;calculated_damage;chance_crit;stun_procent;chance_disarm;movespeed;mass

        string[] w = weapon.Split(";"[0]);

        gameObject.GetComponent<WeaponMain>().damage += int.Parse(w[3]);

        gameObject.GetComponent<WeaponMain>().chanceCrit += int.Parse(w[4]);

        gameObject.GetComponent<WeaponMain>().stunCoeficient += int.Parse(w[5]) / 100f;

        gameObject.GetComponent<WeaponMain>().chanceDisarm += int.Parse(w[6]);

        // Field 7 changes drag in thousandths: -50 on a drag of 0.02 gives -0.03, which is then
        // raised to 0.001.
        float drag = gameObject.GetComponent<Rigidbody2D>().drag + int.Parse(w[7]) / 1000f;

        if(drag < 0.001)
        {
            drag = 0.001f;
        }

        gameObject.GetComponent<Rigidbody2D>().drag = drag;

        gameObject.GetComponent<Rigidbody2D>().mass += int.Parse(w[8]) / 10f;
    }
}
