/*
 * Marks this object's globalMapObject as unlocked when the scene starts.
 */
using UnityEngine;

public class BrameroCaVE : MonoBehaviour
{
	void Start()
	{
		GetComponent<globalMapObject>().isUnLock = true;
	}

	void Update()
	{
	}
}
