/*
 * Names a type and an id to unlock, read from XML. isUnLock is not read from XML and is set while
 * playing.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

namespace GameUnLock
{
	[System.Serializable]
	public class UnLock
	{
		[XmlAttribute]
		public typeUnLock type;
		
		[XmlAttribute]
		public string title = "description";
		
		[XmlAttribute]
		public string id = "id object";
		
		[XmlIgnore]
		public bool isUnLock;
	}
}
