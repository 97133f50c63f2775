/*
 * XML root that holds the list of quest descriptions.
 */
using System.Xml.Serialization;

namespace GameQuest
{
	[XmlRoot("Description_quests")]
	public class ContainerQuest
	{
		[XmlElement]
		public Quest[] list;
	}
}
