using UnityEngine;

/// <summary>
/// Achievement button: pays its gem reward once, when the saved value it watches reaches goal.
/// </summary>
public class buttonAchivements : MonoBehaviour {

	public string prefName;
	public int goal;
	public int reward;

	public void GetAchiv(){
		// StoryLevel is saved as a string, the other watched values as ints.
		int value;
		if(prefName=="StoryLevel")value=int.Parse(PlayerPrefs.GetString("StoryLevel"));
		else value=PlayerPrefs.GetInt(prefName);

		string paidKey="achi"+prefName+goal;
		if(value>=goal&&PlayerPrefs.GetInt(paidKey)==0){
			PlayerPrefs.SetInt(paidKey,1);
			GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0,reward);
		}
	}
}
