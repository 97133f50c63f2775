using UnityEngine;

/// <summary>
/// Используем для быстрого создания платформы.
/// </summary>
public class acTools
{
    /// <summary>
    /// Создает синхронными тайлами поле ширины*высоте. <!>ВНИМАНИЕ ПРИ ДИНАМИЧЕСКОМ ИЗМЕНЕНИИ SIZECELL ПРИДЕТСЯ ЗАНОВО ВЫЗЫВАТЬ ИЗ-ЗА ЧИСЛЕННЫХ КОЭФФИЦИЕНТОВ!<!>
    /// </summary>
    /// <returns>ссылки на созданные рендеры.</returns>
    /// <param name="width">ширина поля.</param>
    /// <param name="height">высота поля.</param>
    /// <param name="startPosition">начальная позиция, вершина поля (квадрата), относительно своего трансформа.</param>
    /// <param name="prefabCell">Ссылка на тайлы.</param>
    /// <param name="_parent">Ссылка на трансформ полотна (материнское поле).</param>
    public static UnityEngine.Renderer[] CreatePlace(int width, int height, UnityEngine.Vector3 startPosition, float sizeCell, UnityEngine.GameObject prefabCell, UnityEngine.Transform _parent)
    {
        // Null is returned when width or height is not positive. A tile without a Renderer leaves
        // null in its slot.
        GameObject[] cells = CreatePlace(width, height, startPosition, sizeCell, prefabCell, _parent,true);
        if (cells != null)
        {
            Renderer[] res = new Renderer[cells.Length];
            for (int i = 0; i < cells.Length; i++)
                res[i] = cells[i].GetComponent<Renderer>();
            return res;
        }
        else
            return null;
    }
    /// <summary>
    /// Создает синхронными тайлами поле ширины*высоте. <!>ВНИМАНИЕ ПРИ ДИНАМИЧЕСКОМ ИЗМЕНЕНИИ SIZECELL ПРИДЕТСЯ ЗАНОВО ВЫЗЫВАТЬ ИЗ-ЗА ЧИСЛЕННЫХ КОЭФФИЦИЕНТОВ!<!>
    /// </summary>
    /// <returns>ссылки на созданные тайлы.</returns>
    /// <param name="width">ширина поля.</param>
    /// <param name="height">высота поля.</param>
    /// <param name="startPosition">начальная позиция, вершина поля (квадрата), относительно своего трансформа.</param>
    /// <param name="prefabCell">Ссылка на тайлы.</param>
    /// <param name="_parent">Ссылка на трансформ полотна (материнское поле).</param>
    public static GameObject[] CreatePlace(int width, int height, UnityEngine.Vector3 startPosition, float sizeCell, UnityEngine.GameObject prefabCell, UnityEngine.Transform _parent, bool alignment)
    {
        if (width > 0 && height > 0)
        {
            int _width = width;
            int _height = height;
            Vector3 pos = startPosition;
            // The scale is set on the passed prefab object itself, so every clone takes it.
            prefabCell.transform.localScale = new Vector3(sizeCell, sizeCell, sizeCell);
            _parent.localPosition = Vector3.zero;
            int count = 0;

            // Tiles are created row by row, left to right, with rows going toward -z. Each tile is
            // named by its flat index.
            GameObject[] cells = new GameObject[_width * _height];
            while (_height > 0)
            {
                int tempWidth = _width;
                while (tempWidth > 0)
                {
                    tempWidth--;
                    // Tiles are placed at world positions from startPosition, and reparenting
                    // keeps that world position.
                    GameObject cell = Object.Instantiate(prefabCell, pos, Quaternion.identity);
                    cell.name = count.ToString();
                    cell.transform.parent = _parent;
                    //позиционирование
                    pos.x += sizeCell * 10f;
                    cells[count] = cell;
                    count++;
                }
                pos.x = startPosition.x;
                pos.z -= sizeCell * 10f;
                _height--;
            }
            if (alignment)
            {
                int X = Mathf.FloorToInt(width / 2);
                int Z = Mathf.FloorToInt(height / 2);
                // The parent is reset again, so the offset is absolute and repeated calls do not
                // accumulate.
                _parent.localPosition = Vector3.zero;
                Vector3 offset = Vector3.zero;
                // The shift puts the block centre on the parent origin. Width 3 at sizeCell 0.5
                // gives tiles at -5, 0 and 5; width 4 gives -7.5, -2.5, 2.5 and 7.5, after the
                // half-tile correction below.
                offset.x += X * sizeCell * 10;
                offset.z -= Z * sizeCell * 10;
                if (height % 2 == 0)
                    offset.z += sizeCell * 10 * 0.5f;
                if (width % 2 == 0)
                    offset.x -= sizeCell * 10 * 0.5f;
                _parent.localPosition -= offset;
            }
            return cells;
        }
        return null;
    }
}
