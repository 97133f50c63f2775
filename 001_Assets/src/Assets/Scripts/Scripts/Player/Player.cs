/*
 * Holds the player's static profile: resources, skills, artefacts in the pocket and in six
 * equipped slots, hero attack values and visited locations. Counts are persisted through
 * BrameroPlayerPrefs under keys prefixed by ProfileName. Initiate builds the starting skills and
 * artefacts from ConfigGame and hooks resource changes to storage. Each skill or artefact add
 * writes its count, so LoadSkillsAndParameters and LoadArtefacts can rebuild state by replaying
 * the adds. Add and Set raise OnChangedDetailResources and OnChangedResources.
 */
using pArtefacts;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using DataPlayer;
using EntitiesDataBattle;
using EntitiesDataPlayer;
using pSkills;

public static class Player
{
	public static List<_DataWorldObjects.DataLocation> gameLocations = new List<_DataWorldObjects.DataLocation>();
	
	// profile
	private static string profileName = "Base";
	
	// artefacts
	private static List<dataArtefact> artefacts = new List<dataArtefact>();
	/// <summary>
	/// The equipped slots are fixed at six; a null entry is an empty slot.
	/// </summary>
	public static dataArtefact[] usedArtefacts = new dataArtefact[6];
	
	// attack hero
	public static HeroAttack dataAttack = new HeroAttack(ConfigBattle.HeroDataAttack);
	
	public static List<dataSkill> skills = new List<dataSkill>();
	
	public static string Name = "Name";
	public static int Level = 1;
	
	/// <summary>
	/// Holds one counter per resource type, indexed by the pResources value. Add ignores values
	/// outside 0..6.
	/// </summary>
	private static int[] countResources = new int[7];
	
	/// <summary>
	/// Holds the experience threshold for each level, indexed by level. It must be assigned before
	/// the level and experience helpers are used.
	/// </summary>
	public static int[] LevelTable = null;


	public static void Initiate(bool debug)
	{
		
		skills = new List<dataSkill>();
		Artefacts = new List<dataArtefact>();
		
		//  начальные скилы
		int i = ConfigGame.availablePlayerSkills.Length;
		while (i > 0) AddSkill(ConfigGame.availablePlayerSkills[--i]);

		//  начальные артифакты
		i = ConfigGame.availablePlayerArtefacts.Length;
		while (i > 0) AddArtefact(ConfigGame.availablePlayerArtefacts[--i]);
		
		i = ConfigGame.usedArtefacts.Length;
		
		for (int j = 0; j < i; j++)
			usedArtefacts[j] = pDataArtefacts.Get(ConfigGame.usedArtefacts[j]);

        OnChangedDetailResources += new DetailChanged(InstanceOnChangedResources);
	}
	static void InstanceOnChangedResources(EntitiesDataPlayer.pResources type, int newcount, int addcount)
	{
        if (gDataLocations.ResourcesIsLoading)
        {
            // Saves the new total under the profile name plus the resource type name, but only
            // while gDataLocations reports resources loading.
            BrameroPlayerPrefs.Instance.SetInt(ProfileName + type.ToString(), newcount);
        }
	}
	
	public static void UpdateGameLocation(_DataWorldObjects.DataLocation location){
		
		// Replaces the entry with the same id, or else appends it, then saves at once.
		int index = gameLocations.FindIndex(x => x.id == location.id);
		if(index > -1)
			gameLocations[index] = location;
		else
			gameLocations.Add(location);
		Save();
		
	}

	public static string ProfileName
	{
		get { return profileName; }
		set { profileName = value; }
	}
	public static void Save(string nameSave = "")
	{
		if (nameSave == string.Empty)
        {
            for (int i = 0; i < gameLocations.Count; i++)
            {
                for (int j = 0; j < gDataLocations.holdObjectsData.Count; j++)
                {
                    if (gameLocations[i].id == gDataLocations.holdObjectsData[j].id)
                    {
                        // Only locations with id 0 or 1 are copied into holdObjectsData. Other
                        // matches are skipped and the next holdObjectsData entry is checked.
                        if (gameLocations[i].id != 1 && gameLocations[i].id != 0)
                            continue;
                        else
                        {
                            gDataLocations.holdObjectsData[j] = gameLocations[i];
                            break;
                        }
                    }
                }
	        }
	        GameLoaderData.SaveLocation(ProfileName, gDataLocations.holdObjectsData);   
        }
	    else 
        {
            // A named save writes gameLocations as they are, not the merged hold data.
            GameLoaderData.SaveLocation(nameSave, gameLocations);   
        }
	}
	
	
	// Artefacts
	public static void ClearArtefacts()
	{
		for (int i = 0; i < usedArtefacts.Length; i++)
		{
			mInventory.Instance.slotsUsedArtefacts[i].Reset();
		}
		for (int i = 0; i < usedArtefacts.Length; i++)
		{
			// A value of -1 marks an empty slot; SetArtefactsToWarrior reads it back.
			BrameroPlayerPrefs.Instance.SetInt(ProfileName + BrameroPlayerPrefs.SaveKey.SlotArtefact + i, -1);
		}
		string[] names = Enum.GetNames(typeof(pArtefacts.pIdArtefact));
		for (int i = 0; i < names.Length; i++)
		{
			// Zeroes the stored count of every artefact type, one key per enum name.
			BrameroPlayerPrefs.Instance.SetInt(ProfileName + names[i], 0);
		}
		Artefacts.Clear();
	}
	
	public static void SetArtefactsToWarrior()
	{
		for (int i = 0; i < usedArtefacts.Length; i++)
		{
			// Slot save artefact
			int artefactID = BrameroPlayerPrefs.Instance.GetInt(ProfileName + BrameroPlayerPrefs.SaveKey.SlotArtefact + i, -1);
			
			if (artefactID != -1)
			{
				for (int j = 0; j < mInventory.Instance.containerArtefacts.Items.Length; j++)
				{
					pItemArtefact loot = mInventory.Instance.containerArtefacts[j] as pItemArtefact;
					
					if ((int)loot.content.artefact == artefactID)
					{
						// attach artefact
						mInventory.Click(j + 30, 0, i);
						break;
					}
				}
			}
			else
			{
				// reset slot
				mInventory.Instance.slotsUsedArtefacts[i].Reset();
			}
		}
	}
	
	public static void LoadArtefacts()
	{
		string[] names = Enum.GetNames(typeof(pArtefacts.pIdArtefact));
		
		for (int i = 0; i < names.Length; i++)
		{
			int count = BrameroPlayerPrefs.Instance.GetInt(ProfileName + names[i], 0);
			for (int j = 0; j < count; j++)
			{
				// Each AddArtefact call rewrites the stored count with the current total, so after
				// replaying a count of 2 the key again holds 2.
				AddArtefact((pArtefacts.pIdArtefact)Enum.Parse(typeof(pArtefacts.pIdArtefact), names[i]));
			}
		}
		
		// The inventory container is filled only after all artefacts are added; then the attack
		// values are recalculated.
		mInventory.Instance.containerArtefacts.ApplyContent(Artefacts, true);
		mInventory.UpdateParametersHeroAttack();
	}
	
	public static List<dataArtefact> Artefacts
	{
		get { return artefacts; }
		private set { artefacts = value; }
	}
	
	/// <summary>
	/// удаляет артефакт из кармана и при продаже сохраняет оставшееся количество таких артефактов
	/// </summary>
	/// <param name="cur">Текущий проданный артефакт</param>
	public static void RemoveArtefact(dataArtefact cur, bool isSell)
	{
		// List.Remove drops only the first matching reference.
		Artefacts.Remove(cur);
		
		// Only a sale rewrites the stored count; otherwise storage keeps the old count.
		if(isSell) BrameroPlayerPrefs.Instance.SetInt(ProfileName + cur.artefact, GetCountCurArtefacts(cur.artefact));
	}
	
	private static int GetCountCurArtefacts(pArtefacts.pIdArtefact artefact)
	{
		int count = 0;
		for (int j = 0; j < Artefacts.Count; j++)
		{
			if (Artefacts[j].artefact == artefact)
				count++;
		}
		return count;
	}
	
	public static void AddArtefact(pArtefacts.pIdArtefact _addArtefact)
	{
		foreach (dataArtefact artefact in pDataArtefacts.list)
		{
			if (artefact.artefact == _addArtefact)
			{
				// Adds the catalogue instance itself. Unknown ids add nothing and save nothing.
				Artefacts.Add(artefact);
				BrameroPlayerPrefs.Instance.SetInt(ProfileName + _addArtefact, GetCountCurArtefacts(_addArtefact));
				return;
			}
		}
	}

	public static List<dataArtefact> listUsedArtefacts { get { return new List<dataArtefact>(from x in usedArtefacts where x != null select x); } }
	
	public static float GetValueUsedArtefacts(pArtefacts.pIdArtefact id, pArtefacts.pInfluenceArtefact influence)
	{
		int i = usedArtefacts.Length;
		float count = 0;
		while (i > 0)
		{
			dataArtefact artefact = usedArtefacts[--i];
			if (artefact == null || artefact.artefact != id) continue;
			// Sums the influence of every equipped artefact with this id. Two equipped copies
			// worth 5 each give 10.
			count += artefact.Value(influence);
		}
		return count;
	}

	public static int freeSlotUsedArtefacts
	{
		get
		{
			for (int i = 0, count = usedArtefacts.Length; i < count; i++)
				if (usedArtefacts[i] == null)
					return i;
			// Returns -1 when all six slots are taken.
			return -1;
		}
	}
	
	public static dataSkill GetSkill(pSkills.pID skillID)
	{
		int i = skills.Count;
		while (i > 0)
		{
			dataSkill s = skills[--i];
			if (s.id == skillID)
				return s;
		}
		return null;
	}
	
	private static void UpdateActionsSkill(dataSkill skill)
	{
		// выполняет действия для скилла при подборе
		switch (skill.id)
		{
			case pID.FishBonus:
				// FishBonus is the only skill with a pick-up action here.
				gDataLocations.Instance.FishingInit(skill);
			break;
		}
	}

	public static void AddSkill(pSkills.pID id)
	{
		int countThisSkils = BrameroPlayerPrefs.Instance.GetInt(ProfileName + BrameroPlayerPrefs.SaveKey.Skill + id);
		// The stored pick count rises on every call, including replays from
		// LoadSkillsAndParameters.
		BrameroPlayerPrefs.Instance.SetInt(ProfileName + BrameroPlayerPrefs.SaveKey.Skill + id, countThisSkils + 1);
		
		// The id must exist in the loaded catalogue, because newSkill is dereferenced below. This
		// is the shared catalogue entry, so upgrading it changes what GetAvailables sees.
		dataSkill newSkill = pDataSkills.Get(id);

		// проверим все скилы у героя на наличие и замену скила
		bool found = false;
		int i = skills.Count;
		while (i > 0)
		{
			dataSkill skill = skills[--i];
			
			if (skill.id == id)
			{
				// If the skill is already owned, picking it again adds one upgrade level.
				skill.Upgrade();
				found = true;
				break;
			}
			else if (newSkill.replaces && newSkill.activatingSkill == skill.id && newSkill.levelCurrent < 1)
			{
				// A replacing skill that is not yet taken removes the skill it builds on. Because
				// found stays false, the new skill is added next.
				skills.RemoveAt(i);
				break;
			}
		}
		
		if (!found)
		{
			// A first pick raises the level from -1 to 0.
			newSkill.Upgrade();
			skills.Add(newSkill);
		}
		UpdateActionsSkill(newSkill);
	}

	// навыки и параметры героя, сохранённые в профиле (mLevelNew, AddSkill)
	public static void LoadSkillsAndParameters()
	{
		// с начальных: навыки заново из XML (AddSkill повышает их там), параметры из ConfigBattle
		pDataSkills.Loading(false);
		skills = new List<dataSkill>();
		dataAttack = new HeroAttack(ConfigBattle.HeroDataAttack);
		BrameroPlayerPrefs prefs = BrameroPlayerPrefs.Instance;
		foreach (pID id in Enum.GetValues(typeof(pID)))
		{
			// AddSkill снова считает взятые разы
			int count = prefs.GetInt(ProfileName + BrameroPlayerPrefs.SaveKey.Skill + id);
			if (count < 1) continue;
			// The count is zeroed before the replay because each AddSkill call adds one back. A
			// stored 3 becomes 0, then three calls restore it to 3 and raise the skill to level 2.
			prefs.SetInt(ProfileName + BrameroPlayerPrefs.SaveKey.Skill + id, 0);
			while (count-- > 0) AddSkill(id);
		}
		// Each attack value falls back to the fresh default when the profile has no entry for it.
		dataAttack.attack = prefs.GetFloat(ProfileName + BrameroPlayerPrefs.SaveKey.Attack, dataAttack.attack);
		dataAttack.defence = prefs.GetFloat(ProfileName + BrameroPlayerPrefs.SaveKey.Defense, dataAttack.defence);
		dataAttack.willPower = prefs.GetFloat(ProfileName + BrameroPlayerPrefs.SaveKey.WillPower, dataAttack.willPower);
		dataAttack.luck = prefs.GetFloat(ProfileName + BrameroPlayerPrefs.SaveKey.Luck, dataAttack.luck);
		dataAttack.minimumDamage = prefs.GetFloat(ProfileName + BrameroPlayerPrefs.SaveKey.MinimumDamage, dataAttack.minimumDamage);
		dataAttack.maximumDamage = prefs.GetFloat(ProfileName + BrameroPlayerPrefs.SaveKey.MaximumDamage, dataAttack.maximumDamage);
		dataAttack.minimumDamageAttack = prefs.GetFloat(ProfileName + BrameroPlayerPrefs.SaveKey.MinimumDamageAttack, dataAttack.minimumDamageAttack);
	}
	
	// получил боевые умения
	public static List<dataSkill> combatSkills{
		get{
			
			// Returns copies, so changes made to them do not reach the player's skills.
			return new List<dataSkill>(from f in skills where f.combat == true select new dataSkill(f));
		}
	}
	// Resources
	public delegate void Changed();
	
    public delegate void DetailChanged(pResources type, int newcount, int addcount);

	public static event DetailChanged OnChangedDetailResources;
	
	public static event Changed OnChangedResources;
	
	public static void AddList(params cResource[] resources)
	{
		for (int i = 0; i < resources.Length; i++)
			Add(resources[i], true);
	}

	public static void Add(EntitiesDataPlayer.pResources type, int addCount, bool isLoading = false)
	{
		if (type == EntitiesDataPlayer.pResources.None) return;
		
		// Если это опыт то посчитать бонус от тотема #2
		if (type == pResources.Exp && !isLoading)
		{
			int[] totem2Count = gDataLocations.CountObjects(new string[] {"Totem2"});
			// Outside loading, experience earns 10% extra per Totem2 object. For example, 50 exp
			// with 3 totems adds 15, giving 65.
			int bonus = (int)(addCount * 0.1f * totem2Count[0]);
			addCount += bonus;
		}
		
		
		// Применить обнавление по новой ресурсу к магазинам.
		
		int typeRes = (int)type;
		
		// Both shops must be registered, because BaseShop.Get returns null for unknown ids.
		BaseShop.Get("Shop").UpdateContent();
		BaseShop.Get("ShopSeeds").UpdateContent();
		
		
        // The handlers are copied to locals, so each null check and its call use the same
        // delegate.
        var detailChanged = OnChangedDetailResources;
        var changed = OnChangedResources;
		// Types outside the counter array change nothing and raise no events.
		if (typeRes < countResources.Length && typeRes > -1)
		{
			countResources[typeRes] += addCount;
			
			if (type == pResources.Exp)
				ExpBar.Instance.SetExpCount(countResources[typeRes]);
			if (detailChanged != null)
				detailChanged.Invoke(type, countResources[typeRes], addCount);
			if (changed != null)
				changed.Invoke();
		}
	}
	
	public static void Set(pResources type, int count)
	{
		int typeRes = (int)type;
		// There is no range check here. add is the signed difference reported to listeners; for
		// example, going from 40 to 25 reports -15.
		int add = count - countResources[typeRes];
		countResources[typeRes] = count;
        var detailChanged = OnChangedDetailResources;
        var changed = OnChangedResources;
		if (detailChanged != null)
			detailChanged.Invoke(type, count, add);
		if (changed != null)
			changed.Invoke();
	}
	
	public static int Exp
	{
		get { return Get(pResources.Exp); }
		// Negative values are ignored.
		set { if (value >= 0) Set(pResources.Exp, value); }
	}
	
	public static int ExpCurrentLevel { get { return Exp - LevelTable[Level]; } }
	
	/// <summary>
	/// With LevelTable {0, 100, 250}, Level 1 and Exp 180, ExpCurrentLevel is 80 and ExpNextLevel
	/// is 150. At the top level ExpNextLevel is 0.
	/// </summary>
	public static int ExpNextLevel { get { return Level < maxCountLevel ? LevelTable[Level + 1] - LevelTable[Level] : 0; } }
	
	public static bool isEnough(cResource res)
	{
		return isEnough(res, true);
	}
	
	public static bool isEnough(cResource res, bool effectNotEnough)
	{
		// Using the absolute value lets a cost written as a negative amount be checked too.
		bool enough = Get(res.type) >= Mathf.Abs(res.count);
		if (!enough && effectNotEnough)
			myWin.notEnoughResource((int)res.type);
		return enough;
	}
	
	public static bool isEnough(cResource[] res)
	{
		return isEnough(res, true);
	}
	
	public static bool isEnough(cResource[] res, bool effectNotEnough)
	{
		bool allEnough = true;
		
		int count = res != null ? res.Length : 0;
		// With effects on, every resource is checked so that each shortfall is shown. With effects
		// off, the first shortfall returns false. A null array counts as enough.
		for (int i = 0; i < count; i++)
			if (!isEnough(res[i], effectNotEnough))
			{
				allEnough = false;
				if (!effectNotEnough)
					return false;
			}
		
		return allEnough;
	}
	
	public static void Add(cResource[] res)
	{
		int count = res != null ? res.Length : 0;
		for (int i = 0; i < count; i++) Add(res[i]);
	}
	
	public static void Add(cResource value, bool isLoading = false)
	{
		if (value.type != pResources.Artefact) Add(value.type, value.count, isLoading);
		else if (value.id > -1) AddArtefact((pArtefacts.pIdArtefact)value.id);
	}

	public static int Get(pResources type) { return countResources[(int)type]; }

	public static int LevelPlayer(int exp)
	{
		int count = LevelTable.Length;
		for (int i = 1; i < count; i++)
			if (exp < LevelTable[i])
				return i - 1;
		return count - 1;
	}
	
	public static int maxCountLevel
	{
		get { return LevelTable != null ? LevelTable.Length - 1: 0; }
	}

	public static void ResetResource()
	{
		for (int i = 0; i < countResources.Length; i++)
			countResources[i] = 0;
		// The counters are zeroed without raising the change events.
		myWin.ResetPanelResurces();
	}
	
	//очищает слоты в кармане героя
	internal static void ResetSlots()
	{
		usedArtefacts = new dataArtefact[6];
		for (int i = 0; i < usedArtefacts.Length; i++)
		{
			mInventory.Instance.slotsUsedArtefacts[i].Reset();
			// The container is refreshed with the current pocket list before that list is cleared.
			mInventory.Instance.containerArtefacts.ApplyContent(Artefacts, true);
		}
		Artefacts.Clear();
	}
}
