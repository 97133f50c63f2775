/*
 * Projectile that spins a child transform about its local X axis, but only while the inherited
 * flight is running.
 */
using UnityEngine;

public class AxeWar : Bulletv1
{
	[SerializeField]
    private Transform transformRotate;
    [SerializeField]
    private float speedRotate = -750.0f;
	
	void Update ()
	{
        if (!isRun) return;

        transformRotate.Rotate(speedRotate * Time.deltaTime, 0, 0, Space.Self);
    }
}
