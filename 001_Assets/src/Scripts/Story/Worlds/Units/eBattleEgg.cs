using UnityEngine;

// Egg laid in battle by a warrior with the Egg skill (Unit.ToActiveSkill). It does not act; at the start of
// turn endTurn, if still alive, it hatches: the egg leaves its cell and a squad of egg.instantWarrior
// with the egg's creature count and side takes its place.
public class eBattleEgg : MonoBehaviour
{
	private SkillsBattleUnits.Egg egg;

	private int endTurn;

	private Unit unit;

	public void Initiate(SkillsBattleUnits.Egg egg, int endTurn, Unit unit)
	{
		this.egg = egg;
		this.endTurn = endTurn;
		this.unit = unit;
		worldBattle.messageNextTurn -= OnNextTurn;
		worldBattle.messageNextTurn += OnNextTurn;
	}

	private void OnNextTurn(int turn)
	{
		if (unit == null || unit.isDead)
		{
			worldBattle.messageNextTurn -= OnNextTurn;
			return;
		}
		if (turn < endTurn)
		{
			return;
		}
		worldBattle.messageNextTurn -= OnNextTurn;
		Hatch();
	}

	private void Hatch()
	{
		int count = unit.currentCountCreatures;
		bool isEnemy = unit.isEnemy;
		// 1x1 cell of the egg (CreateUnit takes a 1x1 cell)
		int point = unit.indexPoint;

		unit.isDead = true;
		worldBattle.SetStatusPlace(unit, acCell.Status.Free);

		GameObject prefab = DataBattle.Get(egg.instantWarrior);
		if (prefab != null)
		{
			Unit warrior = worldBattle.CreateUnit(prefab, point, true);
			warrior.UpdateData(count, isEnemy);
		}
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		worldBattle.messageNextTurn -= OnNextTurn;
	}
}
