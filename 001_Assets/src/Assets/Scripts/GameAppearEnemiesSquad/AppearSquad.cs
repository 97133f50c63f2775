/*
 * Describes an enemy squad that appears at a location or cell, with reward resources and squad
 * contents read from XML. If the XML gives no values, the defaults are one award of 100 Money and
 * one Gnoblin entry with count 1.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using _DataLocation;
using EntitiesDataBattle;
using EntitiesDataPlayer;

namespace AppearEnemiesSquad
{
	[System.Serializable]
	public class AppearSquad
	{
		[XmlAttribute]
		public bool randomLocation;

		[XmlAttribute]
		public ListLocation location = ListLocation.None;
		
		[XmlAttribute]
		public int indexCell = -1; 
		
		[XmlAttribute]
		public string id = string.Empty;

		[XmlElement]
		public cResource[] awards = new cResource[1]{new cResource(pResources.Money, 100)};
		
		[XmlAttribute]
		public int countAwards = 1;
		
		[XmlAttribute]
		public int sizeSquad = 1;
		
		[XmlElement]
		public SquadOfEnemies.Content[] squad = new SquadOfEnemies.Content[1]{new SquadOfEnemies.Content(WarriorTag.Gnoblin, 1)};

		public SquadOfEnemies.Content[] initiateSquad
		{
			get{
				// Each read calls Initiate on every entry, from last to first, and then returns
				// the same array. An empty array is returned unchanged.
				for(int i =  squad.Length; i > 0 ; i--)
				{
					squad[i-1].Initiate();
				}
				return squad;
			}
		}
		public string title  { get { return "Squad: " + " Cell: " + indexCell + " Appear: " ; } }
	}
}
