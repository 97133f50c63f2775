using System;
using UnityEngine;

// Debug settings of the game, set in the inspector of the scene's debug object.
public class BrameroDebug : MonoBehaviour
{
	[Serializable]
	public class DebugWarrior
	{
		public EntitiesDataBattle.WarriorTag name;

		public int Count = 1;
	}

	public BuildType BuildType;

	// Arena forced for the next battle ((int)ListLocation); -1 = random arena
	public int BattleLocation = -1;

	// Log the name of each sound clip that starts
	public bool ShowClipName;

	// Squads of the test battle (worldBattle.isDebug)
	public DebugWarrior[] FriendWarrior = new DebugWarrior[0];

	public DebugWarrior[] EnemyWarrior = new DebugWarrior[0];

	public static BrameroDebug Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
