/*
 * Eases the camera toward the hero at the offset captured in Start, then clamps x and y to the min
 * and max fields. The easing speed grows with the distance to the goal.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float speed;
    Vector3 posCorrection;

    public GameObject hero;

    float view;

    public float minY = 0;
    public float maxY = 0;

    public float minX = 0;
    public float maxX = 0;

    void Start()
    {
        view = 45f;

        // hero must be set by Start, and the offset stays fixed from then on.
        posCorrection = transform.position - hero.transform.position;
    }

    void LateUpdate()
    {
        if (hero)
        {
            float dist = Vector3.Distance(hero.transform.position + posCorrection, transform.position);

            // Speed is proportional to distance: at 3 units and 60 fps the lerp closes about 3% of
            // the gap per frame, and more when farther away.
            speed = dist / 1.5f;

            transform.position = Vector3.Lerp(transform.position, hero.transform.position + posCorrection, Time.deltaTime * speed);
        }

        // Clamping runs even without a hero. With every bound at its default 0, the camera is held
        // at x=0, y=0.
        float posX = transform.position.x;
        float posY = transform.position.y;
        float posZ = transform.position.z;

        if(transform.position.x < minX)
        {
            posX = minX;
        }

        if(transform.position.y < minY)
        {
            posY = minY;
        }

        if(transform.position.y > maxY)
        {
            posY = maxY;
        }

        if (transform.position.x > maxX)
        {
            posX = maxX;
        }

        transform.position = new Vector3(posX, posY, posZ);
    }

    void FieldView(float f)
    {
        view = f;

        if (view > 47)
        {
            view = 47;
        }        
        
        view = 45;
    }
}
