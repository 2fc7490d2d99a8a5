/*
 * Animates a damage number: it starts at 80% of its scale, grows to 110%, shrinks back to the
 * original size, then fades its alpha and destroys itself.
 */
using UnityEngine;

public class dmgTextEffect : MonoBehaviour {
    /// <summary>
    /// timer2 starts at 1 and serves as the alpha while fading; the object is removed once it drops
    /// below 0.1.
    /// </summary>
    float timer,timer2 = 1;

    float speed;

    float start_x;

    int step;
	// Use this for initialization
	void Start () {
        start_x = transform.localScale.x;
        transform.localScale = new Vector3(transform.localScale.x * 0.8f, transform.localScale.y * 0.8f, transform.localScale.z * 0.8f);
        speed = 1.5f;
    }
	
	// Update is called once per frame
	void Update () {
        float i = transform.localScale.x;
        timer += Time.deltaTime;
        if(step == 0)
        {
            // Every axis is set from the x scale; at speed 1.5 and 60 frames per second, each
            // frame adds 0.025.
            transform.localScale = new Vector3(i + Time.deltaTime * speed, i + Time.deltaTime * speed, i + Time.deltaTime * speed);
            if (transform.localScale.x > start_x * 1.1f)
            {
                transform.localScale = new Vector3(start_x * 1.1f, start_x * 1.1f, start_x * 1.1f);
                step = 1;
            }
        }else
        {
            transform.localScale = new Vector3(i - Time.deltaTime * speed, i - Time.deltaTime * speed, i - Time.deltaTime * speed);
            // Fading starts only once the scale falls below start_x, and clamping it back there
            // sends every later frame into this branch again.
            if (transform.localScale.x < start_x )
            {
                transform.localScale = new Vector3(start_x, start_x, start_x);
                timer2 -= Time.deltaTime;
                GetComponent<TextMesh>().color = new Color(GetComponent<TextMesh>().color.r, GetComponent<TextMesh>().color.g, GetComponent<TextMesh>().color.b,timer2);
                if (timer2 < 0.1)
                {
                    Destroy(gameObject);
                }
            }
        }
	}
}
