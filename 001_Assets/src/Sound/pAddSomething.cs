/*
 * Grants one reward from list, which Loading fills from the Data/ListAddSomething XML. Apply
 * parses the entry's id string as an artefact, resource or skill enum name; Enum.Parse throws if
 * no member matches. Artefacts are granted at most once per profile through a saved flag,
 * resources add the entry's count, and skills are added directly.
 */
using UnityEngine;
using GameAddSomething;

public static class pAddSomething
{
	public static AddSomething[] list;
	
	public static void Apply(int id)
	{
		switch(list[id].type)
		{
			case typeAdd.Artefact:
			
				pArtefacts.pIdArtefact art = (pArtefacts.pIdArtefact)System.Enum.Parse(typeof(pArtefacts.pIdArtefact), list[id].id);
			
				if(BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Artefact + art.ToString(), 0) == 0)
				{
					BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Artefact + art.ToString(), 1);
					
					Player.AddArtefact(art);
				}
				break;
				
			case typeAdd.Resource:
			
				EntitiesDataPlayer.pResources r = (EntitiesDataPlayer.pResources)System.Enum.Parse(typeof(EntitiesDataPlayer.pResources), list[id].id);
				Player.Add(r, list[id].count, false);
			
				break;
				
			case typeAdd.Skill:
				
				pSkills.pID sk = (pSkills.pID)System.Enum.Parse(typeof(pSkills.pID), list[id].id);
				
				Player.AddSkill(sk);
				
				break;
		}
	}
	
	public static void Loading()
	{
		list = XMLLoad.Deserialize<ContainerAddSomething>("Data", "ListAddSomething").list;
	}
}
