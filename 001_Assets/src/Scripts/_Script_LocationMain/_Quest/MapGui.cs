/// <summary>
/// Holds only a static flag, so no instance is needed to read it.
/// </summary>
public class MapGui {
	/// <summary>A story is being shown.</summary>
	public static bool StoryOn;
}
