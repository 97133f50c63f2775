using UnityEngine;

public static class ExQuaternion {
	/// <summary>Rotation q raised to a power: the same axis, the angle multiplied by power.</summary>
	public static Quaternion Pow(Quaternion q, float power) {
		float lengthV = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z);
		float length = Mathf.Sqrt(lengthV * lengthV + q.w * q.w);
		if (length < 1e-6f) return q;
		float scale = (float)System.Math.Pow(length, power);
		if (lengthV < 1e-6f) return new Quaternion(0, 0, 0, scale);
		float angle = Mathf.Atan2(lengthV, q.w) * power;
		float s = scale * Mathf.Sin(angle) / lengthV;
		return new Quaternion(q.x * s, q.y * s, q.z * s, scale * Mathf.Cos(angle));
	}
}
