/*
 * Holds a location's cells as a row-major array of Width x Height and converts between cell
 * indices and world positions. Cell 0 sits at positionFirstCell; the column index grows along +x
 * and the row index along -z, both spaced by offsetCell. Status getters and setters address cells
 * by flat index or by a W x H rectangle, and the 2x2 helpers translate indices of a grid one
 * column narrower back to coverage indices.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Класс для отображения превентивной полосы проходимости
/// </summary>
[System.Serializable]
public class acCoverage
{
    public string name = "Location 1";
    public int countCell;
    public int Width = 100;
    public int Height = 100;
    public float sizeCell = 1.0f;
    public float offsetCell = 1.0f;
    public Vector3 positionFirstCell = Vector3.zero;
    public acCell[] cells;
    public float heightY = 50.0f;

    public acCoverage()
    {
    }

    /// <summary>
    /// Each acCell is cloned, so later status changes on the copy do not reach cov. countCell is
    /// set from Width * Height while the array length follows cov.cells.
    /// </summary>
    public acCoverage(acCoverage cov)
    {
        name = cov.name;
        Width = cov.Width;
        Height = cov.Height;
        positionFirstCell = cov.positionFirstCell;
        sizeCell = cov.sizeCell;
        offsetCell = cov.offsetCell;
        heightY = cov.heightY;
        cells = null;
        int max = cov.cells.Length;
        cells = new acCell[max];
        countCell = Width * Height;
        for (int i = 0; i < max; i++)
            cells[i] = new acCell(cov.cells[i]);
    }

    /// <summary>
    /// Возвращает список позиций в мировой системе координат
    /// </summary>
    /// <returns>Список позиций в мировой системе координат</returns>
    /// <param name="listPoints">Список точек, по которым нужно получить позиции.</param>
    public Vector3[] GetListPositions(int[] listPoints)
    {
        Vector3[] res = new Vector3[listPoints.Length];
        for (int i = 0; i < listPoints.Length; i++)
            res[i] = positionCell(listPoints[i]);
        return res;
    }

    /// <summary>
    /// Получить индекс ячейки по указанной позиции
    /// </summary>
    /// <param name="x">Позиция World.X.</param>
    /// <param name="z">Позиция World.Z.</param>
    public int IndexCell(float x, float z)
    {
        // Inverse of positionCell, with each axis rounded to the nearest cell; the result is not
        // clamped to the grid.
        return Width * Mathf.RoundToInt((positionFirstCell.z - z) / offsetCell) + Mathf.RoundToInt((x - positionFirstCell.x) / offsetCell);
    }

    #region Построение пути (новое)

    /// <summary>
    /// Все индексы ячеек, которые обозначены как ходовые
    /// </summary>
    public List<int> AllWalkCell()
    {
        List<int> res = new List<int>();
        int max = cells.Length;
        for (int i = 0; i < max; i++)
            if (cells[i].isWalk)
                res.Add(i);
        return res;
    }

    /// <summary>
    /// Returns the first index holding that status, or -1 when no cell has it.
    /// </summary>
    public int FindStatusCell(acCell.Status status)
    {
        int max = cells.Length;
        for (int i = 0; i < max; i++)
            if (cells[i].status == status)
                return i;
        return -1;
    }

    #endregion

    #region Геттеры для описательных статусов ячеек

    public bool GetStatusCell(int index, acCell.Status status)
    {
        return cells[index].status == status;
    }

    /// <summary>
    /// Walks a W x H rectangle whose top-left is index; after every W cells index jumps one
    /// coverage row. Example: Width 10, index 23, W 2, H 2 checks 23, 24, 33, 34 and stops at the
    /// first mismatch.
    /// </summary>
    public bool GetStatusPlace(int index, int W, int H, acCell.Status status)
    {
        int _x = 0;
        int max = W * H;
        for (int i = 0; i < max; i++)
        {
            if (cells[_x + index].status != status)
                return false;
            if (_x + 1 == W)
            {
                index += Width;
                _x = 0;
            }
            else
                _x++;
        }
        return true;
    }

    public void SetStatusPlace(int index, int W, int H, acCell.Status status)
    {
        int _x = 0;
        int max = W * H;
        for (int i = 0; i < max; i++)
        {
            // An out-of-range cell is logged and skipped, and the remaining cells are still set.
            try
            {
                cells[_x + index].status = status;
            }
            catch
            {
                Debug.LogError("При установке значения ячейки произошла ошибка " + status);
            }
            if (_x + 1 == W)
            {
                index += Width;
                _x = 0;
            }
            else
                _x++;
        }
    }

    public void SetStatusCell(int index, acCell.Status status)
    {
        cells[index].status = status;
    }

    #endregion

    #region Преоброзватели ячеек

    /// <summary>
    /// Maps an index in a grid Width-1 wide to the coverage index of the same column and row; each
    /// row adds one. Example: Width 5, index 5 is row 1, giving 6.
    /// </summary>
    public int indexInvertCell2x2(int index2x2)
    {
        int row = Mathf.FloorToInt(index2x2 / (Width - 1));
        return index2x2 + row;
    }

    /// <summary>
    /// Позиции ячейки
    /// </summary>
    /// <returns>The position.</returns>
    /// <param name="index">Index.</param>
    /// <param name="is2x2">If set to <c>true</c> is 2x2.</param>
    public Vector3 positionCell(int index, bool is2x2)
    {
        if (!is2x2)
            return positionCell(index);
        Vector3 pos = positionCell(indexInvertCell2x2(index));
        // Moves from the top-left cell to the centre of the 2x2 block: half a cell right and half
        // a cell toward -z.
        pos.x += offsetCell * 0.5f;
        pos.z -= offsetCell * 0.5f;
        return pos;
    }

    /// <summary>
    /// Позиции ячейки 1х1
    /// </summary>
    /// <returns>Позиция ячейки в мире.</returns>
    /// <param name="index">Индекс ячейки.</param>
    public Vector3 positionCell(int index)
    {
        Vector3 res = positionFirstCell;
        int _x = index % Width;
        int _y = Mathf.FloorToInt(index / Width);
        res.x += _x * offsetCell;
        res.z -= _y * offsetCell;
        return res;
    }

    #endregion
}
