/*
 * XML root holding the array of story events.
 */
using System.Xml.Serialization;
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
