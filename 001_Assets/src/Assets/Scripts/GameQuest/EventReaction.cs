/*
 * Three values, ID, Process and Resource, numbered 0 to 2.
 */
namespace GameQuest {
	public enum EventReaction {
		ID,
		Process,
		Resource
	}
}
