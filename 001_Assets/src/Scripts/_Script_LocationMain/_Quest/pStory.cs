/// <summary>
/// Holds the story array that Loading deserializes from the ListStories XML.
/// </summary>
public static class pStory
{
	public static GameStory.Story [] list;
	public static void Loading()
	{
		list = XMLLoad.Deserialize<GameStory.ContainerStory>("Data","ListStories").list;
	}

}
