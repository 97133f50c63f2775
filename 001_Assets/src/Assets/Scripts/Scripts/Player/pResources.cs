namespace EntitiesDataPlayer {
	/// <summary>Resource kinds; the number indexes Player.countResources and the HUD labels (Exp = level label).</summary>
	public enum pResources {
		None = -1,
		Money,
		Wood,
		Crystals,
		Food,
		Skins,
		Stones,
		Exp,
		Artefact,
		Eat = Food
	}
}
