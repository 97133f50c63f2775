/*
 * Lays road tiles between buildings of the main location and keeps them pooled in static state.
 * addRoadCell reuses the tile at currentIndexCellRoad or creates one. UpdateLayingRoads rewinds
 * that cursor, re-checks every pair of buildings through placeSet.isCheckLayingRoad, then parks
 * unused pooled tiles at the origin. Loading clears the pool references and finishing the load
 * rebuilds the roads. Building changes are passed on to the main location's workers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainLocation : BaseLocation {

    public static Transform[] roadCells = new Transform[] { };
    private static ArrayList indexesRoadCells = new ArrayList();
    public static int currentIndexCellRoad = 0;

    private static GameObject[] _prefabRoadCell = new GameObject[2];
    private static Material[] _materialRoadCell = new Material[2];

    public static Transform parentRoads = null;

    #region Override methods

    /// <summary>
    /// Being static, this does not override BaseLocation.Clear, so a call through a BaseLocation
    /// reference runs the empty base method. It drops references only and destroys no tiles.
    /// </summary>
    public static void Clear() {
        roadCells = new Transform[] { };
        indexesRoadCells = new ArrayList();
        currentIndexCellRoad = 0;
    }

    public override void StartLoading() {
        Clear();
    }

    public override void EndLoading() {
        UpdateLayingRoads();
    }

    #endregion

    #region Roads
    public static List<Build> GetBuilds() {
        return gDataLocations.GetObjects<Build>();
    }

    public static void DeleteBuild(GameObject build) {
        gDataLocations.DeleteSavingObject(build.GetInterface<_DataWorldObjects.StateData>(), true);
        UpdateLayingRoads();
    }

    /// <summary>
    /// Passes the locked cells and perimeter of a new building to every main-location worker.
    /// </summary>
    public static void SetBuild(int[] lockcells, int[] perimetr) {
        List<WorkerBehavior> listWorkers = GameWorld.workers(_DataLocation.ListLocation.Main);
        int countWorkers = listWorkers.Count;
        while (countWorkers > 0) {
            listWorkers[--countWorkers].ChangedLocation(lockcells,perimetr);

        } //countWorkers
    }

    /// <summary>
    /// Loads the prefab and material per type on first use and caches them. The caches hold two
    /// entries, so only types 0 and 1 fit.
    /// </summary>
    static Material materialRoadCell(int type) {
        if (!_materialRoadCell[type]) {
            if (!_prefabRoadCell[type]) {

                _prefabRoadCell[type] = Resources.Load("Prefabs/Parts/cellRoad" + type, typeof(GameObject)) as GameObject;
            }
            _materialRoadCell[type] = _prefabRoadCell[type].GetComponent<Renderer>().sharedMaterial;
        }
        return _materialRoadCell[type];
    }
    static GameObject prefabRoadCell(int type) {
        if (!_prefabRoadCell[type]) {
            _prefabRoadCell[type] = (GameObject)Resources.Load("Prefabs/Parts/cellRoad" + type, typeof(GameObject));
            _materialRoadCell[type] = _prefabRoadCell[type].GetComponent<Renderer>().sharedMaterial;
        }
        return _prefabRoadCell[type];
    }

    /// <summary>
    /// The parent object is created once, and cells already used in this pass are ignored. A pooled
    /// tile is moved, and its material is swapped only when its name, which stores the type,
    /// differs. Otherwise a new tile is appended past the end or fills a null slot.
    /// </summary>
    public static void addRoadCell(int indexCell, int type) {
        if (!parentRoads) {
            parentRoads = new GameObject().transform;
            parentRoads.name = "connectedBuilds";
            parentRoads.tag = "BrameroDelete";
            gDataLocations.ToContainer(parentRoads, (int)_DataLocation.ListLocation.Main);
        }

        if (!indexesRoadCells.Contains(indexCell)) {
            indexesRoadCells.Add(indexCell);
            Vector3 position = debugCoverage.positionCell(_DataLocation.ListLocation.Main, indexCell);

            if (currentIndexCellRoad >= roadCells.Length || roadCells[currentIndexCellRoad] == null) {
                Transform newSquare = Creator.InstantiateGet<Transform>(prefabRoadCell(type), position);
                newSquare.parent = parentRoads;
                newSquare.gameObject.tag = "BrameroDelete";

                int newIndex = roadCells.Length;
                if (currentIndexCellRoad >= roadCells.Length)
                    System.Array.Resize<Transform>(ref roadCells, newIndex + 1);
                else newIndex = currentIndexCellRoad;
                roadCells[newIndex] = newSquare;
                newSquare.name = type.ToString();
            } else {
                roadCells[currentIndexCellRoad].position = position;
                if (!roadCells[currentIndexCellRoad].name.Equals(type.ToString())) {
                    roadCells[currentIndexCellRoad].name = type.ToString();
                    roadCells[currentIndexCellRoad].GetComponent<Renderer>().material = materialRoadCell(type);
                }
            }


            currentIndexCellRoad++;


        }    
    }

    /// <summary>
    /// Each unordered pair is checked once (j &gt; i), skipping destroyed buildings and matching
    /// instanceIds. Tiles from the cursor onward are moved to the origin instead of destroyed. With
    /// no buildings it returns before that, so existing tiles keep their positions.
    /// </summary>
    public static void UpdateLayingRoads() {
        indexesRoadCells = new ArrayList();
        currentIndexCellRoad = 0;

        List<Build> builds = GetBuilds();
        int countin = builds.Count;
        if (countin < 1) 
            return;
        for (int i = 0; i < countin; i++) {
            string idBoxI = builds[i].instanceId;
            for (int j = i + 1; j < countin; j++) {
                if (!builds[j] || idBoxI.Equals(builds[j].instanceId))
                    continue;

                builds[i].placeSet.isCheckLayingRoad(builds[j]);
            } //for j
        } //for i

        countin = roadCells.Length;
        if (countin < 1)
            return;
        for (int i = currentIndexCellRoad; i < countin; i++) {
            if (roadCells[i] != null) {
                roadCells[i].position = Vector3.zero;
            }
        }
    }
    #endregion

}
