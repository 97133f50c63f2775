using UnityEngine;

// Cell of a cell window (filled by FillingCells): its collider's name is the input id of the cell.
public class aGUICell : MonoBehaviour {

	public Collider colliderCell;
}
