/*
 * Abstract base for location components: a container object plus empty virtual hooks for loading,
 * initiation and clearing.
 */
using UnityEngine;

public abstract class BaseLocation : MonoBehaviour {
    public GameObject container;

    public virtual void StartLoading() {

    }

    public virtual void EndLoading() {

    }

    public virtual void Initiate() {

    }

    public virtual void Clear() {
        
    }
}
