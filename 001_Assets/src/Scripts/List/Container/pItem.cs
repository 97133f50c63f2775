/*
 * Base class for a view inside a container. Subclasses must implement ApplyContent and Show; the
 * other members return empty defaults unless overridden.
 */
using UnityEngine;

public abstract class pItem : MonoBehaviour
{
    [System.NonSerialized]
    public string ID = "uniqID";


    public virtual T GetContent<T>() where T : class
    {
        return null;
    }

    public abstract void ApplyContent<T>(T data) where T : class;

    public virtual string[] GetLocalize()
    {
        return null;
    }

    public virtual void Reset()
    {
    }

    public virtual void Select()
    {
    }

    public virtual int Type
    {
        get { return 0; }
    }

    public abstract bool Show { set; }

    private Transform cachedTransform;

    /// <summary>
    /// Caches the transform on first access.
    /// </summary>
    public Transform GetTransform
    {
        get
        {
            if (!cachedTransform)
            {
                cachedTransform = transform;
            }
            return cachedTransform;
        }
    }

    public virtual void editInitiate(string id)
    {
    }
}
