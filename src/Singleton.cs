/*
 * Generic singleton base: the first instance to wake claims the static slot, and any later one
 * destroys its own GameObject. Instance finds an existing component, or creates a holder object,
 * when the slot is empty.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public bool dontDestroy = false;

    public static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    instance = holder.AddComponent<T>();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Subclasses that override Awake must call this method to register.
    /// </summary>
    public virtual void Awake()
    {
        if (instance == null)
        {

            instance = this as T;
            if (dontDestroy)
            {
                transform.SetParent(null);      //detaches transform from parent, since it has to be the root object
                DontDestroyOnLoad(gameObject);
            }
        }

        else
        {
            Destroy(gameObject);
        }
    }
}
