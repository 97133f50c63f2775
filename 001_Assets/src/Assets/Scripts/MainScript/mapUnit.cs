/*
 * Controls the hero marker on the global map. It restores its cell and location from save data,
 * walks a grid path cell by cell with turn and walk animations, and on arrival loads either a
 * battle or the location tied to the current map object. A single static Instance is registered
 * when save data is applied, and other code calls ToMoved on it. The walk runs in a coroutine
 * started by name; Teleport and ToMoved cut it off with StopAllCoroutines, and leaving the global
 * map ends it.
 */
using System.Collections;
using UnityEngine;

public class mapUnit : MonoBehaviour, _DataWorldObjects.StateData
{
    private const string AnimationIdle = "Idle";
    private const string AnimationMove = "Moved";
    /// <summary>
    /// These strings must match the coroutine method names exactly, because they are started
    /// through StartCoroutine(string).
    /// </summary>
    private const string MoveToTarget = "_MoveToPosition";
    private const string DefaultRotation = "_ToDefaultRotation";

    public int id = 62;
    public float speedMove = 5f;
    public float speedRotate = 2f;
    public float timeToDefaultRotate = 0.5f;

    int currentPoint;

    acCoverage place;

    _DataLocation.ListLocation location;

    private static mapUnit instance;

    private Transform cachedTransform;

    private Vector3[] listPositions;
    [SerializeField] pAnimation pAnim;

    private PathMove.DataPath pathMoved;

    /// <summary>
    /// The same 135-degree yaw that Initiate sets when the unit is restored.
    /// </summary>
    private static readonly Quaternion defaultRotation = Quaternion.Euler( 0, 135, 0 );

    public int GetID { get { return id; } }

    public int GetLocation { get { return (int)location; } }

    public string GetTag { get { return "HeroMap"; } }

    public string GetName { get { return "mapUnit"; } }

    public Transform GetTransform
    {
        get
        {
            if ( !cachedTransform )
            {
                cachedTransform = transform;
            }
            return cachedTransform;
        }
    }

    /// <summary>
    /// Runs only from the DataSaving setter, so Instance and place are set only once save data has
    /// been applied.
    /// </summary>
    void Initiate(_DataLocation.ListLocation _location, int _indexCell, string _tag)
    {
        Instance = this;
        cachedTransform = transform;
        currentPoint = _indexCell;
        cachedTransform.eulerAngles = new Vector3(0, 135, 0);

        location = _location;
        currentPoint = _indexCell;
        place = debugCoverage.GetCoverage(location);
    }

    public void ApplySaveData()
    {
    }

    public _DataWorldObjects.WorldObjectData DataSaving
    {
        get
        {
            return new _DataWorldObjects.WorldObjectData( currentPoint );
        }
        // Applying save data is what sets the unit up: indexLocation is cast back to ListLocation,
        // and index becomes the current cell.
        set
        {
            Initiate(
                (_DataLocation.ListLocation)value.indexLocation,
                value.index,
                "Untagged"
            );
        }
    }

    public static mapUnit Instance
    {
        get
        {
            return instance;
        }
        // Logs an error when a second unit registers, but still replaces the stored one, so the
        // last unit to load is the one used.
        set
        {
            if ( instance != null )
            {
                Debug.LogError( "Я знаю, что я не один" );
            }
            instance = value;
        }
    }

    public bool isAttacked;

    int saveCurrentCell;

    /// <summary>
    /// Cancels any walk, clears the path and snaps to the cell's position in the unit's own
    /// location coverage, facing the default direction.
    /// </summary>
    public void Teleport(int toPoint)
    {
        StopAllCoroutines();
        pathMoved = new PathMove.DataPath();
        currentPoint = toPoint;
        cachedTransform.position = place.positionCell( toPoint );
        cachedTransform.rotation = defaultRotation;
        pAnim.Play( AnimationIdle );
    }

    public void BreakAttacked()
    {
        isAttacked = false;
        SoundManager.StopSound( 42 );
        Teleport( saveCurrentCell );
    }

    /// <summary>
    /// Sound 42 loops until InTarget or BreakAttacked stops it. The current cell is saved so that
    /// BreakAttacked can teleport back; the goal is one less than the index debugCoverage returns
    /// for pos.
    /// </summary>
    public void Attacked(Vector3 pos)
    {
        SoundManager.StartSound( 41, false, SoundManager.SoundType.GameEvent );
        SoundManager.StartSound( 42, true, SoundManager.SoundType.GameEvent );
        isAttacked = true;
        saveCurrentCell = currentPoint;
        ToMoved(debugCoverage.IndexCell(pos)-1);
    }

    private void InTarget()
    {
        pAnim.Play( AnimationIdle );
        SoundManager.StopSound( 42 );

        // When the unit was attacked, arrival starts the battle stored on the current map flag.
        // Otherwise the flag is cleared and the current map object's location is loaded.
        if ( isAttacked )
        {
            isAttacked = false;
            Manager.Load(
                _DataLocation.TypeLocation.Battle,
                globalMapFlag.Instance.locationBattle
            );
            return;
        }
        globalMapFlag.Instance = null;
        Manager.Load(
            globalMapObject.current.typeLocationLoad,
            globalMapObject.current.locationLoad
        );
    }

    public void ToMoved(int point)
    {
        var moveProperty = debugCoverage.GetCoverage( _DataLocation.ListLocation.Map );
        // Paths are searched on the Map coverage here, while Teleport positions with the coverage
        // of the unit's own location.
        PathMove.DataPath data = ExtensionControlGrid.ExGrid.FindPath( currentPoint, point, moveProperty, false );

        // With a path length of 1 or less there is no walk: the unit is placed on point and
        // InTarget runs at once.
        if ( data.length > 1 )
        {
            StopAllCoroutines();

            // listPositions[i] matches pathMoved.points[i], so the coroutine's index addresses
            // both.
            listPositions = new Vector3[data.length];
            for ( int i = 0; i < data.length; i++ )
            {
                listPositions[i] = moveProperty.positionCell( data.points[i] );
            }
            pAnim.Play( AnimationMove );
            pathMoved = data;
            StartCoroutine( MoveToTarget );
            return;
        }

        Teleport( point );
        InTarget();
    }

    IEnumerator _ToDefaultRotation()
    {
        float t = 0;
        // t runs from 0 to 1 over timeToDefaultRotate seconds; with 0.5 the rate is 2 per second.
        float rate = 1f/timeToDefaultRotate;
        Quaternion startRotation = cachedTransform.rotation;
        while ( t < 1 )
        {
            yield return null;
            t += Time.deltaTime * rate;
            cachedTransform.rotation = Quaternion.Lerp( startRotation, defaultRotation, t );
        }

        pAnim.Play( AnimationIdle );
    }

    public IEnumerator _MoveToPosition()
    {
        const float valueStop = 0.1f;
        float valueSqrMgn = 0;

        int index = 0;

        Vector3 position = cachedTransform.position;

        Vector3 offsetPosition = Vector3.zero;
        Vector3 targetPosition = Vector3.zero;
        Vector3 directMoved = Vector3.zero;

        bool iMove = true;

        Vector3 targetDirection = (targetPosition - cachedTransform.position).normalized;
        targetDirection.y = 0;
        float t = 1f; // Угловый параметр

        Quaternion startRotation = cachedTransform.rotation;
        Quaternion targetRotation = Quaternion.identity;

        // Each frame it turns, steps toward the current target, or, once close enough, moves on to
        // the next path point. valueSqrMgn starts at 0, so the first pass moves on at once: point
        // 0 is the start cell and the first target is listPositions[1].
        while ( iMove )
        {
            // Leaving the global map ends the walk partway and turns to the default direction;
            // currentPoint keeps the last cell reached.
            if ( !GameWorld.isGlobalMap )
            {
                StartCoroutine( DefaultRotation );
                yield break;
            }

            if ( t < 1f )
            {
                t += Time.deltaTime * speedRotate;
                cachedTransform.rotation = Quaternion.Lerp( startRotation, targetRotation, t );
            }

            // valueStop is compared with a squared distance, so stepping stops within about 0.32
            // units of a target, and that remainder is not snapped away.
            if ( valueSqrMgn > valueStop )
            {
                // With speedMove 5 and a 0.02-second frame, the step is 0.1 units.
                offsetPosition = directMoved.normalized * speedMove * Time.deltaTime;

                // If the step would end farther from the target than the current distance, the
                // offset is cut to the exact remainder.
                if ( (targetPosition - ( position + offsetPosition )).sqrMagnitude > valueSqrMgn )
                {
                    offsetPosition = targetPosition - position;
                }

                // The offset is computed before the yield and applied after it, so each move uses
                // the previous frame's deltaTime.
                yield return null;
                position += offsetPosition;
                cachedTransform.position = position;
            }
            else
            {
                AtNewIndexPath( index );
                index++;

                if ( index >= listPositions.Length )
                {
                    // After the last point the unit turns to default, and InTarget loads the next
                    // location.
                    StartCoroutine( DefaultRotation );
                    iMove = false;
                    InTarget();
                    yield break;
                }

                // Направление взгляда к цели
                targetPosition = listPositions[index];

                directMoved = ( targetPosition - position ).normalized;
                directMoved.y = 0;
                targetRotation = Quaternion.LookRotation( directMoved );

                startRotation = cachedTransform.rotation;
                // Turns of 1 degree or less are skipped by setting t to 1; larger turns take about
                // half a second with the default speedRotate of 2.
                t = Quaternion.Angle( startRotation, targetRotation ) > 1 ? 0 : 1;
            }

            // Distance is measured on the horizontal plane, because y is zeroed.
            directMoved = targetPosition - position;
            directMoved.y = 0;
            valueSqrMgn  = directMoved.sqrMagnitude;
        }
    }

    private void AtNewIndexPath(int index)
    {
        // Keeps the cell in step with the walk, so DataSaving stores the last point reached.
        currentPoint = pathMoved.points[index];
    }

}
