/*
 * XML root that holds the list of story descriptions.
 */
using System.Xml.Serialization;

namespace GameStory
{
	[XmlRoot("Description_stories")]
	public class ContainerStory
	{
		[XmlElement]
		public Story[] list;
	}
}
