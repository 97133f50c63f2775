/*
 * Writes experience into a label as current/needed, taking the needed amount from
 * Player.LevelTable at the next level.
 */
using UnityEngine;

public class ExpBar : MonoBehaviour
{
	public UILabel lblExp;

	public static ExpBar Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public void SetExpCount(int curExp)
	{
		lblExp.text = LangXML.Label(471) + " " + curExp + "/" + Player.LevelTable[Player.Level + 1];
	}
}
