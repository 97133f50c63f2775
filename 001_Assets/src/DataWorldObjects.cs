using UnityEngine;

namespace _DataWorldObjects {
	/// <summary>Worker animation per process; the number is the index of the state in the worker's Animation.</summary>
	public enum animations {
		Action,
		Axe,
		Build,
		Collect,
		Quest,
		Idle,
		Mining,
		MiningHide,
		PlantingSeeds,
		Fishing,
		Research,
		Run,
		Upgrade,
		Walk
	}

	/// <summary>World entity that is kept in the location save data.</summary>
	public interface StateData {
		int GetID { get; }
		int GetLocation { get; }
		string GetTag { get; }
		string GetName { get; }
		Transform GetTransform { get; }
		WorldObjectData DataSaving { get; set; }
		void ApplySaveData();
	}
}
