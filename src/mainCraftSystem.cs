using UnityEngine;

/// <summary>
/// Craft tab: shows the saved craft resources.
/// </summary>
public class mainCraftSystem : MonoBehaviour {

	string[] resources={"wood","rock","iron","powder","lava","diamond"};

	void Start () {
		UpdateResourceViewSelected();
	}

	public void UpdateResourceViewSelected(){
		foreach(string res in resources){
			transform.Find("t_"+res).GetComponent<TextMesh>().text=""+PlayerPrefs.GetInt(res);
		}
	}
}
