using UnityEngine;

/// <summary>
/// Character tab: a level-up raises charLevel and one random saved skill; shows the levels.
/// </summary>
public class characterSkills : MonoBehaviour {

	string[] skills={"maxHp","stunLess","speed","chanceRevive","regenHp","critDamage","lifeSteal"};

	void Start () {
		UpdateSkillsInfo();
	}

	void RandomSkill(){
		PlayerPrefs.SetInt("charLevel",PlayerPrefs.GetInt("charLevel")+1);
		string skill=skills[Random.Range(0,skills.Length)];
		PlayerPrefs.SetInt(skill,PlayerPrefs.GetInt(skill)+1);
	}

	void UpdateSkillsInfo(){
		transform.Find("t_charLevel").GetComponent<TextMesh>().text=""+PlayerPrefs.GetInt("charLevel");
		foreach(string skill in skills){
			transform.Find("t_"+skill).GetComponent<TextMesh>().text=""+PlayerPrefs.GetInt(skill);
		}
	}
}
