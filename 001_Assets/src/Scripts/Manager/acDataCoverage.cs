/*
 * Scene singleton holding one Renderer per coverage cell and recolouring them from cell statuses
 * read through debugCoverage. Awake publishes the instance only when init_ is set; the static
 * Update, Clear and Reset forward to it and do nothing without one. rendererCells is indexed by
 * cell index and must hold at least count entries, which CollectData supplies by looking up
 * children named 0 to count-1.
 */
using System.Collections.Generic;
using UnityEngine;

public class acDataCoverage : MonoBehaviour
{
    public bool allowUpdate = false; // если флаг установлен true , страховочный таймер ( WorkObjBuildingPreview.Update()) вызывает обновления для объекта задания
    public static acDataCoverage Instance;
    public bool init_ = true;
    public int count = 10000;
    [HideInInspector]
    public List<Renderer> rendererCells = new List<Renderer>();
    public bool Show
    {
        set
        {
            // Null entries stand for cells without a renderer child and are skipped.
            for (int i = 0; i < count; i++)
                if (rendererCells[i] != null)
                    rendererCells[i].enabled = value;
        }
    }

    [ContextMenu("Спрятать")]
    public void editShow()
    {
        // Toggles all renderers to the opposite of cell 0's current state.
        Show = !rendererCells[0].enabled;
    }

    public static List<int> LockIndexCells = new List<int>();

    /// <summary>
    /// Обновить все покрытие с указанием номера статуса, начиная с которого следует отображать
    /// </summary>
    /// <param name="fromStatus">номер статуса, с которого следует отобразить все последующие статусы</param>
    public static void Update(int fromStatus)
    {
        if (Instance != null)
            Instance._Update(fromStatus);
    }

    void Start()
    {
    }

    /// <summary>
    /// Отчищает
    /// </summary>
    public static void Clear()
    {
        if (Instance != null)
            Instance._Clear();
    }

    /// <summary>
    /// Показать карту с текущими утсановками ячеек
    /// </summary>
    public static void Reset()
    {
        if (Instance != null)
            Instance._Reset();
    }

    public void _Clear()
    {
        Material clear = debugCoverage.GetMaterial((int)acCell.Status.Free);
        for (int i = 0; i < count; i++)
            if (rendererCells[i] != null)
                rendererCells[i].material = clear;
    }

    public void _Reset()
    {
        Material clear = debugCoverage.GetMaterial((int)acCell.Status.Free);
        // Lock cells keep their current material; every other cell is repainted with the Free
        // material.
        for (int i = 0; i < count; i++)
            if (rendererCells[i] != null && (int)debugCoverage.GetStatusCell(i) != (int)acCell.Status.Lock)
                rendererCells[i].material = clear;
    }

    void Awake()
    {
        if (init_)
            Instance = this;
    }

    public void _Update(int fromStatus)
    {
        for (int i = 0; i < count; i++)
            if (rendererCells[i] != null)
            {
                int status = (int)debugCoverage.GetStatusCell(i);
                // Only statuses above fromStatus are shown; with fromStatus 1 (Walk) that leaves
                // Lock, PlaceBuild and PerimetrBuild visible, and the rest have their renderer
                // disabled.
                if (status > fromStatus)
                {
                    rendererCells[i].material = debugCoverage.GetMaterial(status);
                    rendererCells[i].enabled = true;
                    rendererCells[i].gameObject.SetActive(true);
                }
                else
                    rendererCells[i].enabled = false;
            }

    }

    public static bool ShowLockCells
    {
        set
        {
            // Uses Instance directly, so an instance must exist; it toggles whole GameObjects,
            // unlike Show, which toggles renderers.
            int count = LockIndexCells.Count;
            for (int i = 0; i < count; i++)
                Instance.rendererCells[LockIndexCells[i]].gameObject.SetActive(value);
        }
    }

    [ContextMenu("Сместить")]
    public void Offset()
    {
        // Shifts each cell 5000 units along local x.
        for (int i = 0; i < count; i++)
            if (rendererCells[i] != null)
                rendererCells[i].transform.localPosition = new Vector3(rendererCells[i].transform.localPosition.x + 5000, rendererCells[i].transform.localPosition.y, rendererCells[i].transform.localPosition.z);
    }

    [ContextMenu("Собрать данные")]
    public void CollectData()
    {
        for (int i = 0; i < count; i++)
        {
            // A missing child keeps a null slot so list positions stay equal to cell indices.
            // Entries are appended, so a second run adds count more, and only the first count are
            // read.
            Transform _tr = transform.FindChild(i.ToString());
            if (_tr != null)
                rendererCells.Add(_tr.GetComponent<Renderer>());
            else
                rendererCells.Add(null);
        }

    }
}
