/*
 * Lets a loose weapon be picked up. A weapon with a disabled joint is tagged WeaponFree and waits
 * for a Hero collision. It then attaches to that hero's _BodyMain through the distance joint and
 * removes this component.
 */
using UnityEngine;

public class OnWeapon : MonoBehaviour {

	void Start () {
		if(!GetComponent<DistanceJoint2D>().enabled) tag="WeaponFree";
		else{ 
			tag="Weapon";
			Destroy (this);
		}


	}
	

	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Pickup is refused when WeaponMain.lastPlayer is set or when the body already holds a
        // weapon.
        if (collision.collider.tag == "Hero"&& ! GetComponent<WeaponMain>().lastPlayer) {
				foreach (Transform ch in (collision.transform.parent).transform){
					if(ch.name=="_BodyMain"){
						if(ch.GetComponent<Controll>().weapon==null){
						transform.position=ch.transform.position;
						ch.SendMessage ("SetWeapon",this.gameObject);
						GetComponent<DistanceJoint2D>().connectedBody=ch.GetComponent<Rigidbody2D>();
						GetComponent<DistanceJoint2D>().enabled=true;

						GetComponent<WeaponMain>().SetPlayer(ch.gameObject);
				   		
				   		Destroy (this);
						}
					}
				}


			}
    }
}
