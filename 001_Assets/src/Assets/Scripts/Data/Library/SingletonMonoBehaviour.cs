using UnityEngine;

/// <summary>
/// Singleton базовый класс.
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T instance;
    protected static bool destroyed = false;
    protected static bool dontDestroy;

    /// <summary>
    /// Callback for after singleton object creating and setup.
    /// </summary>
    /// <param name="go"></param>

    public delegate void OnSingletonCreatedDelegate(GameObject go);

    /// <summary>
    /// Calling after singleton object creating and setup
    /// </summary>
    protected static event OnSingletonCreatedDelegate OnSingletonCreated;
    /// <summary>
    /// Получить экземпляр класса.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // Once a dontDestroy singleton's instance is destroyed, nothing is looked up or
                // created again and Instance stays null.
                if (!(destroyed && dontDestroy))
                {
                    T ret = GameObject.FindObjectOfType<T>();
                    instance = ret;
                    if (ret == null)
                    {
                        GameObject singletonObj;
                        // A prefab at Resources/Prefabs/Singletons/<type name> is preferred so its
                        // serialized setup is kept; otherwise a bare object gets the component.
                        if ((singletonObj = Resources.Load<GameObject>("Prefabs/Singletons/" + typeof(T).Name)) != null)
                        {
                            singletonObj = Instantiate(singletonObj);
                            singletonObj.name = typeof(T).Name;
                            instance = singletonObj.GetComponent<T>();
                        }
                        else
                        {
                            singletonObj = new GameObject(typeof(T).Name);
                            // AddComponent runs Awake at once, where _Awake finds instance null
                            // and registers this same component.
                            instance = singletonObj.AddComponent<T>();
                        }
                        // Fires only when an object was created here, not when one was found in
                        // the scene.
                        if (OnSingletonCreated != null)
                        {
                            OnSingletonCreated(singletonObj);
                        }
                    }
                }
            }
            return instance;
        }
    }


    /// <summary>
    /// Проверка на наличие единоразовости объекта.
    /// </summary>
    public static bool HasInstance()
    {
        return instance != null;
    }

    /// <summary>
    /// MonoBehaviour Awake.
    /// </summary>
    protected void Awake()
    {
        _Awake();
    }

    /// <summary>
    /// MonoBehaviour OnDestroy.
    /// </summary>
    protected void OnDestroy()
    {
        _OnDestroy();
    }
    /// <summary>
    /// Пробуждение объекта.
    /// </summary>
    protected virtual void _Awake()
    {
        if (instance == null)
        {
            instance = (T)this;
        }
        else if (instance != this)
        {
            // A second copy destroys its whole GameObject, along with any other components on it.
            Destroy(gameObject);
            return;
        }
        // dontDestroy is read in each Awake, so a subclass must set it before the object wakes.
        if (dontDestroy)
        {
            DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// Уничтожение объекта.
    /// </summary>
    protected virtual void _OnDestroy()
    {
        // Only the registered instance clears the slot; copies removed in _Awake leave it alone.
        if (instance != this)
        {
            return;
        }
        destroyed = true;
        instance = null;
    }
}
