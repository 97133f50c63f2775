/*
 * Story event read from XML, with id, type, stage, index, running mode and a hidden flag. state is
 * not read from XML and holds the event's state during play.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace GameStoryLine
{
	[System.Serializable]
	public class StoryEvent
	{
		[XmlAttributeAttribute]
		public string title = "title event";
		[XmlAttributeAttribute]
		public int id;
		[XmlAttributeAttribute]
		public typeEvent type;
		[XmlAttributeAttribute]
		public int etap;
		[XmlAttributeAttribute]
		public int indexEvent;
		
		[XmlAttributeAttribute]
		public typeRunning running;
		
		[XmlAttributeAttribute]
		public bool isHidden;
		
		[XmlIgnore]
		public typeState state;

		/// <summary>
		/// Copies every field, including state, through the State property.
		/// </summary>
		public StoryEvent(StoryEvent ev)
		{
			title = ev.title;
			id = ev.id;
			type = ev.type;
			etap = ev.etap;
			indexEvent = ev.indexEvent;
			
			running = ev.running;
			
			isHidden =  ev.isHidden;
			State = ev.State;
		}
		
		public StoryEvent(){}

		/// <summary>
		/// A plain wrapper over the state field, with no extra logic.
		/// </summary>
		public typeState State
		{
			get{
				return state;	
			}
			set{
				state = value;	
			}
		}
	}
}
