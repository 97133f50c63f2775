/*
 * Stores a type, an id and a count to add, read from XML attributes; title joins all three into
 * one readable line.
 */
using System;
using System.Xml.Serialization;
using EntitiesDataPlayer;

namespace GameAddSomething
{
	[System.Serializable]
	public class AddSomething
	{
		[XmlAttribute]
		public typeAdd type;
		
		[XmlAttribute]
		public string id = "id add";
		
		[XmlAttribute]
		public int count = 1;


		public string title  { get { return "Add: " + type + " id: " + id + " count:" + count; } }
	}
}
