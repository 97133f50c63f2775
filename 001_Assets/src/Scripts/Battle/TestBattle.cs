/*
 * XML-serializable data for battle setup. TestBattle lists default ally and enemy squads;
 * ListWarrior is the root element for the list of warrior descriptions; Settings, Attack and Buy
 * are the movement, combat and purchase sections of each warrior.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using EntitiesDataBattle;

namespace EntitiesDataBattle
{
	/// <summary>
	/// Тест батл.
	/// </summary>
	[XmlRoot("TestBattle")]
	public class TestBattle
	{
		/// <summary>
		/// Defaults used when the XML has no such elements: Content entries for Defender and Shaman
		/// on the ally side and Witch on the enemy side.
		/// </summary>
		[XmlElement]
		public SquadOfEnemies.Content[] allies = new SquadOfEnemies.Content[]{new SquadOfEnemies.Content( WarriorTag.Defender, 1 ), new SquadOfEnemies.Content( WarriorTag.Shaman, 2 )};
		[XmlElement]
		public SquadOfEnemies.Content[] enemies = new SquadOfEnemies.Content[]{new SquadOfEnemies.Content( WarriorTag.Witch, 1 )};
    }
	/// <summary>
	/// Струкутра хранения данных юнитов на сцене.
	/// 
	/// </summary>
	[XmlRoot("DataOfSqads")]
	public class ListWarrior
	{
		/// <summary>
		/// Each Warrior element of the DataOfSqads root goes into this array.
		/// </summary>
		[XmlElement]
		public Warrior[] list;
		
	}
	
	
	
	

	#region Settings
    [System.Serializable()]
    public class Settings
	{
		[XmlAttribute]
		public float speedRotate = 2;
		[XmlAttribute]
		public float speedMoved = 4;
		/// <summary>
		/// A multiplier that is applied to all animations.s
		/// </summary>
		[XmlAttribute]
        public float speedAnimation = 1;
		/// <summary>
		/// Speed bullets, for distance and ranged attack
		/// </summary>
		[XmlAttribute]
		public float speedBullet = 140;
		[XmlAttribute]
		public float delayFiring = 1;
	}
	
	#endregion
	
	#region Attack
    [System.Serializable()]
    public class Attack
	{
		[XmlAttribute]
		public float health = 100f;
		[XmlAttribute]
		public float minDamage = 1f;
		[XmlAttribute]
		public float maxDamage = 2f;
		[XmlAttribute]
		public int speed = 5;
		[XmlAttribute]
		public float luck = 10;
		[XmlAttribute]
		public float defence = 10;
		[XmlAttribute]
		public float attack = 10;
		/// <summary>
		/// Not read from XML; it is filled in at run time.
		/// </summary>
		[XmlIgnore]
		public float criticalRate;
		[XmlElement]
		public SkillsBattleUnits.WarriorSkill[]	skills;
		[XmlElement]
		public SkillsBattleUnits.WarriorDataSkills dataSkills = new SkillsBattleUnits.WarriorDataSkills();
		/// <summary>
		/// Copies the seven numeric stats only; criticalRate stays 0, skills stays null and
		/// dataSkills gets a new default instance from its initializer.
		/// </summary>
		public Attack( Attack clone )
		{
			this.health = clone.health;
			this.minDamage = clone.minDamage;
			this.maxDamage = clone.maxDamage;
			this.speed = clone.speed;
			this.luck = clone.luck;
			this.defence = clone.defence;
			this.attack = clone.attack;
		}
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to create instances.
		/// </summary>
		public Attack()
		{}
	 }

	#endregion
	
	#region Buy
    [System.Serializable()]
    public class Buy
	{
		[XmlAttribute]
		public string  name = string.Empty;
		[XmlAttribute]
		public int idXMLName = 1;
		[XmlAttribute]
		public string  description = "description warrior";
		[XmlAttribute]
		public int idXMLDescription = 1;
		[XmlAttribute]
		public string nameIcon = string.Empty;
		[XmlAttribute]
		public string[] idRequiredBuilding = new string [0];
		[XmlAttribute]
		public int idXMLRequiredBuilding = 1;
		[XmlElement]
		public cResource price = new cResource( EntitiesDataPlayer.pResources.Money, -100 );
	}
	#endregion
	
}
