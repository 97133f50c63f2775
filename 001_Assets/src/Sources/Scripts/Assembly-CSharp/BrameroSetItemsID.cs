/*
 * Assigns warrior tags by index to a row of hover components, so each hover shows the matching
 * squad member. With InitOnEnable set, OnEnable takes the tags from the global map squad. Tags
 * past the end of arHovers, and slots that are null, are skipped.
 */
using EntitiesDataBattle;
using UnityEngine;

public class BrameroSetItemsID : MonoBehaviour
{
	public bool InitOnEnable;

	public BrameroOnHover[] arHovers = new BrameroOnHover[0];

	private void OnEnable()
	{
		if (InitOnEnable)
		{
			EntitiesDataBattle.WarriorTag[] tags = new EntitiesDataBattle.WarriorTag[globalMapFlag.Instance.Squad.Count];
			for (int i = 0; i < tags.Length; i++)
			{
				tags[i] = globalMapFlag.Instance.Squad[i].tag;
			}
			Init(tags);
		}
	}

	public void Init(EntitiesDataBattle.WarriorTag[] data)
	{
		for (int i = 0; i < data.Length; i++)
		{
			if (i < arHovers.Length && i > -1 && (bool)arHovers[i])
			{
				arHovers[i].tag = data[i];
			}
		}
	}
}
