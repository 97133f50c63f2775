/*
 * XML root that holds the list of squad appearance descriptions.
 */
using System.Xml.Serialization;

namespace AppearEnemiesSquad
{	
	[XmlRoot("Description_appearsquad")]
	public class ContainerAppearSquad
	{
		[XmlElement]
		public AppearSquad[] list;
	}
}
