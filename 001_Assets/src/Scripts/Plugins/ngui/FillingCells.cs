/*
 * Editor context-menu tool that rebuilds a grid of cell objects under Parent from prefabCell and
 * hands the new aGUICell array to an aGUIWindow.
 */
using UnityEngine;

public class FillingCells : MonoBehaviour {

	public GameObject prefabCell;
	public Transform Parent;
	public aGUIWindow storageCells;
	public int startId;
	public int startIdName;

	public int sizeX = 1;
	public int sizeY = 1;
	public float offsetX = 80;
	public float offsetY = 80;

	public string idName = "cell_";
	public string IDInput = string.Empty;

	[ContextMenu("Заполнить ячейками")]
	public void Filling()
	{
		int count = sizeX * sizeY;


		// clear cells
		while (Parent.childCount > 0)
		{
			// childCount drops at once only with DestroyImmediate; with a deferred Destroy this
			// loop would not end.
			DestroyImmediate(Parent.GetChild(0).gameObject);
		}

		aGUICell[] cells = new aGUICell[count];

		for (int i = 0; i < count; i++)
		{
			GameObject go = Instantiate(prefabCell);
			go.transform.parent = Parent;
			go.transform.localScale = prefabCell.transform.localScale;

			Vector3 pos = Vector3.zero;
			// Cells fill row by row: with sizeX 3 and offsets of 80, i = 4 lands at x 80, y -80.
			// sizeX must not be 0.
			pos.x = (i % sizeX) * offsetX;
			pos.y = -Mathf.FloorToInt(i / sizeX) * offsetY;	

			go.transform.localPosition = pos;

			// An entry stays null when the prefab has no aGUICell, and that null goes into the
			// window's array too.
			cells[i] = go.GetComponent<aGUICell>();
			if (cells[i] != null)
			{
				cells[i].colliderCell.name = IDInput + (i + startId);
			}

			go.name = idName + (i + startIdName);
		}

		// An assigned storageCells wins; otherwise an aGUIWindow on this object receives the
		// cells.
		if ((storageCells != null) || (gameObject.GetComponent<aGUIWindow>() != null))
		{
			if (storageCells == null) storageCells = gameObject.GetComponent<aGUIWindow>();
			storageCells.cells = null;
			storageCells.cells = cells;
		}
	}
}
