/// <summary>
/// Counts living warriors on the same side as the given unit, not counting the unit itself, that
/// have the given skill; it can count only neighbours of the unit when that flag is set.
/// </summary>
public static class ExActionsBattle
{
    public static int CountActivedSkills(this Unit unit, SkillsBattleUnits.WarriorSkill skill )
    {
        // Without the flag, allies anywhere on the field are counted.
        return unit.CountActivedSkills(skill, false);
    }
    public static int CountActivedSkills(this Unit unit, SkillsBattleUnits.WarriorSkill skill,bool neighbors )
    {
        int result = 0;
        foreach (Unit ally in worldBattle.livingWarriors)
        {
            if (unit.isEnemy == ally.isEnemy)
            {
                // The unit itself is excluded, so its own skill never adds to the count.
                if (ally.isSkill(skill) && unit != ally)
                {
                    if(neighbors)
                    {
                        // Neighbour status comes from ExUnitBattle.isNeighbor for the pair.
                        if(ExUnitBattle.isNeighbor( unit,ally ))
                        {
                            result++;
                        }
                    }
                    else
                    {
                        result++;
                    }
                }
            }

        }
        return result;
    }
}
