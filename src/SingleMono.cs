/*
 * Singleton bases for components. Instance returns the registered component, creating a new
 * GameObject that carries it if none exists. Awake registers the first instance and destroys the
 * GameObject of any later duplicate. The static field is separate for each T, and the
 * DontDestroyOnLoad variant keeps the survivor's root object across scene loads.
 */
using UnityEngine;
public abstract class SingleMono<T> : MonoBehaviour where T : SingleMono<T>
{
    public static T Instance
    {
        get
        {
            // Unity's == treats a destroyed object as null, so a destroyed instance is replaced by
            // a new one.
            if (instance == null)
            {
                instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
            }
            return instance;
        }
    }
    /// <summary>
    /// Returns false for a duplicate so that subclasses can skip their own setup.
    /// </summary>
    protected bool Awake()
    {
        if (instance != null)
        {
            if (instance != this)
            {
                Debug.Log($"删除不唯一的单例在:{gameObject.name}<{GetType().ToString()}>");
                enabled = false;
                Destroy(gameObject);
                return false;
            }
        }
        else
        {
            instance = this as T;
        }
        return true;
    }

    private static T instance;
}

/// <summary>
///  Awake中使用以确保不摧毁
/// </summary>
public class SingleMonoDontDestroyOnLoad<T> : SingleMono<T> where T : SingleMonoDontDestroyOnLoad<T>
{
    protected void Awake()
    {
        if (base.Awake())
        {
            // The root object is kept because DontDestroyOnLoad works on root objects.
            DontDestroyOnLoad(gameObject.transform.root.gameObject);
        }
    }
}
