/*
 * Jitters the object sideways while shakeStrange is positive. Every 0.03 s it moves right, then
 * left, by the current strength, which falls by 0.9 per second.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float shakeStrange;

    int side;

    float timer;

    public void ShakeCamera(float strange)
    {
        shakeStrange = strange;

        // Strength is capped at 0.55, so a shake lasts at most about 0.6 s.
        if (shakeStrange > 0.55)
        {
            shakeStrange = 0.55f;
        }
    }

    void Update()
    {
        shakeStrange -= Time.deltaTime * 0.9f;

        if (shakeStrange > 0)
        {
            timer -= Time.deltaTime;

            if (timer < 0)
            {
                timer = 0.03f;

                side = 1 - side;

                if (side == 0)
                {
                    transform.Translate(Vector3.right * shakeStrange);
                }

                if (side == 1)
                {
                    transform.Translate(Vector3.right * -shakeStrange);
                }
            }
        }
    }
}
