using UnityEngine;

/// <summary>
/// A holder class that contains extension methods to get and set properties on the Unity <see cref="Vector3" />.
/// </summary>
public static class VectorEx
{
    /// <summary>
    /// Set the <c>x</c>, <c>y</c>, and <c>z</c> values of the <see cref="Vector3" /> to a value.
    /// </summary>
    /// <param name="position">The vector to use as the base for our new value.</param>
    /// <param name="value">The value to use for the coordinates.</param>
    /// <returns>A new vector with the values of <c>value</c> for <c>x</c>, <c>y</c>, <c>z</c>.</returns>
    public static Vector3 SetValue(this Vector3 position, float value)
    {
        // Vector3 is a struct passed by value, so these assignments change only the local copy and
        // callers must use the returned vector. For example, (1, 2, 3).SetValue(5) gives (5, 5,
        // 5).
        position.x = value;
        position.y = value;
        position.z = value;
        return position;
    }

    /// <summary>
    /// Sets the x of a <see cref="Vector3"/>
    /// </summary>
    /// <param name="position">The position.</param>
    /// <param name="x">The value to set x to.</param>
    /// <returns>A new vector with the value <c>value</c> for <c>x</c>.</returns>
    public static Vector3 SetX(this Vector3 position, float x)
    {
        // Only x changes, and y and z are carried over from the argument: (1, 2, 3).SetX(7) gives
        // (7, 2, 3).
        position.x = x;
        return position;
    }

    /// <summary>
    /// Sets the y of a <see cref="Vector3"/>
    /// </summary>
    /// <param name="position">The position.</param>
    /// <param name="y">The value to set y to.</param>
    /// <returns>A new vector with the value <c>value</c> for <c>y</c>.</returns>
    public static Vector3 SetY(this Vector3 position, float y)
    {
        position.y = y;
        return position;
    }

    /// <summary>
    /// Sets the z of a <see cref="Vector3"/>
    /// </summary>
    /// <param name="position">The position.</param>
    /// <param name="z">The value to set z to.</param>
    /// <returns>A new vector with the value <c>value</c> for <c>z</c>.</returns>
    public static Vector3 SetZ(this Vector3 position, float z)
    {
        position.z = z;
        return position;
    }

    /// <summary>
    /// Sets the x of a <see cref="Vector2"/>
    /// </summary>
    /// <param name="current">The position.</param>
    /// <param name="x">The value to set x to.</param>
    /// <returns>A new vector with the value <c>value</c> for <c>x</c>.</returns>
    public static Vector2 SetX(this Vector2 current, float x)
    {
        // For the same by-value reason as the Vector3 forms, the caller's Vector2 is left
        // unchanged.
        current.x = x;
        return current;
    }

    /// <summary>
    /// Sets the y of a <see cref="Vector2"/>
    /// </summary>
    /// <param name="current">The position.</param>
    /// <param name="y">The value to set y to.</param>
    /// <returns>A new vector with the value <c>value</c> for <c>y</c>.</returns>
    public static Vector2 SetY(this Vector2 current, float y)
    {
        current.y = y;
        return current;
    }

    /// <summary>
    /// Offsets the x of a <see cref="Vector2"/>
    /// </summary>
    /// <param name="current">The position.</param>
    /// <param name="x">The value to offset x to.</param>
    /// <returns>A new vector with the value <c>value</c> for <c>x</c>.</returns>
    public static Vector2 OffsetX(this Vector2 current, float x)
    {
        // Adds rather than assigns: (1, 2).OffsetX(3) gives (4, 2).
        current.x += x;
        return current;
    }

    /// <summary>
    /// Offsets the y of a <see cref="Vector2"/>
    /// </summary>
    /// <param name="current">The position.</param>
    /// <param name="y">The value to offset y to.</param>
    /// <returns>A new vector with the value <c>value</c> for <c>y</c>.</returns>
    public static Vector2 OffsetY(this Vector2 current, float y)
    {
        current.y += y;
        return current;
    }

    /// <summary>
    /// Offset x <see cref="Vector3"/>
    /// </summary>
    /// <param name="current">The position.</param>
    /// <param name="x">The value.</param>
    /// <returns><c>this</c></returns>
    public static Vector3 OffsetX(this Vector3 current, float x)
    {
        // Returns a modified copy and leaves the caller's vector as it was. (1, 2, 3).OffsetX(2)
        // gives (3, 2, 3).
        current.x += x;
        return current;
    }

    /// <summary>
    /// Offset y <see cref="Vector3"/>
    /// </summary>
    /// <param name="current">The position.</param>
    /// <param name="y">The value.</param>
    /// <returns><c>this</c></returns>
    public static Vector3 OffsetY(this Vector3 current, float y)
    {
        current.y += y;
        return current;
    }

    /// <summary>
    /// Offset z <see cref="Vector3"/>
    /// </summary>
    /// <param name="current">The position.</param>
    /// <param name="z">The value.</param>
    /// <returns><c>this</c></returns>
    public static Vector3 OffsetZ(this Vector3 current, float z)
    {
        // A negative z offsets in the opposite direction, and 0 returns the vector unchanged.
        current.z += z;
        return current;
    }

}
