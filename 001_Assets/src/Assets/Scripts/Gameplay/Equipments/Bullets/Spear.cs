/*
 * Projectile that spins a transform about its local Y axis, but only while the inherited flight is
 * running.
 */
using UnityEngine;

public class Spear : Bulletv1
{
    [SerializeField]
    private Transform transformRotate;
    public float speedRotate = 750.0f;
	
	void Update ()
	{
        if (!isRun) return;

        transformRotate.Rotate(0, speedRotate * Time.deltaTime, 0, Space.Self);

    }
}
