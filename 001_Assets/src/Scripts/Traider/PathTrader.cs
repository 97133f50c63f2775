/*
 * Marks a trader route from start to end. It registers in ManagerTrade.Pathes while enabled, and
 * positions is empty when either end is missing, which ManagerTrade skips.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// пути передвижения торговцев
/// </summary>
public class PathTrader : MonoBehaviour {

    [SerializeField]
    private Transform start;
    [SerializeField]
    private Transform end;

    public bool isFree = true;
    public Vector3[] positions
    {
        get { if (start != null && end != null) return new Vector3[] { start.position, end.position }; else return new Vector3[0]; }   
    }

    void OnDisable()
    {
        ManagerTrade.Pathes.Remove(this);
    }

    void OnEnable()
    {
        ManagerTrade.Pathes.Add(this);
    }
}
