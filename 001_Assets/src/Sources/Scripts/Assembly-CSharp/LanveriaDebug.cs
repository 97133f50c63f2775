/*
 * Holds two public tuning percentages, the second defaulting to 75, reachable through a static
 * Instance; Update and OnGUI are empty.
 */
using UnityEngine;

public class LanveriaDebug : MonoBehaviour
{
	public float ПроцентПослеВыполненияРаботы;

	public float ПроцентПриОтдачеПриказа = 75f;

	public static LanveriaDebug Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
	}
}
