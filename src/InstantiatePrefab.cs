/*
 * DoScript spawns prefabs as a child and destroys this holder after four seconds. Until then,
 * Update keeps the holder on the given object.
 */
using UnityEngine;

public class InstantiatePrefab : MonoBehaviour {

	public GameObject prefabs;
	GameObject obj;


	public void DoScript(GameObject ob){
		obj=ob;
		GameObject newObject=Instantiate(prefabs, transform.position, prefabs.transform.rotation);
		newObject.transform.parent=this.transform;
		Destroy(this.gameObject, 4f);
	}
	void Update () {
		if(obj!=null) this.transform.position=obj.transform.position;
	}
}
