/*
 * Grid geometry and placement helpers for battle units. Cells are numbered row by row, so index i
 * is column i % Width and row i / Width, and every method reads the shared static Width and Height
 * set by UpdateValues. Reachability and pathfinding go through ExGrid, after the moving units' own
 * cells are freed with worldBattle.SetStatusPlace and before they are locked again. 2x2 units are
 * stored by an anchor index that is converted before distances or neighbours are taken.
 */
using UnityEngine;

using System.Collections.Generic;
using EntitiesDataBattle;
using ExtensionControlGrid;
using PathMove;

public static class MathBattle {

	/// <summary>
	/// With Width 10, index 23 is column 3, row 2.
	/// </summary>
	public static int Width  = 1; // задаётся в начале боя из коверейджа
	public static int Height = 1; // задаётся в начале боя из коверейджа

	/// <summary>
	/// Splits A into x and z, reuses the three-argument ValueMagnitude and takes the root: with
	/// Width 10, points 23 and 0 give 9 + 4 = 13, about 3.61.
	/// </summary>
	public static float Distance (int indexPointA, int indexPointB){
		int x = indexPointA % Width;
		int z = indexPointA / Width;
		return Mathf.Sqrt (ValueMagnitude (indexPointB, x, z));
	}

	/// <summary>
	/// Squared distance kept in integers so comparisons need no root; with Width 10, cells 23 (3,2)
	/// and 41 (1,4) give 4 + 4 = 8.
	/// </summary>
	public static int ValueMagnitude (int pointA, int pointB){
		int xFromA = pointA % Width;
		int zFromA = pointA / Width;

		int xB = pointB % Width;
		int zB = pointB / Width;

		return (xFromA - xB) * (xFromA - xB) + (zFromA - zB) * (zFromA - zB);
	}

	public static int ValueMagnitude (int point, int otherX, int otherY){
		int xFromA = point % Width;
		int zFromA = point / Width;

		return (otherX - xFromA) * (otherX - xFromA) + (otherY - zFromA) * (otherY - zFromA);
	}

	public static void DisplaySelfPoints (int[] points, bool clean){
		FieldCells.DisplayListCells (points, EntitiesCoverage.TypeCell.Place, clean);
	}

	public static void DisplaySelfPoints (this Unit unit, EntitiesCoverage.TypeCell type){
		FieldCells.DisplayListCells (unit.pointSelfPlace, type, false);
	}

	public static void DisplaySelfPoints (int[] points){
		FieldCells.DisplayListCells (points, EntitiesCoverage.TypeCell.Place, false);
	}

	public static void DisplaySelfPoints (List<int> points){
		FieldCells.DisplayListCells (points, EntitiesCoverage.TypeCell.Place, false);
	}

	/// <summary>
	/// Redraws reachable cells with clean set, then overlays the footprint the unit would take at
	/// indexPoint.
	/// </summary>
	public static void DisplaySelfPoints (this Unit unit, int indexPoint) {
		unit.DisplayReachablePoints (true);
		FieldCells.DisplayListCells (MathBattle.SelfPoints (indexPoint, unit), EntitiesCoverage.TypeCell.Place, false);
	}

	/// <summary>
	/// typeWarrior 0 skips only the main hero, 1 keeps non-enemies other than the main hero, 2
	/// keeps enemies only, and any other value keeps all. The HashSet holds a unit once even when
	/// several of its cells match.
	/// </summary>
	public static HashSet<Unit> GetListWarriorsFromPlacePoints (int[] placePoints, int typeWarrior = 0){
		HashSet<Unit> warriorsFromPlacePoints = new HashSet<Unit>();
		int lengthPlacePoints = placePoints.Length;
		foreach (var unit in worldBattle.livingWarriors) {
			if (typeWarrior == 0 && unit.MainHero)
				continue;
			if (typeWarrior == 1 && (unit.isEnemy || unit.MainHero))
				continue;
			if (typeWarrior == 2 && !unit.isEnemy)
				continue;

			for (int j = 0; j < lengthPlacePoints; j++){
				int[] unitPlacePoints = unit.pointSelfPlace;
				bool isOnPlace = false;
				foreach (var point in unitPlacePoints) {
					if (point == placePoints [j]){
						isOnPlace = true;
						break;
					}
				}
				if (isOnPlace)
					warriorsFromPlacePoints.Add (unit);
			}
		}
		return warriorsFromPlacePoints;
	}

	public static int[] SelfPoints (int indexPoint, Unit unit){
		return ExGrid.SelfPoints (indexPoint, Width, Height, unit.place.is2x2);
	}

	public static void DisplayReachablePoints (this Unit unit, bool clean){
		FieldCells.DisplayListCells (unit.ListReachableDisplayPoints (), EntitiesCoverage.TypeCell.Walk, clean);
	}

	/// <summary>
	/// Speed below 1 yields an empty list without touching the grid. The unit's own cells are freed
	/// for the search and locked after it, or its footprint would block its own start.
	/// </summary>
	public static void UpdateReachablePoints (this Unit unit, int speed){
		if (speed < 1) {
			unit.reachablePoints = new List<int> ();
			return;
		}

		worldBattle.SetStatusPlace (unit, acCell.Status.Free);

		unit.reachablePoints = ExGrid.ReachablePoints (unit.localIndexPoint, speed, worldBattle.Coverage, unit.place.is2x2, true, false);

		worldBattle.SetStatusPlace (unit, acCell.Status.Lock);
	}

	/// <summary>
	/// Maps an anchor index on a grid Width - 1 wide to the full grid by adding one per row passed:
	/// with Width 10, anchor 20 is row 20 / 9 = 2, giving 22. Width must exceed 1 or the integer
	/// division throws.
	/// </summary>
	public static int indexInvertCell2x2 (int index2x2){
		int cellMoveUp = Mathf.FloorToInt (index2x2 / (MathBattle.Width - 1));
		return index2x2 + cellMoveUp;
	}

	/// <summary>
	/// Returns a random Free neighbour, or -1 when there is none.
	/// </summary>
	public static int RandomNeighborFreePoint (this Unit unit){
		int unitIndexPoint = (unit.place.is2x2) ? indexInvertCell2x2 (unit.localIndexPoint) : unit.localIndexPoint;

		List<int> listNeighboringPoints = new List<int> (ExGrid.NeighboringPoints (unitIndexPoint, Width, Height, unit.place.is2x2));

		if (listNeighboringPoints.Count > 0) {
			List<int> listFreeNeighborPoints = listNeighboringPoints.FindAll ((x) => {
				if (worldBattle.Coverage.GetStatusCell (x, acCell.Status.Free))
					return true;
				return false;
			});
			listNeighboringPoints.Clear ();

			int count = listFreeNeighborPoints.Count;
			if (count > 0){
				int index = UnityEngine.Random.Range (0, count);
				return listFreeNeighborPoints [index];
			}
		}
		return -1;
	}

	public static int[] SelfPoints (this Unit unit){
		int unitIndexPoint = (unit.place.is2x2) ? indexInvertCell2x2 (unit.localIndexPoint) : unit.localIndexPoint;
		return SelfPoints (unitIndexPoint, unit);
	}

	/// <summary>
	/// Works on a copy, so unit.reachablePoints keeps the footprint cells; Remove drops only the
	/// first occurrence of each.
	/// </summary>
	public static List<int> ListReachableDisplayPoints (this Unit unit){
		int[] selfPoints = unit.pointSelfPlace;
		int lengthPoints = selfPoints.Length;
		List<int> reachablePoints = new List<int> (unit.reachablePoints);
		for (int i = 0; i < lengthPoints; i++) {
			reachablePoints.Remove (selfPoints[i]);
		}
		return reachablePoints;
	}

	public static int FindClosestPoint (Unit who, Unit target){
		return FindClosestPoint (who, target, who.reachablePoints, true);
	}
	
	/// <summary>
	/// For a 2x2 unit, tries footprints anchored at indexPoint - Width - 1, indexPoint - Width,
	/// indexPoint - 1 and indexPoint (Width 10, point 55: 44, 45, 54, 55) and returns the first
	/// whose four cells are all reachable and which differs from the current footprint. A 1x1 unit
	/// gets its single cell if that cell is reachable; otherwise null.
	/// </summary>
	public static int[] FindCorrectlySelfPlace (this Unit unit, int indexPoint){
		if (unit.place.is2x2) {
			int bottomIndex = indexPoint - Width - 1;
			int[] bottomIndeces = new int[4] {bottomIndex, bottomIndex + 1, bottomIndex + Width, bottomIndex + Width + 1};

			HashSet<int> setPoints = new HashSet<int> (unit.pointSelfPlace);

			for (int i = 0; i < 4; i++) {
				int[] selfPoints = ExtensionControlGrid.ExGrid.SelfPoints (bottomIndeces [i], Width, Height, true);
				if (selfPoints == null)
					continue;

				bool isCorrectly = true;
				for (int j = 0; j < 4; j++) {
					if (!unit.reachablePoints.Contains (selfPoints [j])){
						isCorrectly = false;
						break;
					}
				}
				if (isCorrectly && !setPoints.SetEquals (selfPoints))
					return selfPoints;
			}
			return null;
		}

		int[] selfSinglePoint = ExtensionControlGrid.ExGrid.SelfPoints (indexPoint, Width, Height, unit.place.is2x2);
		if (selfSinglePoint != null && unit.reachablePoints.Contains (selfSinglePoint [0]))
			return selfSinglePoint;
		return null;
	}
	
	/// <summary>
	/// Reachable cells are cut down to the target's neighbours and the nearest is taken. A 2x2
	/// mover then tries the four anchors around it, returning the first whose cells all lie in the
	/// uncut copy setAllReachablePoints. Returns -1 for an empty list, no reachable neighbour or no
	/// fitting footprint.
	/// </summary>
	public static int FindClosestNearbyPoint (Unit who, Unit target, List<int> _reachablePoints){
		if (_reachablePoints.Count < 1)
			return -1;
		
		HashSet<int> setReachablePoints = new HashSet<int> (_reachablePoints);
		HashSet<int> setAllReachablePoints = new HashSet<int> (_reachablePoints);
		HashSet<int> neighboringPoints = ExtensionControlGrid.ExGrid.NeighboringPoints (target.localIndexPoint, Width, Height, target.place.is2x2);
		
		setReachablePoints.IntersectWith (neighboringPoints);
		
		int count = setReachablePoints.Count;
		if (count > 0) {
			List<int> _selfReachablePoints = new List<int> (setReachablePoints);
			int closestPoint = FindClosestPoint (who, target, _selfReachablePoints, false);
			
			if (closestPoint > -1 && who.place.is2x2) {
				int bottomIndex = closestPoint - Width - 1;
				int[] bottomIndeces = new int[4] { bottomIndex, bottomIndex + 1, bottomIndex + Width, bottomIndex + Width + 1 };
				
				for (int i = 0; i < 4; i++) {
					int[] selfPoints = ExtensionControlGrid.ExGrid.SelfPoints (bottomIndeces [i], Width, Height, true);
					if (selfPoints == null)
						continue;
					
					bool isCorrectly = true;
					for (int j = 0; j < 4; j++) {
						if (!setAllReachablePoints.Contains (selfPoints [j])) {
							isCorrectly = false;
							break;
						}
					}
					if (isCorrectly)
						return bottomIndeces [i];
				}
				return -1;
			}
			return closestPoint;
		} else
			return -1;
	}

	public static int FindClosestNearbyPoint (Unit who, Unit target){
		return FindClosestNearbyPoint (who, target, who.reachablePoints);
	}
	
	/// <summary>
	/// Both units' cells are freed for the searches and relocked before returning, so a path may
	/// start and end on occupied cells; if no branch finds a route an empty DataPath comes back.
	/// </summary>
	public static DataPath FindPathTo (this Unit fromUnit, Unit targetUnit){
		
		bool fromUnit2X2   = fromUnit.myPlace2x2;
		bool targetUnit2X2 = targetUnit.myPlace2x2;
		
		DataPath path = new DataPath ();
		
		worldBattle.SetStatusPlace (fromUnit, acCell.Status.Free);
		worldBattle.SetStatusPlace (targetUnit, acCell.Status.Free);
		
		// одинаковый размер
		if ((!fromUnit2X2 && !targetUnit2X2) || (fromUnit2X2 && targetUnit2X2)) {
			path = ExGrid.FindPath (fromUnit.localIndexPoint, targetUnit.localIndexPoint, worldBattle.Coverage, fromUnit2X2);
			// The raw path ends on the target's cell; dropping the last point stops the mover
			// beside it.
			if (path.length > 0) {
				--path.length;
				System.Array.Resize (ref path.points, path.length);
			}
		// маленький атакует большого
		} else if (!fromUnit2X2 && targetUnit2X2){
			int[] targetPoints = targetUnit.pointSelfPlace;
			int maxLength = int.MaxValue;
			DataPath checkPath, findPath;
			checkPath = new DataPath ();
			findPath  = new DataPath ();
			// перебор всех возможных путей
			for (int i = 0; i < targetPoints.Length; i++){
				checkPath = ExGrid.FindPath (fromUnit.localIndexPoint, targetPoints [i], worldBattle.Coverage, fromUnit2X2);
				if (checkPath.length > 0 && checkPath.length < maxLength){
					maxLength = checkPath.length;
					findPath = checkPath;
				}
			}
			
			path = new DataPath ();
			if (findPath.length > 0) {
				--findPath.length;
				System.Array.Resize (ref findPath.points, findPath.length);
				path = findPath;
			}
		// большой атакует маленького
		} else if (fromUnit2X2 && !targetUnit2X2) {
			// 10000 works as no movement limit; the target's own cell is removed as a destination,
			// and the anchor found is already beside the target, so this path is not trimmed.
			List<int> reachablePoints = ExGrid.ReachablePoints (
				fromUnit.localIndexPoint, 10000, worldBattle.Coverage, fromUnit2X2, true, true);
			reachablePoints.Remove(targetUnit.localIndexPoint);
			
			int closestPoint = MathBattle.FindClosestNearbyPoint (fromUnit, targetUnit, reachablePoints);
			
			if (closestPoint > -1){
				closestPoint = debugCoverage.indexCell2x2 (closestPoint);
				path = ExGrid.FindPath (fromUnit.localIndexPoint, closestPoint, worldBattle.Coverage, fromUnit2X2);
			}
		}
		
		worldBattle.SetStatusPlace (fromUnit, acCell.Status.Lock);
		worldBattle.SetStatusPlace (targetUnit, acCell.Status.Lock);
		
		return path;
	}
	
	/// <summary>
	/// Nearest reachable cell to the target by squared distance, skipping the mover's own cell; -1
	/// for an empty list. With checkSelfPoints a multi-cell footprint must lie wholly in the list.
	/// Ties keep list order: with Width 10 and target 55, candidates 54 and 56 both score 1 and the
	/// earlier wins.
	/// </summary>
	private static int FindClosestPoint (Unit who, Unit target, List<int> reachablePoints, bool checkSelfPoints){
		int countReachablePoints = reachablePoints.Count;
		if (countReachablePoints < 1)
			return -1;
		
		int point = -1;
		int minDistance = int.MaxValue;
		
		bool who2x2 = who.place.is2x2;
		
		int targetPoint = target.place.is2x2 ? 
			debugCoverage.indexInvertCell2x2 (target.localIndexPoint) : 
				target.localIndexPoint;
		
		int thisPoint = who.place.is2x2 ? 
			debugCoverage.indexInvertCell2x2 (who.localIndexPoint) : 
				who.localIndexPoint;
		
		int targetX = targetPoint % Width;
		int targetZ = Mathf.FloorToInt (targetPoint / Width);
		
		for (int i = 0; i < countReachablePoints; i++){
			int pointReach = reachablePoints [i];
			
			if (thisPoint == pointReach)
				continue;
			
			if (checkSelfPoints) {
				int[] selfPoint = ExGrid.SelfPoints (pointReach, Width, Height, who2x2);
				if (selfPoint == null)
					continue;
				int selfLength = selfPoint.Length;
				
				if (selfLength > 1) {
					bool isCorrectly = true;
					for (int j = 0; j < selfLength; j++) {
						if (!reachablePoints.Contains (selfPoint[j])) {
							isCorrectly = false;
							break;
						}
					}
					if (!isCorrectly)
						continue;
				}
			}
			
			int xR = pointReach % Width;
			int zR = Mathf.FloorToInt (pointReach / Width);
			
			int dis = (targetX - xR) * (targetX - xR) + (targetZ - zR) * (targetZ - zR);
			
			if(dis < minDistance){
				minDistance = dis;
				point = pointReach;
			}
		}
		return point;
	}

	/// <summary>
	/// A null footprint counts as not neighbouring.
	/// </summary>
	public static bool AreNeighbors (int[] selfPoints, HashSet<int> neighboringPoints){
		if (selfPoints != null){
			foreach (var i in selfPoints) {
				if (neighboringPoints.Contains (i))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Call before any other method; indices computed under another Width decode to different
	/// cells.
	/// </summary>
	public static void UpdateValues (int _Width, int _Height){
		MathBattle.Width = _Width;
		MathBattle.Height = _Height;
	}
}
