using UnityEngine;
using PathMove;

/// <summary>
/// Сетки ячеек всех локаций (coverages[(int)ListLocation]) и их привязка к миру.
/// Статические методы без локации работают с сеткой текущей локации (Manager.currentLocation).
/// </summary>
public class debugCoverage : MonoBehaviour
{
	public static debugCoverage Instance;
	/// <summary>
	/// Сетки локаций, индекс = (int)_DataLocation.ListLocation
	/// </summary>
	public acCoverage[] coverages = new acCoverage[0];
	/// <summary>
	/// Материалы ячеек по номеру acCell.Status (пустые берутся из Resources "Materials/<Status>")
	/// </summary>
	public Material[] materials = new Material[0];
	/// <summary>
	/// Исходные (чистые) сетки, снимаются при первом UpdateCoverages
	/// </summary>
	private acCoverage[] startCoverages;

	/// <summary>
	/// Место юнита в бою: одна ячейка или 2x2 (indexStart в пространстве 2x2)
	/// </summary>
	[System.Serializable]
	public struct PositionPlace
	{
		public bool is2x2;
		public int indexStart;

		public int W {
			get { return is2x2 ? 2 : 1; }
		}

		public int H {
			get { return is2x2 ? 2 : 1; }
		}
	}

	void Awake ()
	{
		Instance = this;
	}

	#region Сетки

	public static acCoverage GetCoverage (_DataLocation.ListLocation location)
	{
		return Instance.coverages [(int)location];
	}

	/// <summary>
	/// Сетка текущей локации (вне локации - сетка главной, индекс 0)
	/// </summary>
	private static acCoverage Current {
		get {
			int index = (int)Manager.currentLocation;
			acCoverage[] list = Instance.coverages;
			return list [index >= 0 && index < list.Length ? index : 0];
		}
	}

	public static int Width {
		get { return Current.Width; }
	}

	public static int Height {
		get { return Current.Height; }
	}

	public static float HeightYCoverage {
		get { return Current.heightY; }
	}

	/// <summary>
	/// false - все сетки возвращаются к исходному состоянию (загрузка профиля);
	/// true - к исходному возвращается только сетка текущей локации (бой), и её размеры передаются в MathBattle
	/// </summary>
	public static void UpdateCoverages (bool isBattle)
	{
		Instance.Restore (isBattle ? (int)Manager.currentLocation : -1);
		if (isBattle)
			MathBattle.UpdateValues (Width, Height);
	}

	private void Restore (int only)
	{
		if (startCoverages == null || startCoverages.Length != coverages.Length) {
			startCoverages = new acCoverage[coverages.Length];
			for (int i = 0; i < coverages.Length; i++)
				if (coverages [i] != null) {
					if (coverages [i].cells == null) {
						coverages [i].cells = new acCell[coverages [i].Width * coverages [i].Height];
						for (int j = 0; j < coverages [i].cells.Length; j++)
							coverages [i].cells [j] = new acCell ();
					}
					startCoverages [i] = new acCoverage (coverages [i]);
				}
		}
		for (int i = 0; i < coverages.Length; i++)
			if (coverages [i] != null && (only < 0 || only == i))
				for (int j = 0; j < coverages [i].cells.Length; j++)
					coverages [i].cells [j].status = startCoverages [i].cells [j].status;
	}

	/// <summary>
	/// Сетка 1x1 для поиска пути: grid[x, y] = AllowMark / DisallowMark
	/// </summary>
	public static int[,] GetGrid (acCoverage coverage)
	{
		int[,] grid = new int[coverage.Width, coverage.Height];
		for (int y = 0; y < coverage.Height; y++)
			for (int x = 0; x < coverage.Width; x++)
				grid [x, y] = coverage.cells [y * coverage.Width + x].label;
		return grid;
	}

	#endregion

	#region Ячейки и статусы

	public static acCell Cell (_DataLocation.ListLocation location, int index)
	{
		return GetCoverage (location).cells [index];
	}

	/// <summary>
	/// Статус ячейки текущей сетки (None вне сетки)
	/// </summary>
	public static acCell.Status GetStatusCell (int index)
	{
		acCoverage current = Current;
		if (index < 0 || index >= current.cells.Length)
			return acCell.Status.None;
		return current.cells [index].status;
	}

	/// <summary>
	/// Ячейка свободна либо входит в периметр постройки
	/// </summary>
	public static bool isDraggedCell (int index)
	{
		acCoverage current = Current;
		return index >= 0 && index < current.cells.Length && current.cells [index].isDragged;
	}

	/// <summary>
	/// Устанавливает статус всем ячейкам площадки width*height от start (левый верхний угол)
	/// </summary>
	/// <returns>Индексы ячеек площадки (вне сетки отбрасываются).</returns>
	public static int[] StatusPlace (_DataLocation.ListLocation location, acCell.Status status, int start, int width, int height)
	{
		acCoverage coverage = GetCoverage (location);
		System.Collections.Generic.List<int> res = new System.Collections.Generic.List<int> ();
		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
				AddCell (coverage, start, x, y, res);
		for (int i = 0; i < res.Count; i++)
			coverage.SetStatusCell (res [i], status);
		return res.ToArray ();
	}

	/// <summary>
	/// Устанавливает статус крайним ячейкам площадки width*height от start
	/// </summary>
	/// <returns>Индексы периметра по кругу: с левого верхнего угла вправо, вниз, влево, вверх.</returns>
	public static int[] StatusPerimetr (_DataLocation.ListLocation location, acCell.Status status, int start, int width, int height)
	{
		acCoverage coverage = GetCoverage (location);
		System.Collections.Generic.List<int> res = new System.Collections.Generic.List<int> ();
		for (int x = 0; x < width; x++)
			AddCell (coverage, start, x, 0, res);
		for (int y = 1; y < height; y++)
			AddCell (coverage, start, width - 1, y, res);
		if (height > 1)
			for (int x = width - 2; x >= 0; x--)
				AddCell (coverage, start, x, height - 1, res);
		if (width > 1)
			for (int y = height - 2; y > 0; y--)
				AddCell (coverage, start, 0, y, res);
		for (int i = 0; i < res.Count; i++)
			coverage.SetStatusCell (res [i], status);
		return res.ToArray ();
	}

	private static void AddCell (acCoverage coverage, int start, int x, int y, System.Collections.Generic.List<int> res)
	{
		int column = start % coverage.Width + x;
		int index = start + y * coverage.Width + x;
		if (start >= 0 && column < coverage.Width && index < coverage.cells.Length)
			res.Add (index);
	}

	/// <summary>
	/// Первая (построчно) свободная площадка placeW*placeH в области areaW*areaH от start
	/// </summary>
	/// <returns>Индекс левого верхнего угла площадки, -1 - нет места.</returns>
	public static int GetFreePlace (int start, int areaW, int areaH, int placeW, int placeH)
	{
		acCoverage current = Current;
		int W = current.Width;
		if (start < 0)
			start = 0;
		int startX = start % W;
		int startY = start / W;
		int endX = System.Math.Min (startX + areaW, W) - placeW;
		int endY = System.Math.Min (startY + areaH, current.cells.Length / W) - placeH;
		for (int y = startY; y <= endY; y++)
			for (int x = startX; x <= endX; x++) {
				bool free = true;
				for (int py = 0; py < placeH && free; py++)
					for (int px = 0; px < placeW && free; px++)
						free = current.cells [(y + py) * W + x + px].isFree;
				if (free)
					return y * W + x;
			}
		return -1;
	}

	#endregion

	#region Позиции и индексы

	public static Vector3 positionCell (int index)
	{
		return Current.positionCell (index);
	}

	public static Vector3 positionCell (int index, bool is2x2)
	{
		return Current.positionCell (index, is2x2);
	}

	public static Vector3 positionCell (_DataLocation.ListLocation location, int index)
	{
		return GetCoverage (location).positionCell (index);
	}

	public static int IndexCell (Vector3 position)
	{
		return Current.IndexCell (position.x, position.z);
	}

	public static int IndexCell (float x, float z)
	{
		return Current.IndexCell (x, z);
	}

	/// <summary>
	/// Позиции пути (индексы 1x1 или 2x2) в мире
	/// </summary>
	public static Vector3[] ToListPositions (DataPath path, bool is2x2)
	{
		acCoverage current = Current;
		Vector3[] res = new Vector3[path.length];
		for (int i = 0; i < path.length; i++)
			res [i] = current.positionCell (path.points [i], is2x2);
		return res;
	}

	/// <summary>
	/// Индекс 1x1 (левый верхний угол) -> индекс в пространстве 2x2
	/// </summary>
	public static int indexCell2x2 (int index)
	{
		return index - index / Width;
	}

	/// <summary>
	/// Индекс 2x2 -> индекс левой верхней ячейки 1x1
	/// </summary>
	public static int indexInvertCell2x2 (int index2x2)
	{
		return Current.indexInvertCell2x2 (index2x2);
	}

	/// <summary>
	/// Индекс 2x2 -> четыре ячейки 1x1
	/// </summary>
	public static int[] pointsInvertCell2x2 (int index2x2)
	{
		int start = indexInvertCell2x2 (index2x2);
		int W = Width;
		return new int[4] { start, start + 1, start + W, start + W + 1 };
	}

	#endregion

	#region Экран -> сетка

	/// <summary>
	/// Точка плоскости сетки (y = heightY) под курсором
	/// </summary>
	public static Vector3 WorldPosition ()
	{
		Vector3 point;
		return GroundPoint (Input.mousePosition, out point) ? point : Vector3.zero;
	}

	/// <summary>
	/// Индекс ячейки под экранной точкой, -1 - мимо сетки
	/// </summary>
	public static int InputIndexPoint (Vector3 screenPosition)
	{
		Vector3 point;
		if (!GroundPoint (screenPosition, out point))
			return -1;
		int x, y;
		return CellXY (point, out x, out y) ? y * Width + x : -1;
	}

	/// <summary>
	/// Индекс ячейки под экранной точкой, прижатый к краям сетки
	/// </summary>
	public static int indexVisibleArea (float screenX, float screenY)
	{
		Vector3 point;
		if (!GroundPoint (new Vector3 (screenX, screenY, 0f), out point))
			return 0;
		int x, y;
		CellXY (point, out x, out y);
		return System.Math.Clamp (y, 0, Height - 1) * Width + System.Math.Clamp (x, 0, Width - 1);
	}

	private static bool GroundPoint (Vector3 screenPosition, out Vector3 point)
	{
		point = Vector3.zero;
		Camera camera = Camera.main;
		if (camera == null)
			return false;
		Ray ray = camera.ScreenPointToRay (screenPosition);
		if (Mathf.Abs (ray.direction.y) < 0.0001f)
			return false;
		point = ray.GetPoint ((HeightYCoverage - ray.origin.y) / ray.direction.y);
		return true;
	}

	private static bool CellXY (Vector3 point, out int x, out int y)
	{
		acCoverage current = Current;
		x = Mathf.RoundToInt ((point.x - current.positionFirstCell.x) / current.offsetCell);
		y = Mathf.RoundToInt ((current.positionFirstCell.z - point.z) / current.offsetCell);
		return x >= 0 && y >= 0 && x < current.Width && y < current.Height;
	}

	#endregion

	#region Материалы

	public static Material GetMaterial (int status)
	{
		Material[] list = Instance.materials;
		if (status < 0)
			return null;
		if (status >= list.Length) {
			System.Array.Resize (ref list, status + 1);
			Instance.materials = list;
		}
		if (list [status] == null)
			list [status] = Resources.Load<Material> ("Materials/" + (acCell.Status)status);
		return list [status];
	}

	#endregion
}
