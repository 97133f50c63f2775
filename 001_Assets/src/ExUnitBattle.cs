using System.Collections.Generic;
using UnityEngine;

using pid = pSkills.pID;
using InfluenceArtefact = pArtefacts.pInfluenceArtefact;
using WarriorSkill = SkillsBattleUnits.WarriorSkill;
using ExGrid = ExtensionControlGrid.ExGrid;

public static class ExUnitBattle {

	/// <summary>
	/// Counts opposing units still in the turn order. Null, dead and ignored entries are skipped,
	/// so the result is 0 when only this side is left.
	/// </summary>
	public static int countRemainingStepsEnemies(this Unit currentUnit) {
		int count = 0;
		bool isEnemy = currentUnit.isEnemy;
		foreach(var item in worldBattle.listStepsWarriors) {
			if(item == null) {continue;}
			if(item.isDead || item.isIgnore) {continue;}
			if(item.isEnemy != isEnemy) {
				count++;
			}
		}
		return count;
	}
	/// <summary>
	/// создание эффекта и привязка его к позиции и повороту азменуемого юнита
	/// </summary>
	/// <param name="who">размещаемый юнит</param>
	/// <param name="fx"></param>
	public static void CreateEffect(this Unit who, FXBattle.FX fx) {
		try {
			FXBattle.CreateEffect<GameObject>(fx.name, fx.time, who.targetBullet.position, who.targetBullet, fx.rotation, fx.offset, fx.allowDuplicate);
		} catch {
			Debug.LogError("поломался эффект");
		}
    }
	/// <summary>
	/// создание эффекта и привязка его к позиции и повороту азменуемого юнита
	/// </summary>
	/// <param name="parent">размещаемый юнит</param>
	/// <param name="fx"></param>
	public static T CreateEffect<T>(this Unit parent, FXBattle.FX fx) where T : class {
		return FXBattle.CreateEffect<T>(fx.name, fx.time, parent.targetBullet.position, parent.targetBullet, fx.rotation, fx.offset, fx.allowDuplicate);
	}

	public static bool allLiving(this Unit whoattack, Unit whovictim) {
		return whoattack.isLive() && whovictim.isLive();
	}

	public static bool isLive(this Unit who) {
		return who != null && !who.isDead;
	}

	#region работа с отрядами


	/// <summary>
	/// выбирает случайного соседа. если соседей нет, то вернет null. не учитывает игнорируемых юнитов, в том числе и погибшие
	/// </summary>
	/// <returns></returns>
	public static Unit RandomNeighbor(this Unit currentUnit) {
	
		// isNeighbor does not check the side, so both allies and enemies can be picked. The main
		// hero and the unit itself are never included.
		var neighbors = worldBattle.livingWarriors.FindAll((x) => {
			return isNeighbor(currentUnit, x);
		});
		int count = neighbors.Count;
		// The integer Random.Range excludes its upper bound, so every index from 0 to count-1 can
		// come up.
		return count>0? neighbors[UnityEngine.Random.Range(0, count)]:null;
	}

	public static Unit AtLeastWarriorWithSkill(this Unit unit, WarriorSkill skill, bool isEnemy) {
		// isEnemy picks a side by its own flag, not relative to the unit. The result is the first
		// match, or null if there is none.
		return worldBattle.livingWarriors.Find(x => isEnemy == x.isEnemy && x.isSkill(skill) && unit != x);
	}

	/// <summary>
	/// назначение нового щита. если нет щитоносцев, вернуть тотже самый юнит, кого пытались атаковать. подразумевается, что уже проверили на наличие щитоносцев
	/// </summary>
	/// <param name="whovictim"></param>
	/// <param name="whoattack"></param>
	/// <returns></returns>
	public static Unit FindShielder(this Unit whovictim, Unit whoattack) {
		// First pass: only allies with the Shielder skill whose shield effect is active. They
		// block for certain once the geometry matches.
		List<Unit> alliance = whovictim.AlliesWithSkill(WarriorSkill.Shielder);
		if(alliance.Count > 0) {
			//проверка на совпадение вектора атаки

			var attackpos = whoattack.cachedTransform.position;
			var victimpos = whovictim.cachedTransform.position;
			// Squared distances are compared, so no square root is needed and the order is the
			// same.
			var distanceVA = (attackpos - victimpos).sqrMagnitude;
			//направление атаки
			var rotateAttack = Quaternion.LookRotation((victimpos - attackpos).normalized);
			foreach(var item in alliance) {
				var shielderPos = item.cachedTransform.position;
				var rotateAlly = Quaternion.LookRotation((shielderPos - attackpos).normalized);
				//совпадение вектора атаки
				bool isEqVectorAttack = Quaternion.Angle(rotateAttack, rotateAlly)<10f;
				//расстояние атака - защитник
				if(isEqVectorAttack && item.dataSkills._shielder.isEffect && (distanceVA>(attackpos - shielderPos).sqrMagnitude)) {
					//проигрывание звука
					SoundManager.StartSound(95, false);
					//создание эффекта
					CreateEffect(item, FXBattle.Shielder);
					return item;
				}

			}
		}

		//в новой версии
		alliance = whovictim.listAllies();

		if(alliance.Count > 0) {
			//проверка на совпадение вектора атаки

			var attackpos = whoattack.cachedTransform.position;
			var victimpos = whovictim.cachedTransform.position;
			var distanceVA = (attackpos - victimpos).sqrMagnitude;
			//направление атаки
			var rotateAttack = Quaternion.LookRotation((victimpos - attackpos).normalized);
			// Second pass covers any living ally except the main hero, with a chance taken from
			// the player's artefact. For enemy victims the value is 0, and Random.value < 0 never
			// holds, so they never get this fallback.
			float baseValue = whovictim.isEnemy ? 0 : worldBattle.GetValueArtefact(InfluenceArtefact.Shielder);
			foreach(var item in alliance) {
				var shielderPos = item.cachedTransform.position;
				var rotateAlly = Quaternion.LookRotation((shielderPos - attackpos).normalized);
				//совпадение вектора атаки
				bool isEqVectorAttack = Quaternion.Angle(rotateAttack, rotateAlly)<10f;
				float value = baseValue;
				//расстояние атака - защитник
				if(isEqVectorAttack && Random.value < value && (distanceVA>(attackpos - shielderPos).sqrMagnitude)) {
					//проигрывание звука
					SoundManager.StartSound(95, false);
					//создание эффекта
					CreateEffect(item, FXBattle.Shielder);
					return item;
				}

			}
		}
		// If no one intercepts, the attack stays on the original victim.
		return whovictim;
	}

	public static List<Unit> AlliesWithSkill(this Unit unit, WarriorSkill skill) {
		bool isEnemy = unit.isEnemy;
		return worldBattle.livingWarriors.FindAll(x => isEnemy == x.isEnemy && x.isSkill(skill) && x != unit);
	}

	public static Unit randomEnemy(this Unit currentUnit) {
		var enemies = listEnemies(currentUnit);
		int count = enemies.Count;
		// Expects at least one living enemy that is not the main hero.
		return enemies[UnityEngine.Random.Range(0, count)];
	}
	public static List<Unit> listEnemies(this Unit currentUnit) {
		// The flag is inverted so the filter selects the opposite side. The main hero is excluded.
		bool isEnemy = !currentUnit.isEnemy;
		return worldBattle.livingWarriors.FindAll((x) =>
			isEnemy == x.isEnemy && !x.MainHero);
	}
	public static List<Unit> listAllies(this Unit currentUnit) {
		bool isEnemy = currentUnit.isEnemy;
		return worldBattle.livingWarriors.FindAll((x) =>
			isEnemy == x.isEnemy && x != currentUnit && !x.MainHero);
	}
	public static List<Unit> listNeighbors(this Unit currentUnit) {
		bool isEnemy = currentUnit.isEnemy;
		// The unit itself is left out because isNeighbor returns false for a unit paired with
		// itself.
		return worldBattle.livingWarriors.FindAll((x) =>
			isEnemy == x.isEnemy && isNeighbor(x,currentUnit));
	}
	/// <summary>
	/// соседи у одного юнита содержатся у другого
	/// </summary>
	/// <param name="currentUnit"></param>
	/// <param name="whovictim"></param>
	/// <returns></returns>
	public static List<Unit> listMutualNeighborsEnemy(this Unit currentUnit, Unit whovictim) {

		// Keeps enemies adjacent to currentUnit that are also adjacent to whovictim.
		// listNeighbors(whovictim) holds the victim's own side, so the overlap is currentUnit's
		// enemies only when they share the victim's side.
		var enemy = listNeighborsEnemy(currentUnit);
		var victEnemy = listNeighbors(whovictim);
		List<Unit> list = new List<Unit>();

		if(enemy.Count > 0 && victEnemy.Count > 0) {
			foreach(var item in enemy) {
				if(victEnemy.Contains(item)) {
					list.Add(item);
				}
			}
		}
		// Only the temporary lists are cleared. The returned list is a separate instance.
		victEnemy.Clear();
		enemy.Clear();
		return list;
	}
	public static List<Unit> listNeighborsAlly(this Unit currentUnit) {
		bool isEnemy = currentUnit.isEnemy;
		return worldBattle.livingWarriors.FindAll((x) =>
			isEnemy == x.isEnemy && x != currentUnit && isNeighbor(x, currentUnit));
		}
	public static List<Unit> listNeighborsEnemy(this Unit currentUnit) {
		bool isEnemy = currentUnit.isEnemy;
		return worldBattle.livingWarriors.FindAll((x) =>
			isEnemy != x.isEnemy && isNeighbor(x, currentUnit));
	}
	public static List<Unit> NeighborsWithSkill(this Unit unit, WarriorSkill skill, bool isNeighborEnemy) {
		// isNeighborEnemy is an absolute side flag, like isEnemy in AtLeastWarriorWithSkill.
		return worldBattle.livingWarriors.FindAll(x => isNeighborEnemy == x.isEnemy && x.isSkill(skill) && x != unit && isNeighbor(unit, x));
	}

	#endregion


	/// <summary>
	/// проверяет, может ли юнит стрелять, исключая тех, кто вынужден атоковать рядом стоящих соседей
	/// </summary>
	/// <param name="who"></param>
	/// <returns></returns>

	public static bool canShoot(this Unit who) {
        // The main hero can shoot even with an enemy adjacent. Other shooters lose ranged attack
        // while any enemy touches them.
        return who.isShooting && (who.MainHero || !AtLeastOneNeighborEnemy(who));
    }
	

	#region проверка условий атаки


	/// <summary>
	/// проверка на возможность ответного удара
	/// </summary>
	/// <param name="whovictim">та цель которую атакуют</param>
	/// <param name="whoattack">цель, которая атакует</param>
	/// <param name="getInfo"></param>
	/// <returns></returns>
	public static bool isRetalition(this Unit whovictim, Unit whoattack, bool getInfo = false) {
		//отключаем возможность ответного удара, для юнитов, имеюбщих флаг игнорирования, например:
		//стоячих артефактов, которые не способны нанести урон
		//юнитов, которые покинули поле боя
		//юнитов, которые не могут дать сдачи в ответ. возможно, что такое будет для личей или глобального эффекта типа ослепления
		//а также юнитов с навыком Retaliator
		return !whovictim.isIgnore && (!whovictim.wasRetaliation || whovictim.isSkill(SkillsBattleUnits.WarriorSkill.Retaliator) ) &&
		(isNeighbor(whoattack, whovictim) || (getInfo && MathBattle.FindClosestNearbyPoint(whoattack, whovictim)>-1));

	}

	#endregion 

	/// <summary>
	/// вернет урон, который наносит юнит юниту
	/// </summary>
	/// <param name="whoattacks"></param>
	/// <param name="whovictim"></param>
	/// <returns></returns>
	public static EntitiesDataBattle.DataDamage GetDataDamage(this Unit whoattacks, Unit whovictim, bool getInfo) {
		// -1 keeps the attacker's own damage range. The attack is not magic and the extra factor
		// is 1.
		return whoattacks.GetDataDamage(whovictim, -1, getInfo, false, 1);
	}

	public static float Distance(this Unit currentUnit, Unit otherUnit) {
		return MathBattle.Distance(currentUnit.indexPoint, otherUnit.indexPoint);
	}
	public static List<Unit> FindNearestWarriors(this Unit currentUnit, int distance, int maxCount, bool isEnemy) {
		List<Unit> result;
		// isEnemy is relative here: false searches allies, true searches the opposite side.
		if(!isEnemy) {

			var list = listAllies(currentUnit);
			 result = findNearest(list, distance, maxCount, currentUnit.indexPoint);
			

		} else {
			var list = listEnemies(currentUnit);

			result = findNearest(list, distance, maxCount, currentUnit.indexPoint);
			//список стал ненужным и необходимо его очистить
			list.Clear();
		}
		return result;
	}

	/// <summary>
	/// Returns a new list in every case, so the caller may clear its input afterwards.
	/// </summary>
	static List<Unit> findNearest(List<Unit> list, int distance, int maxCount, int current) {
		if(list.Count > 0) {
			//переходим к квадрату
			distance *= distance;
			//получаем индекс на тайловом массиве
			int y = current / MathBattle.Width;
			int x = current % MathBattle.Width;

			var selected = list.FindAll((unit) => MathBattle.ValueMagnitude(unit.indexPoint, x, y) <= distance);
			int count = selected.Count;
			if(count > 0) {

				//сортируем список по удаленности
				selected.Sort((a, b) => {
					int aV = MathBattle.ValueMagnitude(a.indexPoint, x, y);
					int bV = MathBattle.ValueMagnitude(b.indexPoint, x, y);
					// Ascending order puts the closest units first, so the trim below keeps the
					// nearest maxCount.
					return aV - bV;
				});

				//удаляем часть, если превышено количество элементов в списке
				if(count > maxCount) {
					selected.RemoveRange(maxCount, (count - maxCount));
				}

			}
			return selected;
		} else {
			return new List<Unit>();
		}
	}
	
	#region подсчет урона

	/// <summary>
	/// герой, который руководит содержимым текущего юнита
	/// </summary>
	/// <returns></returns>
	public static EntitiesDataBattle.HeroAttack heroEnemyAttack(this Unit currentUnit) {
		// Returns the hero opposing the unit: for an enemy unit this is the player's hero data.
		return currentUnit.isEnemy ? worldBattle.HeroDataAtack : worldBattle.HeroEnemyDataAtack;
	}
	/// <summary>
	/// герой, который руководит конкурентом для текущего юнита
	/// </summary>
	/// <param name="currentUnit"></param>
	/// <returns></returns>
	public static EntitiesDataBattle.HeroAttack heroAttack(this Unit currentUnit) {
		return currentUnit.isEnemy ? worldBattle.HeroEnemyDataAtack: worldBattle.HeroDataAtack;
	}

	public static EntitiesDataBattle.DataDamage GetSkillDamage(this Unit whovictim, float skillDamage, string magicName) {
		return whovictim.GetSkillDamage(skillDamage, magicName, false);
	}

	public static EntitiesDataBattle.DataDamage GetSkillDamage(this Unit whovictim, float skillDamage, string magicName, bool UseMainHeroDataAtack) {
		EntitiesDataBattle.DataDamage dd = new EntitiesDataBattle.DataDamage();

		bool isEnemy = whovictim.isEnemy;
		dd.whoAttackName = "Hero";
		dd.whoVictimName = whovictim.main.tag.ToString();
		dd.isHitMagic = true;
		dd.magicName = magicName;

		// Normally the hero opposing the victim casts and the victim's own hero defends.
		// UseMainHeroDataAtack makes the player's hero fill both roles.
		var whoAllyAttack = (isEnemy || UseMainHeroDataAtack) ? worldBattle.HeroDataAtack : worldBattle.HeroEnemyDataAtack;
		var whoEnemyAttack = (!isEnemy || UseMainHeroDataAtack) ? worldBattle.HeroDataAtack : worldBattle.HeroEnemyDataAtack;

		//расчет защиты от спела
		float defenceSpell = SkillDefence(whovictim.currentLuck, whoEnemyAttack.WillPower);
		//усиление спела
		float powerSP = SpellPower(whoAllyAttack.WillPower, whoAllyAttack.SpellPower);
		//нанесенный урон
		float damage = skillDamage * (1+powerSP) * (1-defenceSpell);
		//шанс критического урона
		float chanceCrit = CriticalSkillChance(whoAllyAttack.WillPower, whoAllyAttack.Luck, whoAllyAttack.chanceCriticalSkillDamage);
		//расчет критического урона
		if(UnityEngine.Random.Range(0F, 1F)<chanceCrit) {
			damage *= ConfigBattle.CriticalSkillDamage;
			dd.isCritical = true;
		}
		//проверка умения рассеивания магии
		if(whovictim.isSkill(SkillsBattleUnits.WarriorSkill.Disperse)) {
			//проигрывание звука
			SoundManager.StartSound(101, false);
			// Disperse scales damage after the critical roll, so it also reduces critical hits.
			damage *= whovictim.dataSkills._disperse.value;
			CreateEffect(whovictim, FXBattle.Disperse);
		}

		dd.damage = damage;

		dd.CalculateApplyDamage(whovictim.currentHealth, whovictim.healthCreature, whovictim.currentCountCreatures);
		return dd;

	}

	public static float GetSkillHealth(this Unit whounit, float health) {
		//рассчет урона и прочих дополнительных натсроек
		EntitiesDataBattle.HeroAttack whoAllyAttack = whounit.isEnemy ? worldBattle.HeroEnemyDataAtack : worldBattle.HeroDataAtack;
		// Spell power and heal power add up. Example: health 50, spell power 0.3 and healPower 0.1
		// give 50 * 1.4 = 70.
		return health * (1+ SpellPower(whoAllyAttack.WillPower, whoAllyAttack.SpellPower) + whoAllyAttack.healPower);
	}
	/// <summary>
	/// This overload always uses the player's hero.
	/// </summary>
	public static float GetSkillHealth(float health) {
		//рассчет урона и прочих дополнительных натсроек
		EntitiesDataBattle.HeroAttack whoAllyAttack = worldBattle.HeroDataAtack ;
		return health * (1+ SpellPower(whoAllyAttack.WillPower, whoAllyAttack.SpellPower) + whoAllyAttack.healPower);
	}


	static float SpellPower(float willPower, float heroSpellPower) {//0-100    - статистика
		return willPower * ConfigBattle.SpellPowerK + heroSpellPower;
	}
	/// <summary>
	/// 0-25    - шанс критического урона спела = мудрость * 0.0025 + удача * 0.005 + бонус супергероя 0 - 100 %
	/// </summary>
	/// <param name="willPower"></param>
	/// <param name="luck"></param>
	/// <param name="heroCriticalSkillRate"></param>
	/// <returns></returns>
	static float CriticalSkillChance(float willPower, float luck, float heroCriticalSkillRate) {//0-25    - шанс критического урона спела = мудрость * 0.0025 + удача * 0.005 + бонус супергероя 0 - 100 %
		// Example: luck 10 contributes 10 * 0.005 = 0.05 to the chance.
		return willPower * ConfigBattle.CriticalSkillChanceK + luck * 0.005f + heroCriticalSkillRate;
	}
	/// <summary>
	/// защита от других магов
	/// </summary>
	/// <param name="luck">ваша удача</param>
	/// <param name="willPower">противника воля</param>
	/// <returns></returns>
	static float SkillDefence(float luck, float willPower) {
		// Opponent will power weighs twice as much as own luck. Only the upper bound is capped.
		float d = (luck + willPower * 2)*ConfigBattle.SkillDefenceK;
		if(d > ConfigBattle.MaximumSkillDefence){d = ConfigBattle.MaximumSkillDefence;}
		return d;
	}
	#endregion
	public static EntitiesDataBattle.DataDamage GetDataDamage(this Unit whoattacks, Unit whovictim, float addKef) {
		return whoattacks.GetDataDamage(whovictim, -1, false, false, addKef);
	}
	public static EntitiesDataBattle.DataDamage GetDataDamage(this Unit whoattacks, Unit whovictim) {
		return whoattacks.GetDataDamage(whovictim, -1, false, false, 1f);
	}
	/// <summary>
	/// вернет урон, который наносит юнит юниту
	/// </summary>
	/// <param name="whoattacks"></param>
	/// <param name="whovictim"></param>
	/// <param name="valueDamage">указание точного значения урона для атак волшебных артефактов, иначе параметр должен быть отрицательным</param>
	/// <returns></returns>
	public static EntitiesDataBattle.DataDamage GetDataDamage(this Unit whoattacks, Unit whovictim, float valueDamage, bool getInfo, bool magicAttack, float addKef) {
		EntitiesDataBattle.DataDamage dd = new EntitiesDataBattle.DataDamage();

		dd.whoAttackName = whoattacks.main.tag.ToString();
		dd.whoVictimName = whovictim.main.tag.ToString();
		dd.isHitMagic = magicAttack;

		//базовые настройки боя каждого юнита, которые могут меняться во время самого боя из-за спелов, эффектов и заклинаний
		float attackValue = whoattacks.currentAttack;
		float defenceValue = whovictim.currentDefense;
		float[] damageRange = whoattacks.currentValuesDamage();
		//минимальный и максимальный урон
		float min = damageRange[0];
		float max = damageRange[1];
		//для волшебных атак вводится конечное именение урона, в ином случае указывается
		//отрицательным числом -1
		if(valueDamage > 0) {
			min = valueDamage; max = valueDamage;
		}
		dd.minDamage = min;
		dd.maxDamage = max;
		//случайное число, которое определяет попадет ли юнит в какое-либо условие
		float r = UnityEngine.Random.Range(0F, 1F);
		//рассчет урона и прочих дополнительных натсроек
		EntitiesDataBattle.HeroAttack whoAttackRates = whoattacks.heroAttack();

		//изменение шанса уклонения у атакуемого юнита по его удаче
		dd.chanceEvasion = whovictim.currentLuck * ConfigBattle.EvasionK + whovictim.heroAttack().chanceEvasion;

		//изменение шанса критического удара в зависимости от удачи юнита
		dd.chanceCritical = whoattacks.currentLuck * ConfigBattle.CriticalRateK + whoAttackRates.chanceCriticalDamage + whoattacks.main.attack.criticalRate;
		//уменьшение шанса максимального урона при атаке по удаче юнита
		dd.chanceMaxDamage = (whoattacks.currentLuck)*ConfigBattle.ChanceMaxDamage + whoAttackRates.chanceMaxDamage;
		if(!getInfo) {
			// Evasion, luck and critical each get a fresh roll, in that order, so one hit can be
			// evaded and critical at once.
			if(r <= dd.chanceEvasion) { dd.isEvasion = true; dd *= ConfigBattle.EvasionDamage; }
			r = UnityEngine.Random.Range(0F, 1F);
			// Luck raises only the minimum damage, which can push it above the maximum. That is
			// clamped further down.
			if(r <= dd.chanceMaxDamage) { dd.isLuck = true; dd.minDamage += attackValue * ConfigBattle.MinimumDamageAttackK + whoAttackRates.minimumDamageAttack; }

			r = UnityEngine.Random.Range(0F, 1F);
			if(r <= dd.chanceCritical) { dd.isCritical = true; dd *= ConfigBattle.CriticalDamage + whoAttackRates.criticalPower; }

			// Armor-ignoring procs apply to player units only. Sniper and ArmorPierce also require
			// a shooter. Any success zeroes defence for this hit.
			if(!whoattacks.isEnemy) {
				var chance = worldBattle.GetValuePlayerPassiveSkill(pid.Sniper);
				if(chance>0 && whoattacks.isShooting && UnityEngine.Random.value <= chance) {
					defenceValue = 0; whovictim.CreateEffect(FXBattle.IgnoreArmor);
				}
				chance = worldBattle.GetValuePlayerPassiveSkill(pid.Veteran);
				if(chance>0 && UnityEngine.Random.value <= chance) {
					defenceValue = 0; whovictim.CreateEffect(FXBattle.IgnoreArmor);
				}

				chance = worldBattle.GetValueArtefact(InfluenceArtefact.ArmorPierce);
				if(chance>0 && whoattacks.isShooting && UnityEngine.Random.value <= chance) {
					defenceValue = 0; whovictim.CreateEffect(FXBattle.IgnoreArmor);
				}
			}

			if(whovictim.isSkill(SkillsBattleUnits.WarriorSkill.Disperse) && magicAttack) {
				//проигрывание звука
				SoundManager.StartSound(101, false);
				dd *= whovictim.dataSkills._disperse.value;
				whovictim.CreateEffect(FXBattle.Disperse);
			}
		} else {
			// Info mode fills in whether the victim would strike back instead of rolling.
			dd.isRetaliationVictim = whovictim.isRetalition(whoattacks, getInfo);
		}
		dd *= addKef;

		float dif = defenceValue - attackValue;
		// Defence lower than attack adds absorption of the gap as a bonus. Higher defence
		// subtracts it, and equal values give factor 1.
		float bonus = dif < 0 ? 1 + ConfigBattle.absorption(Mathf.Abs(dif)) : dif > 0 ? (1 - ConfigBattle.absorption(dif)) : 1;
		dd *= bonus;
		//one unit or exemption - count
		dd *= whoattacks.currentCountCreatures;


		//для атакующего юнита:
		if(whoattacks.isSkill(SkillsBattleUnits.WarriorSkill.David) && whovictim.main.level == whoattacks.dataSkills._david.levelVictim) {
			dd *= whoattacks.dataSkills._david.value;
			if(!getInfo) whoattacks.CreateEffect(FXBattle.David);
		}
		if(whoattacks.isSkill(SkillsBattleUnits.WarriorSkill.Goliath) && whovictim.main.level == whoattacks.dataSkills._goliath.levelVictim) {
			dd *= whoattacks.dataSkills._goliath.addDamage;
			if(!getInfo) whoattacks.CreateEffect(FXBattle.Goliath);
		}
		if(whoattacks.isSkill(SkillsBattleUnits.WarriorSkill.Hate) && whovictim.main.race == whoattacks.dataSkills._hate.race) {
			dd *= whoattacks.dataSkills._hate.addDamage;
			if(!getInfo) whoattacks.CreateEffect(FXBattle.Hate);
		}
		if(whoattacks.isSkill(SkillsBattleUnits.WarriorSkill.Archer) && whoattacks.AtLeastOneNeighborEnemy()) {
			dd *= whoattacks.dataSkills._archer.value;
		}

		// Keeps the damage interval valid after the luck bonus.
		if(dd.minDamage > dd.maxDamage) { dd.minDamage = dd.maxDamage; }
		r = UnityEngine.Random.Range(0F, 1F);
		// Damage is uniform between min and max. When they are equal it is exactly max.
		dd.damage = dd.minDamage < dd.maxDamage ? dd.minDamage + r * (dd.maxDamage - dd.minDamage) : dd.maxDamage;

		dd.CalculateApplyDamage(whovictim.currentHealth, whovictim.healthCreature, whovictim.currentCountCreatures, true);
		return dd;
	}


	/// <summary>
	/// возвращает случайную точку из имеющихся, в которой юнит может остановиться
	/// </summary>
	/// <param name="currentUnit"> юнит, для которого ведется поиск пути</param>
	/// <param name="speed">скорость юнита</param>
	/// <returns>выбранное значение</returns>
	public static int FindRandomMovePoint(this Unit currentUnit, int speed) {
		MathBattle.UpdateReachablePoints(currentUnit, speed);
		int count = currentUnit.reachablePoints.Count;
		int randomMove = -1;
		if(count > 0) {
			// Frees the unit's own cell so pathfinding does not see the unit blocking itself. The
			// lock is restored below on every path, even when nothing is reachable.
			worldBattle.SetStatusPlace(currentUnit, acCell.Status.Free);
			// Scans from the end of the reachable list and takes the first point with a real path.
			// Returns -1 when no point has one.
			for(int i = count - 1; i > -1; i--) {
				//поледняя возможность проверить есть ли путь до точки
				if(ExGrid.FindPath(currentUnit.localIndexPoint, currentUnit.place.is2x2 ? debugCoverage.indexCell2x2(currentUnit.reachablePoints[i]) : currentUnit.reachablePoints[i], worldBattle.Coverage, currentUnit.place.is2x2).length > 0) {
					randomMove = currentUnit.reachablePoints[i];
					break;
				}
			}
		}
		worldBattle.SetStatusPlace(currentUnit, acCell.Status.Lock);
		return randomMove;
	}
	/// <summary>
	/// являются ли юниты соседями
	/// </summary>
	/// <param name="who"></param>
	/// <param name="whithwhom"></param>
	/// <returns></returns>
	public static bool isNeighbor(this Unit who, Unit whithwhom) {
		// The main hero is never anyone's neighbor, and a unit is never its own neighbor.
		if(who.MainHero || whithwhom.MainHero || who == whithwhom) { return false; }
		int index = !who.place.is2x2 ? who.localIndexPoint : debugCoverage.indexInvertCell2x2(who.localIndexPoint);
		int[] c1 = ExGrid.SelfPoints(index, MathBattle.Width, MathBattle.Height, who.place.is2x2);
		return c1 != null ? MathBattle.AreNeighbors(c1, ExGrid.NeighboringPoints(whithwhom.localIndexPoint, MathBattle.Width, MathBattle.Height, whithwhom.place.is2x2)) : false;

	}


	public static bool AtLeastOneNeighborEnemy(this Unit currentUnit) {
		return currentUnit.FindNeighborEnemy() != null;
	}
	public static Unit FindNeighborEnemy(this Unit currentUnit) {
		return worldBattle.livingWarriors.Find(x=> x.isEnemy != currentUnit.isEnemy && currentUnit.isNeighbor(x));
	}


	public static EntitiesDataBattle.ActionBattle GetAvailableAction(this Unit whoattack) {
		var rt = EntitiesDataBattle.ActionBattle.NoAttack;
		Unit[] attacked = whoattack.listEnemies().ToArray();
		// A unit able to shoot always gets AttackShoot. A melee unit gets Attack only when an
		// enemy is adjacent.
		if(!whoattack.canShoot()) {
			for(int i = 0; i < attacked.Length; i++) {
				if(whoattack.isNeighbor(attacked[i])) {
					rt = EntitiesDataBattle.ActionBattle.Attack;
					break;
				}

			}
		} else {
			rt = EntitiesDataBattle.ActionBattle.AttackShoot;
		}
		return rt;
	}

}
