using UnityEngine;

/// <summary>Item kept in a gPul pool.</summary>
public interface IItemPul<T> {
	Transform GetTransform { get; }
	/// <summary>
	/// Set only: the pool switches the item on or off and cannot read the state back.
	/// </summary>
	bool Active { set; }
	void Reset();
	T Get();
}
