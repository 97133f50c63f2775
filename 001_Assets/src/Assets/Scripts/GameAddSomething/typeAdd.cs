namespace GamepAddSomething {
	public enum typeAdd {
		Artefact,
		Resource,
		Skill
	}
}
