/*
 * Shows a battle warrior's info panel once the pointer has rested here for 0.3 seconds, and closes
 * it on exit unless the window is held open. OnHover starts a delayed coroutine and sets Break,
 * which cancels it if the pointer leaves first. ShowInfo finds the warrior data whose tag matches,
 * loads the prefab named after that tag, fills its Unit and hands it to the battle GUI.
 */
using System.Collections;
using EntitiesDataBattle;
using UnityEngine;

public class BrameroOnHover : MonoBehaviour
{
	private bool Break;

	public EntitiesDataBattle.WarriorTag tag = EntitiesDataBattle.WarriorTag.none;

	private float TimeHover = -1f;

	private void OnHover(bool isOver)
	{
		if (isOver)
		{
			Break = false;
			StartCoroutine(ShowForTime(0.3f));
		}
		else
		{
			Break = true;
			// Exit closes the panel only when the info window exists and is not held.
			if ((bool)BrameroColliderInfoWarrior.Instance && !BrameroColliderInfoWarrior.HoldWindow)
			{
				TimeHover = -1f;
				myWin.Panel(_WindowPanel.Window.BattleWarriorInfo, false);
			}
		}
	}

	private IEnumerator ShowForTime(float timeWait)
	{
		yield return new WaitForSeconds(timeWait);
		if (!Break)
		{
			ShowInfo();
		}
	}

	private void ShowInfo()
	{
		Unit unit = null;
		EntitiesDataBattle.Warrior[] list = XMLLoad.Deserialize<EntitiesDataBattle.ListWarrior>("Data", "BattleWarriors").list;
		GameObject prefab = Resources.Load("Prefabs/Battle/Warriors/" + tag, typeof(GameObject)) as GameObject;
		if (!(prefab != null))
		{
			return;
		}
		foreach (EntitiesDataBattle.Warrior warrior in list)
		{
			if (warrior.tag == tag)
			{
				unit = prefab.GetComponent<Unit>();
				unit.main = warrior;
				unit.main.saveDataAttack = new Attack(unit.main.attack);
				unit.currentUnit = unit;
				unit.currentHealth = unit.healthCreature;
				unit.dataSkills.Update(unit.main.attack.skills);
				mGUIBattle.OpenInfoPanel(unit);
				break;
			}
		}
	}
}
