/*
 * Stories are read from XML as an array of messages, with a main flag and a help id. isStart,
 * isFinish and indexEvent are not read from XML and hold the story's state during play. Each
 * Message gets its text and speaker name through LangXML.Label, using an id and its stored string.
 */
using System;
using System.Xml.Serialization;

namespace GameStory
{
	[System.Serializable]
	public class Story
	{
		[XmlAttribute]
		public string title = string.Empty;
		
		[XmlAttribute]
		public bool main;
		
		[XmlAttribute]
		public string helpID = string.Empty;
		
		[XmlIgnore]
		public bool isStart;
		
		[XmlIgnore]
		public bool isFinish;

		[XmlIgnore]	
		public int indexEvent;
		
		[XmlArrayAttribute]
		public Message[] messages;
		
		[XmlAttribute]
		public int countMessage;
	}
	
	[System.Serializable]
	public class Message
	{
		[XmlAttribute]
		public string text = string.Empty;
		[XmlAttribute]
		public int idXMLText = -1;
		
		[XmlAttribute]
		public string personaName = string.Empty;
		[XmlAttribute]
		public string iconName = string.Empty;
		[XmlAttribute]
		public int idXMLName = -1;

		public string localizeText
		{
			get{
				return LangXML.Label(idXMLText, text);	
			}
		}
		
		public string localizeNamePersona
		{
			get{
				return LangXML.Label(idXMLName, personaName);	
			}
		}



	}
}
