/*
 * Follows its owner bot's position and switches between facing the target and spinning about its
 * local x axis. The bot steers toward the child pivot object. SetParent links the two both ways,
 * and the pivot destroys itself once its owner is gone.
 */
using UnityEngine;

public class BotMovePivot : MonoBehaviour
{
    public Transform target;
    public Transform parents;

    public GameObject pivot;

    float speedRot;
    int side;

    float timer;

    void Start()
    {
        speedRot = 300;

        timer = 0.5f;
    }

    public void SetParent(Transform pr)
    {
        parents = pr;

        parents.GetComponent<BOT>().pivotMove = pivot;
    }

    public void SetMove(float t)
    {
        timer = t;
    }

    void Update()
    {
        if(!parents)
        {
            Destroy(gameObject);
            return;
        }

        transform.position = parents.transform.position;

        // The exact comparison holds because SetMove stores 0.4f and this check runs before the
        // decrement. It flips the spin direction and picks a speed of 20 to 469 degrees/s.
        if(timer == 0.4f)
        {
            side = 1 - side;

            speedRot = Random.Range(20, 470);
        }

        timer -= Time.deltaTime;

        if (target)
        {
            if(timer > 0)
            {
                transform.LookAt(target);
            }

            if(timer < 0)
            {
                if (side == 0)
                {
                    transform.Rotate(Vector3.right * speedRot * Time.deltaTime);
                }

                if (side == 1)
                {
                    transform.Rotate(-Vector3.right * speedRot * Time.deltaTime);
                }
            }

            // Lower speeds spin longer. At 300 the timer resets at -1.6 and at 20 at -3.0, and
            // then the pivot faces the target for 0.2 s.
            if(timer < -(3.1f - speedRot * 0.01f * 0.5f))
            {
                timer = 0.2f;
            }
        }
    }
}
