/*
 * Each frame, computes the heading from from to to in the XZ plane, in degrees, and logs it when
 * it shifts by more than 5.
 */
using UnityEngine;

public class AttackIco : MonoBehaviour 
{

	public Transform from;
	public Transform to;

	private float lastAngle = -1;

	void Update()
	{
		if (to != null && from != null)
		{
			float angle = Mathf.Atan2(to.position.x - from.position.x, to.position.z - from.position.z)*Mathf.Rad2Deg;
			if (Mathf.Abs(angle-lastAngle)>5)
			{
				lastAngle = angle;
				Debug.Log("Angle "+angle);
			}
		}
	}
}
