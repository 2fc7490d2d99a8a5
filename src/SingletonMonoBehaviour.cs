/*
 * Keeps one static instance per MonoBehaviour subclass. Awake registers the component, and
 * Instance searches the scene when none is registered.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance = null;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
            }

            return m_Instance;
        }
    }

    protected virtual void Awake()
    {
        // A later instance's Awake replaces the earlier one as the registered instance.
        m_Instance = this as T;
    }

    public static T Get()
    {
        return Instance;
    }

    /// <summary>
    /// Destroys the GameObject and clears the reference, so the next Get searches the scene again.
    /// </summary>
    public static void Destroy()
    {
        if(m_Instance != null)
        {
            Destroy(m_Instance.gameObject);

            m_Instance = null;
        }
    }
}
