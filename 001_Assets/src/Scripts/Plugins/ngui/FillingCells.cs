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
		int a = sizeX * sizeY;


		// clear cells
		while (Parent.childCount > 0)
		{
			DestroyImmediate(Parent.GetChild(0).gameObject);
		}

		aGUICell[] temp = new aGUICell[a];

		for (int i = 0; i < a; i++)
		{
			GameObject go = Instantiate(prefabCell) as GameObject;
			go.transform.parent = Parent;
			go.transform.localScale = prefabCell.transform.localScale;

			Vector3 pos = Vector3.zero;
			pos.x = (float)(i % sizeX) * offsetX;
			pos.y = -Mathf.FloorToInt(i / sizeX) * offsetY;	

			go.transform.localPosition = pos;

			temp[i] = go.GetComponent<aGUICell>();
			if (temp[i] != null)
			{
				temp[i].colliderCell.name = IDInput + (i + startId);
			}

			go.name = idName + (i + startIdName);
		}

		if ((storageCells != null) || (gameObject.GetComponent<aGUIWindow>() != null))
		{
			if (storageCells == null) storageCells = gameObject.GetComponent<aGUIWindow>();
			storageCells.cells = null;
			storageCells.cells = temp;
		}
	}
}
