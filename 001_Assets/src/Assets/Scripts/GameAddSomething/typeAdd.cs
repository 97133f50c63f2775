/*
 * Three values, Artefact, Resource and Skill, numbered 0 to 2.
 */
namespace GameAddSomething {
	public enum typeAdd {
		Artefact,
		Resource,
		Skill
	}
}
