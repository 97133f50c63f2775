/*
 * Enums for battle actions and for warrior race, settlement and tag.
 */
namespace EntitiesDataBattle {
	public enum ActionBattle {
		None,
		NoAttack,
		NoMoved,
		ApplySkillPlayer,
		Attack,
		AttackDeffered,
		AttackShoot,
		Move,
		MoveToTarget,
		/// <summary>
		/// Shoot is an alias that shares the number 6 with AttackShoot.
		/// </summary>
		Shoot = AttackShoot
	}

	public enum WarriorRace {
		none,
		animal
	}

	public enum WarriorSettlement {
		none,
		any,
		colony,
		enemy
	}

	/// <summary>Warrior kind; names are prefab and icon names.</summary>
	public enum WarriorTag {
		/// <summary>
		/// none is -1, so an unset field holds 0, which is Defender; Hero is 13.
		/// </summary>
		none = -1,
		Defender,
		Hunter,
		Shaman,
		Jagular,
		Leader,
		AncientSnake,
		Gnoblin,
		Wolf,
		Troll,
		Witch,
		Ogre,
		Velociraptor,
		Carnotaurus,
		Hero
	}
}
