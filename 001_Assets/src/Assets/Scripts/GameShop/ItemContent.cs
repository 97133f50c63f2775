/*
 * Describes a shop item: required resources, optional bonuses, category, icon, XML ids, a time and
 * the player level it needs. Type and ID return category and id for pItemContentInterface.
 * indexCell is not serialized and is set at runtime.
 */
using System.Xml.Serialization;
using UnityEngine;
using pShop;

namespace pShop
{
	[System.Serializable]
	public class ItemContent : pItemContentInterface
	{
		public string name = "New Item";
		[SerializeField]
		public string id = "uniq id";
		public string description = "description";
		public int IdObject;
		public cResource[] resourcesRequired;
		public int resourcesCount;
		public int category;
		public cResource[] bonus;
		public int bonusCount;


		public string icon = string.Empty;
		public int[] idXML = new int[2];
		public float time = 25f;


		public int LevelPlayer = 1;

		[System.NonSerialized]
		public int indexCell;

		public ItemContent(){}

		/// <summary>
		/// Copies the resource arrays element by element into new cResource objects.
		/// resourcesRequired and idXML must not be null, while a null bonus stays null. indexCell
		/// is not copied and stays 0.
		/// </summary>
		public ItemContent(ItemContent clone)
		{
			this.name = clone.name;
			this.id = clone.id;
			this.description = clone.description;
			this.resourcesRequired = new cResource[clone.resourcesRequired.Length];
			for(int i=0; i < this.resourcesRequired.Length; i++)
			{
				this.resourcesRequired[i] = new cResource(clone.resourcesRequired[i]);
			}
			if(clone.bonus != null)
			{
				this.bonus = new cResource[clone.bonus.Length];
				for(int i=0; i < this.bonus.Length; i++)
				{
					this.bonus[i] = new cResource(clone.bonus[i]);
				}
			}
			this.bonusCount = clone.bonusCount;
			this.category =  clone.category;
			this.resourcesCount = clone.resourcesCount;
			this.IdObject =  clone.IdObject;
			this.LevelPlayer = clone.LevelPlayer;
			this.icon = clone.icon;
			this.idXML = (int[])clone.idXML.Clone();
			this.time = clone.time;
		}
		public int Type  { get { return category; }}
		
		public string ID { get { return id; }}
	}
}
