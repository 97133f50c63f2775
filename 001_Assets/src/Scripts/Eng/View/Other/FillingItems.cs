/*
 * Builds a grid of prefab copies under a root transform and returns them as an array whose order
 * and names depend on the fill direction. All existing children of the root are destroyed first,
 * so each call rebuilds the grid from scratch. Rows run downwards on negative y, and columns run
 * rightwards on positive x.
 */
using UnityEngine;

[System.Serializable]
public class FillingItems : MonoBehaviour
{
    /// <summary>
    /// Only leftToright and topTobottom have their own branch; rightToleft and bottomTotop both lay
    /// items out row by row and store them in reversed array order.
    /// </summary>
    public enum fillingType
    {
        leftToright,
        rightToleft,
        topTobottom,
        bottomTotop
    }

    public fillingType type = fillingType.rightToleft;

   [SerializeField]
   private GameObject prefabItem;

   [SerializeField]
	private Transform root;


    /// <summary>
    /// Added to the view index when a container names its views from idClick.
    /// </summary>
    public int idOffsetClick;

    /// <summary>
    /// Added to the array index when naming each item from idItem.
    /// </summary>
    public int idOffsetItemClick = 0;

    public int width = 1;

    public int heigth = 1;

    public float offsetX = 80;

    public float offsetY = 80;

    [SerializeField]
    private string idItem = "item_";
    public string idClick = "B_";

    public float scaleStart = 1f;

    [ContextMenu("Update Items")]
    public void _UpdateItems()
    {
        Filling();
    }

    /// <summary>
    /// Returns null without touching children when root is unset; otherwise returns width*heigth
    /// items, so a zero size yields an empty array.
    /// </summary>
    public GameObject[] Filling()
	{
		if(!root)
		{
			Debug.LogError("Not defined root  store items");
            return null;
		}
        int count = width*heigth;
		// DestroyImmediate removes a child at once, so childCount shrinks and the loop ends.
		while(root.childCount > 0)
		{
			DestroyImmediate(root.GetChild(0).gameObject);
		}
        GameObject[] listItems = new GameObject[count];

        int offsetIndex = 0;

        Vector3 position = Vector3.zero;

        // The prefab's scale multiplied by scaleStart is given to every copy.
        Vector3 scale = prefabItem.transform.localScale * scaleStart;

        for (; offsetIndex < count; offsetIndex++)
        {
            GameObject item =Instantiate(prefabItem);
            item.transform.parent = root;
            item.transform.localScale = scale;

            position = Vector3.zero;

            if (type == fillingType.leftToright)
            {
                // Row-major placement: with width 3 and 80-unit offsets, index 4 sits at x 80, y
                // -80.
                position.x = ((offsetIndex) % width) * offsetX;
                position.y = -Mathf.FloorToInt((offsetIndex) / width) * offsetY;
                listItems[offsetIndex] = item;

                item.name = idItem + (idOffsetItemClick + offsetIndex).ToString();
            }
            else
                if (type == fillingType.topTobottom)
                {
                    // Column-major placement: with heigth 2, index 3 sits in column 1, row 1.
                    position.x = ((offsetIndex) / heigth) * offsetX;
                    position.y = -Mathf.FloorToInt((offsetIndex) % heigth) * offsetY;
                    listItems[offsetIndex] = item;

                    item.name = idItem + (idOffsetItemClick + offsetIndex).ToString();
                }
                else
                    {
                        position.x = ((offsetIndex) % width) * offsetX;

                        position.y = -Mathf.FloorToInt((offsetIndex) / width) * offsetY;

                        // Reverses the slot: with 6 items, the first one created fills slot 5 and
                        // is named with 5 plus idOffsetItemClick.
                        int offsetData = (count - (offsetIndex+(1)));

                        listItems[offsetData] = item;

                        item.name = idItem + (idOffsetItemClick + offsetData).ToString();
                    }

            item.transform.localPosition =position;

        }

        return listItems;
	}
}
