/// <summary>
/// Holds the quest array that Loading deserializes from the ListQuests XML.
/// </summary>
public static class pQuest
{
  
	public static GameQuest.Quest [] list;
	
	public static void Loading()
	{
		list = XMLLoad.Deserialize<GameQuest.ContainerQuest>("Data","ListQuests").list;
	}
}
