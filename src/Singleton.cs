using UnityEngine;

/// <summary>
/// Base for components that exist once: Instance is the one in the scene, found, or made on a new
/// GameObject kept across loads when there is none. Once the instance has been destroyed (at
/// shutdown, or a scene copy at a load) it is null until a new one wakes.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;
    static bool destroyed;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                if (destroyed)
                    return null;
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
            destroyed = false;
        }
    }

    protected virtual void OnDestroy()
    {
        if ((object)instance == this)
            destroyed = true;
    }
}
