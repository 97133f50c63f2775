/*
 * Three values, Actions, GUIButton and WorldObject, numbered 0 to 2.
 */
namespace GameUnLock {
	public enum typeUnLock {
		Actions,
		GUIButton,
		WorldObject
	}
}
