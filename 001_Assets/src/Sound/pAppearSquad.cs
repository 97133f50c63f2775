/*
 * Loads enemy squad entries from Data/ListAppearSquad and, in Appear, spawns an enemy flag prefab
 * at the map cell of entry id, passing it the entry, id and etap.
 */
using UnityEngine;
using AppearEnemiesSquad;

public static class pAppearSquad
{
	public static AppearSquad[] list;
	
	public static void Loading()
	{
		list = XMLLoad.Deserialize<ContainerAppearSquad>("Data", "ListAppearSquad").list;
	}
	
	public static void Appear(int id, int etap)
	{		
		Vector3 position = debugCoverage.positionCell(_DataLocation.ListLocation.Map, list[id].indexCell);
		
		Creator.InstantiateGet<globalMapFlag>(Resources.Load("Prefabs/Map/mapFlagEnemy", typeof(GameObject)), position).Initiate(list[id], id, etap);
	}
}
