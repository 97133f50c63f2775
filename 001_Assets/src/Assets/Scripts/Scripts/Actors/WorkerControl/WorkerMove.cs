/*
 * Moves a body along a list of world positions, one step per frame in a coroutine started by Run
 * and ended by Stop, turning the body toward each next point. Every point reached is reported
 * through NewIndexPath, and the end of the list through InTarget with -1.
 */
using UnityEngine;
using System.Collections;

public class WorkerMove : MonoBehaviour
{
	
    /*
     * Перемещение работника
    */

    private const float minAngleRotate = 5f;
    public float defaultSpeedRotate = 10f;
    public float defaultSpeedMove = 10f;
    public Quaternion defaultRotation = Quaternion.identity;
    private float speedRotate = 10f;
    private float speedMove = 10f;
    [SerializeField]
    private Transform body;
    [SerializeField]
    private Transform current;
    private const float minimumMagnitude = 0.1f;
    private const string MoveCoroutine = "Moving";
    
    private Vector3[] positions = new Vector3[0];
    private int countPositions = 0;
    private Vector3 currentPosition = Vector3.zero;
    private float magnitudeDistance;
    
    // самоанализ
    public bool isRun = false;
    private int indexPath = 0;
    
    // передвижение в сторону
    private Vector3 offsetPosition = Vector3.zero;
    
    // поворот
    private Vector3 targetPosition = Vector3.zero;
    private Vector3 temp = Vector3.zero;
    private Vector3 directionMove = Vector3.zero;
    private Quaternion targetRotation = Quaternion.identity;
    private Quaternion startRotation = Quaternion.identity;
    private float rotate = 0f;

	#region Communictation with worker
    public delegate void StateMove(int index);
    public event StateMove NewIndexPath;
    public event StateMove InTarget;
    public void Stop()
    {
        isRun = false;
        // StopCoroutine with a name only ends coroutines started with that name, which is how Run
        // starts Moving.
        StopCoroutine(MoveCoroutine);
    }
    public void Run(float _speedMove, float _speedRotate, Vector3[] _positions)
    {
        if (isRun) Stop();
        // A null list counts as empty, so Moving reports index 0 and then InTarget on its first
        // frame.
        countPositions = (_positions == null ? 0 : _positions.Length);
        speedMove = _speedMove;
        speedRotate = _speedRotate;
        positions = null;
        positions = _positions;
        StartCoroutine(MoveCoroutine, _positions);
    }

	#endregion
	#region Motion algorithm
    private IEnumerator Moving()
    {
        isRun = true;
        currentPosition = current.position;
        indexPath = 0;
        // A zero distance makes the first frame call NextIndexPath, which reports index 0 as
        // reached and heads for positions[1], so the first position acts as the start point.
        magnitudeDistance = 0f;
        do
        {
            // Distances ignore height, and a step that would pass the target is cut to land
            // exactly on it; within 0.1 units the next point is taken.
            if (magnitudeDistance > minimumMagnitude)
            {
                offsetPosition = directionMove * Time.deltaTime;
                if (offsetPosition.magnitude > magnitudeDistance)
                {
                    offsetPosition = targetPosition - currentPosition;
                }
                currentPosition = currentPosition + offsetPosition;
                current.position = currentPosition;
                temp = targetPosition - currentPosition;
                temp.y = 0f;
                magnitudeDistance = temp.magnitude;
            }
            else if (!NextIndexPath())
            {
                isRun = false;
                yield break;
            }
            //  разворот
            if (rotate < 1f)
            {
                rotate += Time.deltaTime * speedRotate;
                body.rotation = Quaternion.Lerp(startRotation, targetRotation, rotate);
            }
            
            yield return null;
        } while (isRun);
    }
    private bool NextIndexPath()
    {
        if (NewIndexPath != null)
        {
            NewIndexPath(indexPath);
        }
        indexPath++;
        if (indexPath >= countPositions)
        {
            if (InTarget != null)
            {
                InTarget(-1);
            }
            return false;
        }
        targetPosition = positions[indexPath];
        temp = targetPosition - currentPosition;
        temp.y = 0f;
        magnitudeDistance = temp.magnitude;
        temp = temp.normalized;
        // A purely vertical or zero step keeps the previous facing.
        if (temp != Vector3.zero)
        {
            targetRotation = Quaternion.LookRotation(temp);
        }
        startRotation = body.rotation;
        directionMove = temp * speedMove;
        // Turns of 5 degrees or less are skipped by starting rotate at 1.
        rotate = (Quaternion.Angle(startRotation, targetRotation) > minAngleRotate ? 0f : 1f);
        return true;
    }
	#endregion

}
