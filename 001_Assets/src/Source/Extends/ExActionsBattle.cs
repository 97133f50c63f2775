public static class ExActionsBattle
{
    public static int CountActivedSkills(this Unit unit, SkillsBattleUnits.WarriorSkill skill )
    {
        return unit.CountActivedSkills(skill, false);
    }
    public static int CountActivedSkills(this Unit unit, SkillsBattleUnits.WarriorSkill skill,bool neighbors )
    {
        int result = 0;
        foreach (Unit temp in worldBattle.livingWarriors)
        {
            if (unit.isEnemy == temp.isEnemy)
            {
                if (temp.isSkill(skill) && unit != temp)
                {
                    if(neighbors)
                    {
                        if(ExUnitBattle.isNeighbor( unit,temp ))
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
