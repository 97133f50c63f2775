using UnityEngine;

// Base of the windows made of cells; FillingCells stores the created cells here.
public class aGUIWindow : MonoBehaviour {

	public aGUICell[] cells = new aGUICell[0];
}
