/*
 * Moves a projectile in a straight line toward a point at a fixed speed, driven as a coroutine.
 * Run stores the speed and calls Apply to fix the start, direction and facing. It then advances
 * the position once per frame until the projectile reaches the target or would pass it, and
 * subclasses can read the isRun flag it sets. Delete removes the object after delayDestroy
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class BulletSimple : MonoBehaviour, IBullet
{
    public DirectFly directFly;

    /// <summary>
    /// This is compared with squared distance, so movement stops once within about 0.32 units of
    /// the target.
    /// </summary>
    private const float stoppedSqrMagnitude = 0.1f;
    private Vector3 offsetPosition = Vector3.zero;
    private Vector3 currentPosition = Vector3.zero;
    private Vector3 targetPosition = Vector3.zero;
    private Vector3 directionFly = Vector3.zero;

    private float currentSqrMagnitude, nextSqrMagnitude;
    public float delayDestroy = 0.7f;
    private float Speed = 140;

    protected Transform current, currentTarget;
    protected bool isRun;

    public enum DirectFly
    {
        Up, BackUp, Forward, BackForward
    }

    public GameObject Get => gameObject;

    public void Delete() => Destroy(gameObject, delayDestroy);

    /// <summary>
    /// The direction is normalized before it is scaled, so directionFly becomes a velocity of Speed
    /// units per second. Forward and BackUp keep the plain face-the-target rotation.
    /// </summary>
    void Apply(Vector3 targetPos)
    {
        current = transform;
        targetPosition = targetPos;

        currentPosition = current.position;

        directionFly = targetPosition - currentPosition;
        currentSqrMagnitude = directionFly.sqrMagnitude;
        directionFly = directionFly.normalized;

        Quaternion rot = Quaternion.LookRotation(directionFly);
        directionFly *= Speed;
        switch (directFly)
        {
            case DirectFly.BackForward:
                rot *= Quaternion.Euler(new Vector3(180, 0, 0));
                break;
            case DirectFly.Up:
                rot *= Quaternion.Euler(new Vector3(90, 0, 0));
                break;

        }
        current.rotation = rot;
    }

    public IEnumerator Run(Vector3 targetPos, float speed)
    {
        Speed = speed;
        Apply(targetPos);

        isRun = true;
        while (isRun)
        {
            yield return null;

            offsetPosition = directionFly * Time.deltaTime;
            nextSqrMagnitude = (targetPosition - (currentPosition + offsetPosition)).sqrMagnitude;

            // If the step would end farther from the target than the current position, the
            // projectile has passed it. The step is cut to land exactly on the target, and the
            // loop ends.
            if (nextSqrMagnitude > currentSqrMagnitude)
            {
                offsetPosition = targetPosition - currentPosition;
                isRun = false;
            }

            currentPosition += offsetPosition;
            current.position = currentPosition;

            currentSqrMagnitude = nextSqrMagnitude;
            if (currentSqrMagnitude < stoppedSqrMagnitude || !isRun)
            {
                isRun = false;
                yield break;
            }
        }

    }

    public IEnumerator Run(Transform target, float speed)
    {
        // The target's position is read once at the start, so later movement of the target is not
        // followed.
        yield return StartCoroutine(Run(target.position, speed));
    }
}
