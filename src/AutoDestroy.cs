/*
 * Destroys its GameObject delayTime seconds after Awake, so delayTime must already be set, for
 * example on the prefab.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float delayTime;

    void Awake()
    {
        Invoke("DestroySelf", delayTime);
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
