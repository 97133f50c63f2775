/*
 * Holds the skill catalogue read from XML as static containers and answers lookups over it.
 * Loading must run first. Until then, or if the file yields no list, countContainers is zero and
 * every query sees an empty catalogue. Get hands out the stored instances themselves, so upgrades
 * made on them persist in the catalogue, while GetCopy and list build new objects. GetAvailables
 * makes random picks among skills the player level allows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using pSkills;
using Random = UnityEngine.Random;

public class pDataSkills : MonoBehaviour
{
	public static containerSkill[] listContainers;

	//---------------- DEBUG
	[SerializeField] private containerSkill[] _listDebug;

	private static pDataSkills use;

	private static int countContainers = 0;
	
	public static List<dataSkill> list
	{
		get
		{
			List<dataSkill> skillList = new List<dataSkill>();
			// Flattens every container's data array into one new list, in file order.
			for (int i = 0; i < countContainers; i++)
				for (int j = 0; j < listContainers[i].data.Length; j++)
					skillList.Add(listContainers[i].data[j]);
			return skillList;
		}
	}

	public static dataSkill GetCopy(pID skillID)
	{
		dataSkill skill = Get(skillID);
		return skill != null ? new dataSkill(skill) : null;
	}
	
	public static dataSkill Get(pID skillID)
	{
		for (int i = 0; i < countContainers; i++)
		for (int j = 0; j < listContainers[i].data.Length; j++)
			if (listContainers[i].data[j].id == skillID)
				return listContainers[i].data[j];
		// The first match wins; unknown ids give null.
		return null;
	}

	public static List<dataSkill> GetAvailables(int countGet, List<dataSkill> hasList, int levelPlayer)
	{
		List<dataSkill> availables = new List<dataSkill>();
		
		for (int i = 0; i < countContainers; i++)
		for (int j = 0; j < listContainers[i].data.Length; j++)
		{
			dataSkill skill = listContainers[i].data[j];

			int lvlUp = skill.levelPlayerNextUpgrade;
			// если апгрейдиться еще больше нельзя
			if (lvlUp < 0) continue;

			if (levelPlayer >= lvlUp)
			{
				// если имеется взамен и взамен не взято еще
				if (skill.activatingSkill != pID.None)
				{
					dataSkill activatingSkill = Get(skill.activatingSkill);
					// A skill tied to another is offered only when that skill exists and is fully
					// upgraded, that is, its next-upgrade level is -1.
					if (activatingSkill == null || activatingSkill.levelPlayerNextUpgrade > -1) continue;
				}
				availables.Add(skill);
			}
		}
		
		List<dataSkill> availableSkills = new List<dataSkill>();
		
		while (countGet > 0)
		{
			
			--countGet;
			
			int count = availables.Count;
			if (count < 1) break;
			
			int r = Random.Range(0, count);
			availableSkills.Add(availables[r]);
			// Picks without repeats, because each chosen entry is removed. Asking for 3 from 2
			// candidates returns just 2.
			availables.RemoveAt(r);
		}

		return availableSkills;
	}


	// Загрузка файла с всеми необходимыми данными о бонусных и дополнительных способностях игроку!
	public static void Loading(bool debug)
	{
		listContainers = XMLLoad.Deserialize<listSkills>("Data", "SkillsDataPlayer").list;
		countContainers = listContainers != null ? listContainers.Length : 0;
		
		if (debug && !use)
		{
			use = new GameObject().AddComponent<pDataSkills>();
			// In debug mode a single GameObject carries the loaded containers in a serialized
			// field, so they can be inspected.
			use._listDebug = listContainers;
		}
	}
}
