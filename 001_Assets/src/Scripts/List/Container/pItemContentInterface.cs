/// <summary>Content of a container item: category and id.</summary>
public interface pItemContentInterface {
	/// <summary>
	/// Type and ID are read as a pair to identify a container item's content.
	/// </summary>
	int Type { get; }
	string ID { get; }
}
