/*
 * Shared data types for battle. HeroAttack holds hero stats whose damage, luck, will power and
 * defence include bonuses from totems counted on the current location. hangedEffectSkill and
 * infoHangingEffectSkill describe effects placed on units. Warrior is the XML-serialized unit
 * description and also holds runtime counts. DataInput sorts raycast hits into GUI, warrior and
 * battle-place results. Statistic collects deaths per warrior tag and side and later splits them,
 * against the surviving units, into sorted result lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EntitiesDataBattle
{
	[System.Serializable]
	public class HeroAttack
	{
        /// <summary>
        /// Damage added to both minimum and maximum damage for each Totem3; the field is static and
        /// mutable, so changing it affects every HeroAttack at once.
        /// </summary>
        public static int CountDamageForTotem3 = 15;
      
        public float minimumDamageAttack;
        public int speed;
        public float chanceEvasion;
        public float chanceMaxDamage;
        public float chanceCriticalDamage;
        public float criticalPower;
        public float health;
        public float healPower;
        public float chanceCriticalSkillDamage;
        public float SpellPower;
        public float minimumDamage = 1f;
        public float maximumDamage = 2f;
        public float luck = 1f;
        public float willPower = 1f;
        public float attack = 1f;
        public float defence = 1f;
        
        public HeroAttack()
        {
        }
		/// <summary>
		/// Values go through the totem-aware properties, so the stored fields exclude the totem
		/// bonuses in effect at construction time.
		/// </summary>
		public HeroAttack( float _minimumDamage, float _maximumDamage, float _luck, float _willPower, float _attack, float _defence, float _minimumDamageAttackK ) 
		{
			this.MinimumDamage = _minimumDamage;
			this.MaximumDamage = _maximumDamage;
           this.Luck = _luck;
            this.WillPower = _willPower;
            this.attack = _attack;
            this.Defence = _defence;
            this.minimumDamageAttack = _minimumDamageAttackK ;
			
		}
		/// <summary>
		/// Copies only these seven stats; speed, health, the chances and the powers keep their
		/// defaults. Reading the clone's properties and writing them back leaves the raw fields
		/// unchanged as long as the totem counts stay the same.
		/// </summary>
		public HeroAttack( HeroAttack clone ) 
		{
			this.MinimumDamage = clone.MinimumDamage;
			this.MaximumDamage = clone.MaximumDamage;
           this.Luck = clone.Luck;
            this.WillPower = clone.WillPower;
            this.attack = clone.attack;
            this.Defence = clone.Defence;
            this.minimumDamageAttack = clone.minimumDamageAttack ;
			
		}
		/// <summary>
		/// Returns a string representation of the current object instance  
		/// </summary>
		public override string ToString () 
		{
			// must return a human-readable string
			return "Damage: (" + MinimumDamage + "-" + MaximumDamage + ") Attack: " + attack + " Defence " + Defence
                + " Will Power " + WillPower + " Luck: " + Luck + " Minimum Damage Attack K " + minimumDamageAttack;
		}
		
		public float MinimumDamage
		{
			get
			{											
				// The bonus is the first entry that gDataLocations.CountObjects returns for the
				// single tag, times CountDamageForTotem3, and it is queried on every read.
				int [] totem3 = gDataLocations.CountObjects( new string [] { "Totem3" } );
				return this.minimumDamage + totem3[0] * CountDamageForTotem3;			
			}
			set
			{
				int [] totem3 = gDataLocations.CountObjects( new string [] { "Totem3" } );
				// The setter removes the current bonus, so a get after a set returns the same
				// value. Example with 2 Totem3: setting 12 stores 12 - 30 = -18, and the getter
				// returns -18 + 30 = 12. If the totem count changes in between, the value read
				// back shifts.
				this.minimumDamage = value - totem3[0] * CountDamageForTotem3;
			}
		}
		public float MaximumDamage
		{
			get
			{
				int [] totem3 = gDataLocations.CountObjects( new string [] { "Totem3" } );				
				return this.maximumDamage + totem3[0] * CountDamageForTotem3;			
			}
			set
			{
				int [] totem3 = gDataLocations.CountObjects( new string [] { "Totem3" } );
				this.maximumDamage = value - totem3[0] * CountDamageForTotem3;
			}
		}
		
		public float Luck
		{
			get
			{
				//тотем лидерства
				int [] totem1 = gDataLocations.CountObjects( new string [] { "Totem1" } );
				// Each Totem1 adds one point of luck on read and removes one on write, the same
				// way Totem3 works for damage.
				return this.luck + totem1[0];			
			}
			set
			{
				int [] totem1 = gDataLocations.CountObjects( new string [] { "Totem1" } );
				this.luck = value - totem1[0];
			}
		}
		public float WillPower
		{
			get
			{
				//тотем силы
				int [] totem4 = gDataLocations.CountObjects( new string [] { "Totem4" } );
				return this.willPower + totem4[0];			
			}
			set
			{
				int [] totem4 = gDataLocations.CountObjects( new string [] { "Totem4" } );
				this.willPower = value - totem4[0];
			}
		}
		public float Defence
		{
			get
			{
				//тотем защиты
				int [] totem2 = gDataLocations.CountObjects( new string [] { "Totem2" } );
				return this.defence + totem2[0];			
			}
			set
			{
				int [] totem2 = gDataLocations.CountObjects( new string [] { "Totem2" } );
				this.defence = value - totem2[0];
			}
		}
		/// <summary>
		/// The fields are cleared through the setters, so afterwards Luck, WillPower and Defence
		/// return just the current totem counts; the damage range is not reset.
		/// </summary>
		public void Reset()
		{
			Luck = 0;
			WillPower = 0;
			attack = 0;
			Defence = 0;
            minimumDamageAttack = 0;
		}
	}
		
		
	/// <summary>
	/// Навешанный эфферкт скила, на юнита, или навешанная аура скила на юнита
	/// </summary>
	public class hangedEffectSkill
	{	
		public float value = 1;
		public bool active = true;
		public int balanceTurns;
		public int countTurns;
		public pSkills.pID skillPlayer = pSkills.pID.None;
		public SkillsBattleUnits.WarriorSkill skillWarrior = SkillsBattleUnits.WarriorSkill.None;
		/// <summary>
		/// Values.
		/// Можно передавать любые данные, для обработки навешенного эффекта,необходимо настроить processActiveEffect.
		/// </summary>
		public float[] listValues;
		public GameObject effect;
		public bool constantly;
		
		public hangedEffectSkill( pSkills.pID _skillPlayer, int periodTurn, params float[] _values)
		{
			// countTurns keeps the full period while balanceTurns is set to the same value at the
			// start.
			countTurns = balanceTurns = periodTurn;
			skillPlayer = _skillPlayer;
			// At least one value must be passed, because the first element becomes value; the
			// whole array stays available in listValues.
			value = _values[0];
			listValues = _values;
		}
		public hangedEffectSkill( pSkills.pID _skillPlayer, int periodTurn, float _value)
		{
			countTurns = balanceTurns = periodTurn;
			skillPlayer = _skillPlayer;
			value = _value;
		}
		public hangedEffectSkill( SkillsBattleUnits.WarriorSkill _skill, int periodTurn, float _value)
		{
			countTurns = balanceTurns = periodTurn;
			skillWarrior = _skill;
			value = _value;
		}
		
		
		/// <summary>
		/// Destroys the attached visual effect if there is one; the effect object itself stays
		/// referenced.
		/// </summary>
		public void Clear()
		{
			if( effect != null )
			{
				GameObject.Destroy( effect );
			}
		}	
		#region EQUALS
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
		/// <summary>
		/// Two effects are equal when both skill ids match, whatever their value, turns or visual
		/// effect.
		/// </summary>
		public override bool Equals ( object obj )
		{
			hangedEffectSkill tempObj = (hangedEffectSkill)obj;
			return tempObj.skillPlayer == skillPlayer && tempObj.skillWarrior == skillWarrior;
		}
		#endregion
	}
	
	/// <summary>
	/// Pairs an effect with a counter that starts at 1.
	/// </summary>
	public class infoHangingEffectSkill
	{
		public hangedEffectSkill effect;
		public int count;
		public infoHangingEffectSkill( hangedEffectSkill _effect )
		{
			effect = _effect;
			count = 1;
		}
		
	}
		
		
		
		
	/// <summary>
	/// XML-loaded warrior description: tag, level, race and settlement are attributes, while buy,
	/// attack and settings are child elements.
	/// </summary>
	[System.Serializable]
	public class Warrior
	{
		[XmlAttribute]
		public WarriorTag tag = WarriorTag.none;
		[XmlAttribute]
		public int level = 1;
		[XmlAttribute]
		public WarriorRace race = WarriorRace.none;
		[XmlAttribute]
		public WarriorSettlement settlement = WarriorSettlement.none;
        
		
		[XmlElement]
		public Buy buy;
		[XmlElement]
		public Attack attack;
       
		[XmlElement]
		public Settings settings;
		
		#region Info

        /// <summary>
        /// The fields in this region are runtime state, excluded from both binary and XML
        /// serialization.
        /// </summary>
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int currentCount = 1;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int startCount = 1;
        [System.NonSerialized][System.Xml.Serialization.XmlIgnore]
        public float currentHealth;
       
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int countMaxPossible;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int countRequiredBuilding;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public Attack saveDataAttack;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int countAll;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int countAvailable;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int maxCountCanBuy;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public int maxCountCanAdd;
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public bool enoughFunds;
		#endregion
	}
		
	
	/// <summary>
	/// Summarizes one input raycast: which layers were hit, which live units were picked, and which
	/// battle-place point was hit.
	/// </summary>
	public struct DataInput
	{
		/// <summary>
		/// Layer numbers compared with each hit collider's GameObject layer.
		/// </summary>
		private const int LayerGUI = 11;
		private const int LayerWarrior = 8;   
        private const int LayerBattlePlace = 15;
		
		public Unit unit;
		public Unit unitEnemy;
		public bool isHitBattlePlace;
		public bool isHitEnemy;
		public bool isHitGUI;
		public bool isHitWarrior;
		public bool isHitAlly;
		public bool isHitHero;
        public int indexPoint;
		public Collider GUICollider;
		
		public DataInput( RaycastHit[] hits , Vector3 inputPosition)
		{
			isHitHero = false;
			isHitBattlePlace = false;
			isHitEnemy = false;
			isHitGUI = false;
			isHitWarrior = false;
			isHitAlly = false;
			unit = null;
			unitEnemy = null;
            indexPoint = -1;
			GUICollider = null;
					
			
			Collider tempCollider = null;
			Unit tempUnit = null;
			// A null hits array leaves every result at its reset value: nothing hit, no units, and
			// indexPoint -1.
			if(hits != null)
			{
                for (int i = 0, c = hits.Length; i < c; i++ )
				{                    
					tempCollider = hits[i].collider;
					switch( tempCollider.gameObject.layer)
					{
					case LayerGUI:
						isHitGUI = true;
						GUICollider = tempCollider;
						break;
					// Once the hero has been found, later warrior hits are skipped; the same
					// happens once both an enemy and an ally are found.
					case LayerWarrior:					
						if(isHitHero)
						{
							break;
						}
						if(isHitEnemy && isHitAlly)
						{
							break;
						}
						tempUnit = tempCollider.GetComponent<Unit>();
						// The hero is stored in unit even if it is not alive, and it replaces an
						// ally picked earlier.
						if(tempUnit.MainHero)
						{
							isHitHero = true;
							unit = tempUnit;
						}
						else
						{
							// Dead non-hero units are ignored. Among live ones a later hit of the
							// same side replaces an earlier one.
							if(ExUnitBattle.isLive(tempUnit))
							{
								isHitWarrior = true;
								if(tempUnit.isEnemy)
								{
									isHitEnemy = true;
									unitEnemy = tempUnit;
								}
								else
								{	
									unit = tempUnit;						
									isHitAlly = true;
								}
							}
						}
						break;
                    case LayerBattlePlace:
                        {
                            isHitBattlePlace = true;
                            // The point index comes from debugCoverage.InputIndexPoint for the
                            // input position, not from the hit point.
                            indexPoint = debugCoverage.InputIndexPoint( inputPosition );
                        }
                        break;
                	}
				}
			}
			
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override bool Equals( System.Object obj )
		{
			DataInput temp = (DataInput)obj;
			// isHitWarrior, isHitAlly and isHitHero are not compared directly; ally and hero hits
			// show up only through unit.
			return temp.isHitGUI == isHitGUI && 
				temp.isHitEnemy == isHitEnemy && 
				temp.isHitBattlePlace == isHitBattlePlace && 
                temp.indexPoint == indexPoint && 
				temp.GUICollider == GUICollider && 
				temp.unitEnemy == unitEnemy &&
				temp.unit == unit;
		}
		
		public override string ToString()
		{
			return "Is Hit: GUI=" + isHitGUI + " Enemy=" + isHitEnemy + " Place=" + isHitBattlePlace;
		}
		
		public Unit mainUnit
		{
			get
			{
				// An enemy under the input takes priority over an ally or the hero.
				return unitEnemy != null? unitEnemy: unit;
			}
		}
		public bool EqualsGUITag( string tag )
		{			
			// Needs a GUI hit first, because GUICollider is set only when a collider on the GUI
			// layer was hit.
			return GUICollider.tag.Equals( tag );
			
		}
	}
	
	/// <summary>
	/// Static statistic.
	/// </summary>
	public static class Statistic
	{		
		public const string DeadCreatures = "DeadCreatures";
		private static Dictionary<string,int> hp;
        public static List<StataWarrior> RegisteredWarriors = new List<StataWarrior>();
		
        /// <summary>
        /// Only the DeadCreatures type is recorded; other type strings are ignored. Counts add up
        /// per pair of tag and side.
        /// </summary>
        public static void Register( string type, bool isEnemy, WarriorTag tag, int value )
		{
			switch( type )
			{
			case DeadCreatures: //sum killed allies and enemies

                    StataWarrior temp = RegisteredWarriors.Find(x=> x.tag.Equals( tag ) && x.isEnemy == isEnemy);
                    if (temp != null && temp.isEnemy == isEnemy)
                    {
                        temp.count += value;
                    }
                    else
                    {
                        RegisteredWarriors.Add(new StataWarrior(tag, value, isEnemy));
                    }

				break;
			}
		}
        /// <summary>
        /// Replaces the list instead of clearing it, so lists handed out earlier keep their
        /// contents.
        /// </summary>
        public static void Clear()
        {
            RegisteredWarriors = new List<Statistic.StataWarrior>();
        }
		
		/// <summary>
		/// out name warrior, count
		/// </summary>
        public static List<List<StataWarrior>> splitLossesWarriors(List<Unit> balancedWarriors)
		{            
            List<StataWarrior> savedWarriors = new List<StataWarrior>();
            List<StataWarrior> deadAllies = new List<StataWarrior>();
            List<StataWarrior> deadEnemies = new List<StataWarrior>();

            foreach (StataWarrior w in RegisteredWarriors)
            {
                // The copies keep savedWarriors in the same order as RegisteredWarriors, which the
                // index loop below relies on.
                StataWarrior copy = new StataWarrior(w);
                savedWarriors.Add(copy);
                if (copy.isEnemy)
                {
                    deadEnemies.Add(copy);
                }
                else
                {
                    deadAllies.Add(copy);
                }
            }

            #region Balance Warriors
            foreach (Unit warrior in balancedWarriors)
            {
                
                    // Subtracts surviving units from the registered entries themselves, so
                    // RegisteredWarriors is changed by this call. Example: 5 allied Defenders
                    // registered and 3 still alive leaves 2 and sets wasChanged; the count is
                    // clamped at 0.
                    StataWarrior temp = RegisteredWarriors.Find(x => x.tag.Equals(warrior.main.tag) && x.isEnemy == warrior.isEnemy);
                    if (temp != null)
                    {
                        temp.wasChanged = true;
                        temp.count -= warrior.main.currentCount;
                        if (temp.count < 0)
                        {
                            temp.count = 0;
                        }
                    }
                
            }
            #endregion
            List<StataWarrior> killsAllies = new List<StataWarrior>();
            List<StataWarrior> killsEnemies = new List<StataWarrior>();
            for (int i = 0, count = savedWarriors.Count; i < count; i++)
            {
                StataWarrior saveWarrior = new StataWarrior(savedWarriors[i]);


                // Entries without a matching survivor keep the saved count; entries with nothing
                // left are dropped.
                int countLost = RegisteredWarriors[i].count;
                if (!RegisteredWarriors[i].wasChanged)
                {
                    countLost = saveWarrior.count;
                }
                if (countLost < 1)
                {
                    continue;
                }
                saveWarrior.count = countLost;
                if (saveWarrior.isEnemy)
                {					
					killsEnemies.Add(saveWarrior);
                }
                else
                {    
					killsAllies.Add(saveWarrior);
					
                }
                
            }
            killsAllies.Sort();
            killsEnemies.Sort();
            List<List<StataWarrior>> result = new List<List<StataWarrior>>(4);
            result.Add(killsEnemies);
            result.Add(killsAllies);
            result.Add(deadAllies);
            result.Add(deadEnemies);


            savedWarriors.Clear();
            return result;
        }
        public class StataWarrior : System.IComparable<StataWarrior>
        {
            public WarriorTag tag = WarriorTag.none;
            public int count;
            public bool isEnemy;
            public bool wasChanged;
            public StataWarrior(WarriorTag _tag,int _count, bool _isEnemies)
            {
                tag = _tag;
                count = _count;
                isEnemy = _isEnemies;
            }
            /// <summary>
            /// wasChanged is not copied, so a copy starts with it false.
            /// </summary>
            public StataWarrior(StataWarrior clone)
            {
                this.tag = clone.tag;
                this.count = clone.count;
                this.isEnemy = clone.isEnemy;
            }
            public int CompareTo(StataWarrior comp)
            {
                // A null value means that this object is greater. 
                if (comp == null)
                {
                    return 1;
                }

                // Sorts by count in descending order.
                return -this.count.CompareTo( comp.count );
            }
        }
		
	}
}
