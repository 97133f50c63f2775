/*
 * Keeps inactive components of type T parked under one persistent holder object, grouped into a
 * first-in-first-out queue per string key, so callers can reuse them instead of creating new ones.
 * Add creates the holder on first use, then disables, reparents and offsets each item it receives.
 * Get dequeues one item, re-enables and resets it, and detaches it. The static fields exist once
 * per closed type T, so each T has its own store, counters and holder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gPul<T> where T : Component
{
    static Dictionary<string, Queue<IItemPul<T>>> store =
        new Dictionary<string, Queue<IItemPul<T>>>();
        
    static bool _isInitiate = false;
    
    const int MaxCountItems = 100;
    
    static Transform placePul = null;
    
    static Vector3 positionStore = new Vector3( 10000, 10000, 10000 );
    
    static int countItems = 0;
    
    static int addItems = 0;
    
    public static void Initiate()
    {
        _isInitiate = true;
        placePul = new GameObject().transform;
        placePul.name = "_PulObjects";
        Object.DontDestroyOnLoad(placePul.gameObject);
    }
    
    public static void Add(string id, IItemPul<T> item)
    {
        if (!_isInitiate) Initiate();
        
        
        // The check runs before the increment, so items are destroyed only once 101 are already
        // parked. The count is shared across every key of this T.
        if (countItems > MaxCountItems)
        {
            Object.Destroy(item.GetTransform.gameObject);
            return;
        }
        
        addItems++;
        
        item.Active = false;
        item.GetTransform.parent = placePul;
        // Each parked item sits 10 units further along z. The third add since the pool last
        // emptied lands at local z 10030.
        item.GetTransform.localPosition = positionStore + new Vector3(0, 0, addItems * 10);
        
        countItems++;

        if (!store.ContainsKey(id))
        {
            Queue<IItemPul<T>> queue = new Queue<IItemPul<T>>();
            queue.Enqueue(item);
            store.Add(id, queue);
        }
        else
        {
            store[id].Enqueue(item);
        }
    }

    public static T Get(string id)
    {
        if (store.ContainsKey(id) && store[id].Count > 0)
        {
            IItemPul<T> item = store[id].Dequeue();
            
            item.Active = true;
            item.Reset();
            
            item.GetTransform.parent = null;
            countItems--;
            
            // Once nothing is parked, the offset sequence restarts from zero.
            if (countItems < 1) addItems = 0;
            
            return item.Get();
        }
        // Returns null when the key is unknown or its queue is empty.
        return null;
    }
}
