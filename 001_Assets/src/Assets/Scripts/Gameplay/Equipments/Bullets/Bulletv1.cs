/*
 * Flies a projectile toward a point as a per-frame coroutine, optionally on a curved path. Apply
 * picks a curve profile by distance, aims the initial facing above the target, and stores the
 * squared distance. Run then steps along the current facing each frame and snaps to the target on
 * overshoot. While curving, it also turns the facing a little toward the target each frame. Delete
 * schedules removal and may spawn a hit effect at the last position.
 */
using System.Collections;
using UnityEngine;

public class Bulletv1 : MonoBehaviour, IBullet
{
    [System.Serializable]
    class CurveFly
    {
        public float minDistance = 50, maxDistance = 60, valueMaxCurve = 3, valueSpeedFall = 2;
    }
    [SerializeField, HideInInspector]
    private CurveFly[] dataCurveFly = new CurveFly[5];


    private const float stopValueMgn = 0.1f;
    protected Transform current;
    private float currentValueMgn;
    private float nextValueMgn;
    private bool isCurveFly;
    protected bool isRun;
    private float speed = 140.0f;
    private Vector3 offsetPosition = Vector3.zero;
    private Vector3 currentPosition = Vector3.zero;
    private Vector3 targetPosition = Vector3.zero;
    private Vector3 directionFly = Vector3.zero;

    private float angle;
    private float maxAngle_;
    public float delayDestroy = 0.7f;
    public GameObject FXDelete;
    public float timeLifeFXDelete = 1.0f;
    public float _minimumDistanceCurve = 30;
    private float _valueMaxCurve = 3.0f, _valueSpeedFall = 1.25f;
    public GameObject Get => gameObject;

    void Apply(Vector3 _targetPosition)
    {
        current = transform;
        targetPosition = _targetPosition;
        currentPosition = current.position;
        float targetY = targetPosition.y;
        // The aim height defaults to the target's own height, so with no matching band the
        // projectile faces straight at the target.
        _valueMaxCurve = targetY;


        float distanceCurve = Vector3.Distance(targetPosition, currentPosition);
        if (distanceCurve > _minimumDistanceCurve)
        {
            for (int i = 0; i < dataCurveFly.Length; i++)
            {
                if (distanceCurve >= dataCurveFly[i].minDistance && distanceCurve < dataCurveFly[i].maxDistance)
                {
                    _valueSpeedFall = dataCurveFly[i].valueSpeedFall;
                    _valueMaxCurve = dataCurveFly[i].valueMaxCurve;

                    isCurveFly = true;
                    break;
                }
            }


        }

        // The Y change only shapes the initial facing and is undone below. For example, a target
        // at height 0 in a band with valueMaxCurve 3 makes the projectile start aimed at a point 3
        // units up.
        targetPosition.y = _valueMaxCurve;
        Quaternion rotation = Quaternion.LookRotation((targetPosition - currentPosition).normalized);

        targetPosition.y = targetY;
        directionFly = targetPosition - currentPosition;
        currentValueMgn = directionFly.sqrMagnitude;
        current.rotation = rotation;
    }

    public IEnumerator Run(Vector3 targetPos, float speed)
    {
        this.speed = speed;

        Apply(targetPos);
        isRun = true;
        while (isRun)
        {
            yield return null;

            // Movement follows the facing rather than directionFly, so the turning below is what
            // bends the path back toward the target.
            offsetPosition = current.forward * this.speed * Time.deltaTime;
            nextValueMgn = (targetPosition - (currentPosition + offsetPosition)).sqrMagnitude;

            // A step that would end farther from the target means it was passed, so the step lands
            // exactly on the target and the loop stops.
            if (nextValueMgn > currentValueMgn)
            {
                offsetPosition = targetPosition - currentPosition;
                isRun = false;
            }

            currentPosition += offsetPosition;
            current.position = currentPosition;

            currentValueMgn = nextValueMgn;

            if (currentValueMgn < stopValueMgn || !isRun)
            {
                isRun = false;
                yield break;
            }


            // Vector3.Angle returns degrees, so the facing turns at most _valueSpeedFall degrees
            // per second. The Slerp fraction maxAngle_/angle caps each frame's turn at maxAngle_.
            // With a value of 2 and a deltaTime of 0.02, that is 0.04 degrees a frame.
            if (isCurveFly)
            {
                directionFly = targetPosition - currentPosition;
                maxAngle_ = _valueSpeedFall * Time.deltaTime;

                angle = Vector3.Angle(current.forward, directionFly);
                if (angle > maxAngle_)
                {
                    current.forward = Vector3.Slerp(current.forward, directionFly.normalized, maxAngle_ / angle);
                }
            }

        }
    }

    public IEnumerator Run(Transform target, float speed)
    {
        // The target's position is sampled once, so a moving target is not tracked.
        yield return StartCoroutine(Run(target.position, speed));
    }

    public void Delete()
    {
        // The effect instance is tagged "Delete" and removed after timeLifeFXDelete seconds,
        // separately from the projectile's own delay.
        Destroy(gameObject, delayDestroy);

        if (FXDelete != null)
        {
            GameObject fxHitBullet = Creator.Instantiate<GameObject>(FXDelete, current.position);
            fxHitBullet.tag = "Delete";
            Destroy(fxHitBullet, timeLifeFXDelete);
        }
    }
}
