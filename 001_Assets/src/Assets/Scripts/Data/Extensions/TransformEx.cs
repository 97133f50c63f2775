using UnityEngine;

/// <summary>
/// A holder class that contains extension methods to get and set properties on the Unity <see cref="Transform" />.
/// </summary>
public static class TransformEx
{
    /// <summary>
    /// Set the <c>x</c> of a transforms position.
    /// </summary>
    /// <param name="inTrans">The transform to set the x position of.</param>
    /// <param name="x">The value to set the x position to.</param>
    /// <seealso cref="VectorEx.SetX(Vector3, float)"/>
    public static void SetX(this Transform inTrans, float x)
    {
        // Transform.position returns a Vector3 copy, so one component cannot be assigned in place
        // and the changed copy has to be written back. This sets world position, and Unity
        // recomputes localPosition from the parent.
        inTrans.position = inTrans.position.SetX(x);
    }

    /// <summary>
    /// Set the <c>y</c> of a transforms position.
    /// </summary>
    /// <param name="inTrans">The transform to set the y position of.</param>
    /// <param name="y">The value to set the y position to.</param>
    /// <seealso cref="VectorEx.SetY(Vector3, float)"/>
    public static void SetY(this Transform inTrans, float y)
    {
        inTrans.position = inTrans.position.SetY(y);
    }

    /// <summary>
    /// Set the <c>z</c> of a transforms position.
    /// </summary>
    /// <param name="inTrans">The transform to set the z position of.</param>
    /// <param name="z">The value to set the z position to.</param>
    /// <seealso cref="VectorEx.SetZ(Vector3, float)"/>
    public static void SetZ(this Transform inTrans, float z)
    {
        inTrans.position = inTrans.position.SetZ(z);
    }

    /// <summary>
    /// Set the <c>x</c> of a transforms local position.
    /// </summary>
    /// <param name="inTrans">The transform to set the local position of.</param>
    /// <param name="x">The value to set the x position to.</param>
    /// <seealso cref="VectorEx.SetX(Vector3, float)"/>
    public static void SetLocalX(this Transform inTrans, float x)
    {
        // Relative to the parent; this equals the world position only when there is no parent.
        inTrans.localPosition = inTrans.localPosition.SetX(x);
    }

    /// <summary>
    /// Set the <c>y</c> of a transforms local position.
    /// </summary>
    /// <param name="inTrans">The transform to set the local position of.</param>
    /// <param name="y">The value to set the y position to.</param>
    /// <seealso cref="VectorEx.SetY(Vector3, float)"/>
    public static void SetLocalY(this Transform inTrans, float y)
    {
        inTrans.localPosition = inTrans.localPosition.SetY(y);
    }

    /// <summary>
    /// Set the <c>z</c> of a transforms local position.
    /// </summary>
    /// <param name="inTrans">The transform to set the local position of.</param>
    /// <param name="z">The value to set the z position to.</param>
    /// <seealso cref="VectorEx.SetZ(Vector3, float)"/>
    public static void SetLocalZ(this Transform inTrans, float z)
    {
        inTrans.localPosition = inTrans.localPosition.SetZ(z);
    }

    public static void SetScale(this Transform inTrans, float scale)
    {
        // SetValue overwrites all three components, so the current scale only supplies a vector to
        // fill. The result is uniform: 2 gives (2, 2, 2). LocalSetScale has the same effect and
        // also returns the transform.
        inTrans.localScale = inTrans.localScale.SetValue(scale);
    }

    /// <summary>
    /// Only computes a value; the transform does not move. For localPosition (1, 2, 3) and x = 2
    /// the result is (3, 2, 3).
    /// </summary>
    public static Vector3 GetOffsetLocalPosX(this Transform current, float x)
    {
        return current.localPosition.OffsetX(x);
    }

    public static Vector3 GetOffsetLocalPosY(this Transform current, float y)
    {
        return current.localPosition.OffsetY(y);
    }

    public static Vector3 GetOffsetLocalPosZ(this Transform current, float z)
    {
        return current.localPosition.OffsetZ(z);
    }

    public static Vector3 GetOffsetLocalPos(this Transform current, float x, float y, float z)
    {
        // Forwards to the Vector3 overload, so both forms give the same result.
        return current.GetOffsetLocalPos(new Vector3(x, y, z));
    }

    public static Vector3 GetOffsetLocalPos(this Transform current, Vector3 offset)
    {
        return current.localPosition + offset;
    }

    /// <summary>
    /// World-space counterpart of GetOffsetLocalPosX. The offset is added along the world axis, not
    /// along the object's rotated axis.
    /// </summary>
    public static Vector3 GetOffsetPosX(this Transform current, float x)
    {
        return current.position.OffsetX(x);
    }

    public static Vector3 GetOffsetPosY(this Transform current, float y)
    {
        return current.position.OffsetY(y);
    }

    public static Vector3 GetOffsetPosZ(this Transform current, float z)
    {
        return current.position.OffsetZ(z);
    }

    public static Vector3 GetOffsetPos(this Transform current, float x, float y, float z)
    {
        return current.GetOffsetPos(new Vector3(x, y, z));
    }

    public static Vector3 GetOffsetPos(this Transform current, Vector3 offset)
    {
        return current.position + offset;
    }

    /// <summary>
    /// Set the scale using only one value.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="val">The value to set the scale to.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetScale(this Transform current, float val)
    {
        // Returns the same transform so calls can be chained, as in
        // t.LocalSetScale(1).LocalSetY(0).
        current.localScale = new Vector3(val, val, val);
        return current;
    }

    /// <summary>
    /// Set the y component of the local euler angles.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="y">The value to set.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetRotateY(this Transform current, float y)
    {
        // x and z come from Unity's euler view of the stored rotation. They may read back as
        // equivalent angles, such as 270 rather than -90, and are written back in that form.
        current.localEulerAngles = current.localEulerAngles.SetY(y);
        return current;
    }

    /// <summary>
    /// Set the z component of the local euler angles.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="z">The value to set.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetRotateZ(this Transform current, float z)
    {
        current.localEulerAngles = current.localEulerAngles.SetZ(z);
        return current;
    }

    /// <summary>
    /// Set the x component of the local position.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="x">The value to set.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetX(this Transform current, float x)
    {
        // Same effect as SetLocalX, but returns the transform for chaining.
        current.localPosition = current.localPosition.SetX(x);
        return current;
    }

    /// <summary>
    /// Set the y component of the local position.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="y">The value to set.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetY(this Transform current, float y)
    {
        current.localPosition = current.localPosition.SetY(y);
        return current;
    }

    /// <summary>
    /// Set the z component of the local position.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="z">The value to set.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetZ(this Transform current, float z)
    {
        current.localPosition = current.localPosition.SetZ(z);
        return current;
    }

    /// <summary>
    /// Offset the x component of the local transform position by a value.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="x">The value to offset by.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetOffsetX(this Transform current, float x)
    {
        // Adds to the current value, so repeated calls accumulate: two calls with 0.5 move the
        // transform by 1.
        current.localPosition = current.localPosition.OffsetX(x);
        return current;
    }

    /// <summary>
    /// Offset the y component of the local transform position by a value.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="y">The value to offset by.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetOffsetY(this Transform current, float y)
    {
        current.localPosition = current.localPosition.OffsetY(y);
        return current;
    }

    /// <summary>
    /// Offset the z component of the local transform position by a value.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="z">The value to offset by.</param>
    /// <returns><c>this</c></returns>
    public static Transform LocalSetOffsetZ(this Transform current, float z)
    {
        current.localPosition = current.localPosition.OffsetZ(z);
        return current;
    }

    /// <summary>
    /// Offset the x component of the transform position by a value.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="x">The value to offset by.</param>
    /// <returns><c>this</c></returns>
    public static Transform SetOffsetX(this Transform current, float x)
    {
        // World-space offset; the parent's rotation does not affect the direction, and
        // localPosition is recomputed.
        current.position = current.position.OffsetX(x);
        return current;
    }

    /// <summary>
    /// Offset the y component of the transform position by a value.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="y">The value to offset by.</param>
    /// <returns><c>this</c></returns>
    public static Transform SetOffsetY(this Transform current, float y)
    {
        current.position = current.position.OffsetY(y);
        return current;
    }

    /// <summary>
    /// Offset the z component of the transform position by a value.
    /// </summary>
    /// <param name="current">The transform.</param>
    /// <param name="z">The value to offset by.</param>
    /// <returns><c>this</c></returns>
    public static Transform SetOffsetZ(this Transform current, float z)
    {
        current.position = current.position.OffsetZ(z);
        return current;
    }
}
