using System.Collections.Generic;
using UnityEngine;

public class acPlaceBuild : MonoBehaviour
{
    /// <summary>
    /// Визуализация ячеек
    /// </summary>
    public Renderer[] cells;
    /// <summary>
    /// Точка входа в площадку в perimetr
    /// </summary>
    public int enterIndex = 0;
    public bool LockPlaceCells;
    /// <summary>
    /// Опциональные ячейки (включая lock)
    /// </summary>
    public int[] allcells;
    /// <summary>
    /// Найденные последними lock-ячейки
    /// </summary>
    public int[] lockcells;
    /// <summary>
    /// Опциональные ячейки (не включая lock)
    /// </summary>		
    public int[] perimetr;
    public int typeRoadCell;
    public float sizeCell = 0.5f;
    public GameObject prefabCell;

    #region Внутреннее (отдельно блокируемое) расположение площади

    public int startIndexCoverage = 0;
    public int width = 3;
    public int height = 3;
    public int count = 1;
    public int centr = 0;

    #endregion

    //Для редактора
    public int saveStartIndex = -1;

    #region Lock статические ячейки

    /// <summary>
    /// Ячейки для lock цеха (постройки)
    /// </summary>
    public static HashSet<int> indexLock = new HashSet<int>();
    /// <summary>
    /// Ячейки для unlock цеха (постройки)
    /// </summary>
    public static HashSet<int> indexUnLock = new HashSet<int>();
    /// <summary>
    /// Plain Euclidean distance, the same value as Vector3.Distance.
    /// </summary>
    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 vectorDistance = new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        return Mathf.Sqrt(vectorDistance.x * vectorDistance.x + vectorDistance.y * vectorDistance.y + vectorDistance.z * vectorDistance.z);
    }

    /// <summary>
    /// Служит для проверки дорог, которые могут лежать где-то рядом. Если существующая дорога рядом - пройдет.
    /// </summary>
    /// <param name="cur">Данная постройка</param>
    public void isCheckLayingRoad(Build cur)
    {

        acPlaceBuild placeCur = cur.placeSet;
        // 100000 stands for "no candidate yet" when comparing index distances.
        int minDistance = 100000;
        int indexA = -1;
        int indexB = -1;
        // Perimeter pairs match when they are the same cell or exactly 5 units apart. The pair
        // whose index here is nearest enterIndex wins, and ties keep the first pair found.
        for (int a = 0; a < perimetr.Length; a++)
            for (int b = 0; b < placeCur.perimetr.Length; b++)
                if (perimetr[a] == placeCur.perimetr[b] || Mathf.Approximately(Distance(debugCoverage.positionCell(perimetr[a]), debugCoverage.positionCell(placeCur.perimetr[b])), 5f))
                {
                    int dist = Mathf.Abs(enterIndex - a);
                    if (dist < minDistance)
                    {
                        minDistance = dist;
                        indexA = a;
                        indexB = b;
                    }
                }
        //Если есть пересечения (индекс для A > -1)
        if (indexA > -1)
        {
            // The bounds are ordered so the loop runs upward whichever side of enterIndex the
            // match lies. Both ends are included.
            int start = indexA > enterIndex ? enterIndex : indexA;
            int end = indexA > enterIndex ? indexA : enterIndex;
            for (int i = start; i <= end; i++)
                MainLocation.addRoadCell(perimetr[i], typeRoadCell);

            start = indexB > placeCur.enterIndex ? placeCur.enterIndex : indexB;
            end = indexB > placeCur.enterIndex ? indexB : placeCur.enterIndex;
            for (int i = start; i <= end; i++)
                MainLocation.addRoadCell(placeCur.perimetr[i], placeCur.typeRoadCell);
        }

    }

    /// <summary>
    /// Индекс точки смены (начинает и заканчивает смену.)
    /// </summary>
    public int pointWorker
    {
        get
        {
            // Counts back height-1 cells from the end of the perimeter, so 16 cells with height 3
            // gives 14. Out-of-range results fall back to 0.
            int inperim = perimetr.Length - height + 1;
            if (inperim < 0 || inperim >= perimetr.Length)
                inperim = 0;
            return perimetr[inperim];
        }
    }

    /// <summary>
    /// Статическое количество Lock-ячеек
    /// </summary>
    public static int CountLockCells
    {
        get
        {
            return countLockCells;
        }
        set
        {
            countLockCells = value;
        }
    }
    private static int countLockCells = 0;
    #endregion


    /// <summary>
    /// Полностью перестроить видимую часть
    /// </summary>
    [ContextMenu("Обновить площадку")]
    public void Create()
    {

        if (width > 0 && height > 0)
        {
            count = width * height;
            // Middle row times width plus middle column: 3x3 gives 4 and 4x4 gives 10.
            centr = Mathf.FloorToInt(height / 2) * width + Mathf.FloorToInt(width / 2);

            for (int i = 0; i < cells.Length; i++)
                if (cells[i] != null)
                    DestroyImmediate(cells[i].gameObject);
            cells = null;

            // The local offset is cleared first, so tiles are laid out from the parent's resulting
            // world position.
            transform.localPosition = Vector3.zero;
            cells = acTools.CreatePlace(width, height, transform.position, sizeCell, prefabCell, transform);
        }
    }

    public bool Show
    {
        get
        {
            // Only the first tile is read, on the assumption that all tiles share one state.
            if (cells[0] != null)
                return cells[0].enabled;
            return false;
        }
        set
        {
            // It runs up to count, so count must match the length of cells, as Create keeps them.
            for (int i = 0; i < count; i++)
                if (cells[i] != null)
                    cells[i].enabled = value;
        }
    }

    /// <summary>
    /// Вычисление индекса старта
    /// </summary>
    /// <returns>Индекс старта.</returns>
    /// <param name="centrCoverage">Центр конфигурированного координатного поля.</param>
    /// <param name="centrPlace">Центр локации(площадки).</param>
    /// <param name="heightCoverage">Высота конфигурированного координатного поля.</param>
    /// <param name="widthPlace">Ширина локации(площадки).</param>
    /// <param name="heightPlace">Высота локации(площадки).</param>
    public static int IndexStartCorrelate(int centrCoverage, int centrPlace, int heightCoverage, int widthPlace, int heightPlace)
    {
        // Rows are stepped by heightCoverage. With centrCoverage 505, centrPlace 4, widthPlace 3
        // and heightCoverage 100, X and Y are 1, giving 404.
        int Y = Mathf.FloorToInt(centrPlace / widthPlace);
        int X = centrPlace % widthPlace;
        int res = centrCoverage;
        res -= X;
        res -= Y * heightCoverage;
        return res;
    }

    /// <summary>
    /// Сброс для будущих данных
    /// </summary>
    public static void Clear()
    {
        // Resets the static state shared by every instance.
        indexLock.Clear();
        indexUnLock.Clear();
        CountLockCells = 0;
    }
}
