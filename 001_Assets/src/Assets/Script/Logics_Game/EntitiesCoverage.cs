namespace EntitiesCoverage {
	/// <summary>Battle-grid highlight; each name is a material Resources/Materials/name.</summary>
	public enum TypeCell {
		/// <summary>
		/// Member names double as material names, so renaming one means renaming its material too.
		/// </summary>
		Place,
		PlaceEnemy,
		Walk
	}
}
