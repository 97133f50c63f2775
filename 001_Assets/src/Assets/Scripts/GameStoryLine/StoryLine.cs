using System.Xml.Serialization;
using EntitiesDataWorld;
using UnityEngine;

namespace GameStoryLine
{
	[XmlRoot("Story_Line")]
	public class StoryLine
	{
		[XmlElementAttribute]
		public StoryEvent[] events;
	}
}
