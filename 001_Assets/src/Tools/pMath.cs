/*
 * Wraps Mathf.Atan2, returning the angle in degrees, from -180 to 180.
 */
using UnityEngine;

public static class pMath 
{
	public static float Angle(float y, float x)
	{
		return Mathf.Atan2(y, x)*Mathf.Rad2Deg;
	}
}
