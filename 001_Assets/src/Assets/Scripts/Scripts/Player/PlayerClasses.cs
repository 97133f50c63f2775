/*
 * Defines the data classes for the hero's derived combat values and for skills read from XML.
 * AdditionalDataAttack keeps four raw parameters and turns them into combat rates by multiplying
 * them with coefficients from StartingValues. The pSkills classes mirror the skill XML: a root
 * list of containers, each holding dataSkill entries whose influences carry one value per upgrade
 * level. dataSkill tracks its own upgrade level and derives from it the player level needed for
 * the next upgrade and the influence value that applies.
 */
using pSkills;
using System;
using EntitiesDataBattle;
using pArtefacts;
using System.Xml.Serialization;
using UnityEngine;
using Random = UnityEngine.Random;
namespace DataPlayer
{
	[Serializable]
	public class AdditionalDataAttack
	{
		/// <summary>
		/// Rolls a value between the minimum raised by attackMinDamage and the maximum. With attack
		/// 10 and the default coefficients, the range is 2 to 2.
		/// </summary>
		public float damage { get { return Random.Range(startingValues.MinimumDamage + attackMinDamage, startingValues.MaximumDamage); } }

		public float minDamage { get { return startingValues.MinimumDamage; } set { startingValues.MinimumDamage = value; } }

		public float maxDamage { get { return startingValues.MaximumDamage; } set { startingValues.MaximumDamage= value; } }
		
		[XmlRoot("AdditionalData")]
		public class StartingValues
		{
			[XmlAttribute]
			public float MinimumDamage = 1f;

			[XmlAttribute]
			public float MaximumDamage = 2f;
			 
			[XmlAttribute]
			public float AttackMinDamage = 0.1f;
			 
			[XmlAttribute]
			public float CriticalRate = 0.004f;
			 
			[XmlAttribute]
			public float WillPowerSkillDefence = 2f;
			 
			[XmlAttribute]
			public float LuckSkillDefence = 1f;
			 
			[XmlAttribute]
			public float ChanceofMaxDamage = 0.01f;
			 
			[XmlAttribute]
			public float Evasion = 0.004f;
			 
			[XmlAttribute]
			public float SpellPower = 0.049999997f;
			 
			[XmlAttribute]
			public float CriticalSkill = 0.0075f;
			
			public StartingValues(StartingValues clone)
			{
				this.MinimumDamage = clone.MinimumDamage;
				this.MaximumDamage = clone.MaximumDamage;
				this.AttackMinDamage = clone.AttackMinDamage;
				this.CriticalRate = clone.CriticalRate;
				this.WillPowerSkillDefence = clone.WillPowerSkillDefence;
				this.LuckSkillDefence = clone.LuckSkillDefence;
				this.ChanceofMaxDamage = clone.ChanceofMaxDamage;
				this.Evasion = clone.Evasion;
				this.SpellPower = clone.SpellPower;
				this.CriticalSkill = clone.CriticalSkill;
			}

			/// <summary>
			/// XmlSerializer needs this public parameterless constructor.
			/// </summary>
			public StartingValues() { }
		}
		
		/// <summary>
		/// Null unless assigned; every derived value and the copy constructor need it to be set.
		/// </summary>
		public StartingValues startingValues;
		
		/// <summary>
		/// Holds the raw parameters in the order attack, defence, luck, willpower.
		/// </summary>
		private float[] _valuesParameters = new float[4];
		
		public float attack { get { return _valuesParameters[0]; } set { _valuesParameters[0] = value; } }
		
		public float defence { get { return _valuesParameters[1]; } set { _valuesParameters[1] = value; } }
		
		public float luck { get { return _valuesParameters[2]; } set { _valuesParameters[2] = value; } }
		
		public float willpower { get { return _valuesParameters[3]; } set { _valuesParameters[3] = value; } }

		public float attackMinDamage { get { return attack * startingValues.AttackMinDamage; } }

		/// <summary>
		/// With luck 10 and the default coefficients: evasion 0.04, critical rate 0.04, skill
		/// defense 10 and max-damage chance 0.1.
		/// </summary>
		public float evasion { get { return luck * startingValues.Evasion; } }
		
		public float criticalRate { get { return luck * startingValues.CriticalRate; } }
		
		// скилл деффенс
		public float skillDefense { get { return luck * startingValues.LuckSkillDefence; } }
		
		public float chanseofMaxDamage { get { return luck * startingValues.ChanceofMaxDamage; } }
		
		/// <summary>
		/// With willpower 10 and the default coefficients: spell power about 0.5 and critical skill
		/// 0.075.
		/// </summary>
		public float spellpower { get { return willpower * startingValues.SpellPower; } }

		public float criticalskill { get { return willpower * startingValues.CriticalSkill; } }
		
		// Create class of necessary parameters
		public AdditionalDataAttack() { }

		public AdditionalDataAttack(AdditionalDataAttack clone)
		{
			// Copies both the coefficients and the parameter array, so the clone shares no state
			// with the source.
			this.startingValues = new StartingValues(clone.startingValues);
			
			this._valuesParameters = new float[4];
			clone._valuesParameters.CopyTo(this._valuesParameters, 0);
		}
	}
}
namespace pSkills
{
	[XmlRoot("Skills")]
	public class listSkills
	{
		[XmlElement]
		public containerSkill[] list;
	}
	
	[Serializable]
	public class containerSkill
	{
		[XmlAttribute]
		public pID mainSkill;
		
		[XmlElement]
		public dataSkill[] data;
		
		/// <summary>
		/// This field is not read from XML.
		/// </summary>
		[XmlIgnore]
		public int count;
	}
	
	[Serializable]
	public class dataSkill
	{
		[XmlAttribute]
		public pID id;
		
		[XmlAttribute]
		public pID activatingSkill = pID.None;
		
		[XmlAttribute]
		public bool replaces;
		
		[XmlAttribute]
		public bool combat = true;
		
		[XmlAttribute]
		public int typeOfApplying;
		
		/// <summary>
		/// A value of -1 means the skill is not taken. As a public field with no Xml attribute,
		/// XmlSerializer treats it as a child element.
		/// </summary>
		public int _levelCurrent = -1; //getter - текущий апгрейд.
		
		[XmlAttribute]
		public int[] levelsUpgrade = { 1 };
		
		[XmlElement]
		public influenceSkill[] influences;

		[XmlAttribute]
		public bool active;

		[XmlAttribute]
		public bool applyInfluenceToHero;
		
		[XmlIgnore]
		public int coolDown;
		
		[XmlIgnore]
		public int countOfInfluences;

		[XmlIgnore]
		public int countUpgrades;

		[XmlAttribute]
		public int[] idXML = {0, 1};
		
		[XmlAttribute]
		public int maxUpgrade = 1;
		
		//Для копирования на случай для работы локальных (чтоб у врагов не было эффекторов)
		public dataSkill(dataSkill data)
		{
			this.maxUpgrade = data.maxUpgrade;
			// The arrays and influences are shared with the source, so only the level and flag
			// fields are independent. coolDown and the counters are not copied.
			this.levelsUpgrade = data.levelsUpgrade;
			
			this.id = data.id;
			this.activatingSkill =  data.activatingSkill;
			this.replaces = data.replaces;
			this.combat = data.combat;
			this.typeOfApplying = data.typeOfApplying;
			
			this._levelCurrent = data._levelCurrent;

			this.influences = data.influences;
			this.active = data.active;
			this.applyInfluenceToHero = data.applyInfluenceToHero;
			this.idXML = data.idXML;
		}
		
		public dataSkill(){ }

		/// <summary>
		/// Returns the first influence's value at the clamped level.
		/// </summary>
		public float value { get { return influences[0].values[levelCurrent]; } }
		
		public float ValueInfluence(pInfluence type) 
		{
			int i = influences.Length;
			int l = levelCurrent;
			while (i > 0)
			{
				// Influences are searched from the last one, so with duplicate types the later
				// entry wins. A missing type gives 0.
				if (influences[--i].type == type)
					return influences[i].values[l];
			}
			return 0;
		}

		public int levelCurrent
		{
			get
			{
				int l = _levelCurrent;
				int u = levelsUpgrade.Length - 1;
				// Clamps to the range 0..levelsUpgrade.Length-1. With three entries, -1 reads as 0
				// and 4 reads as 2.
				return l < 0 ? 0 : l > u ? u : l;
			}
		}
		
		public int levelUpgrade { get { return _levelCurrent + 1; } }
		
		public void Upgrade()
		{
			_levelCurrent++;
			
		}
		
		// player level to next upgrade
		public int levelPlayerNextUpgrade
		{
			get
			{
				// With maxUpgrade 3 and levelsUpgrade {1, 3, 5}: not taken gives 1, level 0 gives
				// 3, level 1 gives 5 and level 2 gives -1. levelsUpgrade must hold at least
				// maxUpgrade entries.
				return _levelCurrent < maxUpgrade - 1 ? levelsUpgrade[levelUpgrade] : -1;
			}
		}

	}
	
	[Serializable]
	public class influenceSkill
	{
		[XmlAttribute]
		public pInfluence type = pInfluence.None;
		
		[XmlAttribute]
		public float[] values = new float[1];
		
		[XmlAttribute]
		public bool effect;
		
		[XmlAttribute]
		public string templateOutput = string.Empty;
		
		[XmlAttribute]
		public int idXML;
		
		public string[] localize(int level)
		{
			// The first entry is the localized label and the second is the formatted value.
			string[] res = new string[2];
			
			res[0] = LangXML.Label(idXML, type.ToString());
			float val = this.values[level];
			res[1] = val.ToString();
			if (!string.IsNullOrEmpty(templateOutput))
			{
				bool percent = false;

				string pre = string.Empty; 
				string post = string.Empty;
				string lang = string.Empty;
				
				bool ifVal = false;
				bool ifLang = false;
				
				// The first 'v' marks where the value goes; text before it becomes the prefix and
				// text after it the suffix. The first '{' starts a label number read up to '}',
				// where parsing stops.
				for (int i = 0; i < templateOutput.Length; i++)
				{
					char c = templateOutput[i];
					
					if (!ifVal && c.Equals('v')) ifVal = true;
					else if(!ifLang && c.Equals('{')) ifLang = true;
					else if (ifLang)
					{
						if (c.Equals('}')) break;
						else lang += c;
					}
					else
					{
						// A '%' outside braces switches to percent output and also stays in the
						// text.
						if (!percent && c.Equals('%')) percent = true;
						if (!ifVal)
							pre += c;
						else
							post += c;
					}
				}
				
				if (percent) val *= 100;
				
				// The template "+v% {12}" with value 0.25 gives "+25% " followed by the label with
				// index 12.
				res[1] = pre + val + post;
				
				if (!string.IsNullOrEmpty(lang))
				{
					int i = -1;
					// A label number that does not parse adds nothing.
					if (!int.TryParse(lang, out i)) i = -1;
					
					if (i > -1)
						res[1] += LangXML.Label(i);
				}
			}
			
			return res;
		}
	}
}
