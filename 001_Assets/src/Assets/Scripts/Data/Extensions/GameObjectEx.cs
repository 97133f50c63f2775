using UnityEngine;

/// <summary>Extension methods on <see cref="GameObject" />.</summary>
public static class GameObjectEx {
	/// <summary>First component of the object that implements the interface T, or null.</summary>
	public static T GetInterface<T>(this GameObject go) where T : class {
		return go.GetComponent(typeof(T)) as T;
	}

	public static bool GetActive(this GameObject go) {
		return go.activeInHierarchy;
	}
}
