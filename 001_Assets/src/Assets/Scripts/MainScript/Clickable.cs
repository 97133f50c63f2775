/// <summary>Object that reacts to the pointer in the game world.</summary>
public interface Clickable {
	bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false);
	void OnHoverPointer(bool isOver);
}
