/*
 * Static helpers that wrap Object.Instantiate, either casting the clone and fetching a component
 * from it or naming and tagging it, plus a counter that hands out increasing ids. The
 * InstantiateGet overloads and the naming overload cast the clone to GameObject, so they need a
 * GameObject prefab.
 */
using UnityEngine;

public static class Creator
{
	private static int mCounter = 0;
	/// <summary>
	/// Each read increments before returning, so the first id is 1, and reading the property in a
	/// log or a watch also uses up an id.
	/// </summary>
	public static int uniqId{ get { mCounter++; return mCounter; } }

	public static T InstantiateGet<T>(Object prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		return ((GameObject)Object.Instantiate(prefab, position, rotation)).GetComponent<T>();
	}

	public static T InstantiateGet<T>(Object prefab, Vector3 position) where T : Component
	{
		return InstantiateGet<T>( prefab, position, Quaternion.identity );
	}

	public static T InstantiateGet<T>(Object prefab) where T : Component
	{
		return ((GameObject)Object.Instantiate( prefab )).GetComponent<T>();
	}

    public static void Instantiate( Object prefab, Vector3 position, Quaternion rotation, string name, string tag )
     {
         GameObject obj = ( GameObject )Object.Instantiate( prefab , position, rotation );
         obj.name = name;
         obj.tag = tag;
     }

	// To find a component on a newly made object with a specific tag
	public static T InstantiateGet<T>(Object prefab, string tag) where T : Component
	{
		GameObject obj = (GameObject)Object.Instantiate(prefab);
		obj.tag = tag;
		return obj.GetComponent<T>();
	}

	// Interface
    public static T InstantiateGetInterface<T>( Object prefab, Vector3 position ) where T : class
    {
        var type = typeof( T );
        // GetComponent by Type is used because T is constrained only to class, so an interface can
        // be requested; a clone with no matching component yields null.
        GameObject obj = Instantiate<GameObject>( prefab, position, Quaternion.identity );
        return obj.GetComponent( type ) as T;
    }

	// Generic Instantiates
    public static T Instantiate<T>( Object prefab, Vector3 position ) where T : Object
    {
     	// The as cast returns null rather than throwing when the clone is not a T.
     	return Object.Instantiate( prefab, position, Quaternion.identity ) as T;
    }

    public static Object Instantiate( Object prefab, Vector3 position, Quaternion rotation )
    {
        return Object.Instantiate( prefab, position, rotation );
    }

    public static T Instantiate<T>( Object prefab, Vector3 position, Quaternion rotation ) where T : Object
    {
        return Object.Instantiate( prefab, position, rotation ) as T;
    }

	public static T Instantiate<T>( Object prefab ) where T : Object
	{
		return Object.Instantiate( prefab ) as T;
	}

}
