/*
 * Skill parameter records for battle warriors, laid out for XmlSerializer: each skill type carries
 * its tuning values as XML attributes, and WarriorDataSkills holds one instance of each as an
 * element. The WarriorDataSkills constructor fills default values, Update builds the list of skill
 * objects for a set of ids and registers them in a static cache, and GetData reads that cache by
 * id. Several skills roll chances with UnityEngine.Random, usually as a per-creature chance capped
 * at a maximum.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitiesDataBattle;

namespace SkillsBattleUnits{

	/// <summary>
	/// Holds one object per skill; IsNullable = false means a null field is left out of the XML
	/// rather than written as nil.
	/// </summary>
	[Serializable]
	public class WarriorDataSkills {

		[XmlElement(IsNullable=false)]
		public ArcheryRoots _archeryRoots;
		[XmlElement(IsNullable=false)]
		public David _david;
		[XmlElement(IsNullable=false)]
		public Goliath _goliath;
		[XmlElement(IsNullable=false)]
		public Hate _hate;
		[XmlElement(IsNullable=false)]
		public ThrowAx _throwAx;
		[XmlElement(IsNullable=false)]
		public GCD_1 _gcd;
		[XmlElement(IsNullable=false)]
		public AnimalFear _animalFear;
		[XmlElement(IsNullable=false)]
		public FireBreath _fireBreath;
		[XmlElement(IsNullable=false)]
		public Howl _howl;
		[XmlElement(IsNullable=false)]
		public Protector _protector;
		[XmlElement(IsNullable=false)]
		public GreaterProtect _greaterProtect;
		[XmlElement(IsNullable=false)]
		public Rabid _rabid;
		[XmlElement(IsNullable=false)]
		public Disruption _disruption;
		[XmlElement(IsNullable=false)]
		public Charge _charge;
		[XmlElement(IsNullable=false)]
		public BattleHungry _battleHungry;
		[XmlElement(IsNullable=false)]
		public Retaliator _retaliator;
		[XmlElement(IsNullable=false)]
		public Curse _curse;
		[XmlElement(IsNullable=false)]
		public Splash _splash;
		[XmlElement(IsNullable=false)]
		public Carnivore _carnivore;
		[XmlElement(IsNullable=false)]
		public Fortificate _fortificate;
		[XmlElement(IsNullable=false)]
		public Shielder _shielder;
		[XmlElement(IsNullable=false)]
		public Disperse _disperse;
		[XmlElement(IsNullable=false)]
		public FireNova _fireNova;
		[XmlElement(IsNullable=false)]
		public AttacksTwice _attacksTwice;
		[XmlElement(IsNullable=false)]
		public Breed _breed;
		[XmlElement(IsNullable=false)]
		public Egg _egg;
		[XmlElement(IsNullable=false)]
		public BattleCry _battleCry;
		[XmlElement(IsNullable=false)]
		public FragileMirror _fragileMirror;
		[XmlElement(IsNullable=false)]
		public Archer _archer;

		/// <summary>
		/// Runtime-only result of Update, never serialized.
		/// </summary>
		[XmlIgnore]
		public List<SkillBase> list = new List<SkillBase>();

		/// <summary>
		/// Default tuning for every skill; classes built with no arguments keep their field
		/// initializers.
		/// </summary>
		public WarriorDataSkills (){
			_david = new David (2f, 4);
			_goliath = new Goliath(2f , 1);
			_hate  = new Hate (1f, WarriorRace.animal);
			_archer = new Archer(0.5f);
			_greaterProtect = new GreaterProtect(3f);
			_battleHungry = new BattleHungry (1f);
			_shielder = new Shielder(1f);
			_disperse = new Disperse(0.5f);
			_fireNova = new FireNova(50f);
			_carnivore = new Carnivore(WarriorRace.animal);
			_battleCry = new BattleCry(2f, 2);
			// Positional values follow each constructor's parameter order: Rabid and Howl take the
			// effect value, chance, cap and period; Egg takes health, defence, part, cooldown,
			// period and the warrior name.
			_rabid  = new Rabid ( 10f, 0.02f, 0.15f, 2);
			_howl = new Howl(0.5f, 0.01f, 0.65f, 1);
			_curse   = new Curse (0.02f, 1);
			_fragileMirror = new FragileMirror (0.5f, 5);
			_animalFear = new AnimalFear (0.015f, 0.5f);
			_disruption = new Disruption (-2f);
			_breed = new Breed (0.05f);
			_egg = new Egg(50f, 75f, 0.6f, 2, 3, "Hunter");
			_protector = new Protector ();
			_retaliator = new Retaliator ();
			_splash = new Splash ();
			_throwAx = new ThrowAx ();
			_gcd     = new GCD_1 ();
			_fortificate = new Fortificate ();
			_fireBreath = new FireBreath ();
			_charge = new Charge ();
			_attacksTwice = new AttacksTwice ();

			_archeryRoots = new ArcheryRoots ();
			_archeryRoots.id = WarriorSkill.ArcheryRoots;
			_archeryRoots.idXML = new int[]{456, 457};
		}

		/// <summary>
		/// Shared instance that GetData uses as the source for ArcheryRoots.
		/// </summary>
		public static readonly WarriorDataSkills current = new WarriorDataSkills();

		/// <summary>
		/// Indexed by the numeric value of WarriorSkill, so every id passed in must be below 30 or
		/// the access throws; static, so shared by all instances.
		/// </summary>
		private static SkillBase[] cachedData = new SkillBase[30];
		/// <summary>
		/// Returns the cached object for id. On a miss only ArcheryRoots falls back to the shared
		/// instance, without storing it; any other id logs a message and returns null.
		/// </summary>
		public static SkillBase GetData (WarriorSkill id){
			SkillBase data = cachedData [(int) id];

			if (data == null){
				switch (id){
				case WarriorSkill.ArcheryRoots:
					data = current._archeryRoots;
					break;
				default:
					Debug.Log ("Нужно определить данные для повешенных эффектов");
					break;
				}
			}

			return data;
		}


		/// <summary>
		/// Maps each id to this instance's object in input order; ids without a case, such as
		/// ArcheryRoots or None, are skipped, and a repeated id adds the same object twice.
		/// </summary>
		public void Update (WarriorSkill[] idSkills){
			int countIdSkills = idSkills.Length;

			SkillBase data = null;

			// Cleared first, so list reflects only the latest call.
			list.Clear ();

			for (int i = 0; i < countIdSkills; i++){
				data = null;
				switch (idSkills[i]) {
				case WarriorSkill.AnimalFear:
					data = _animalFear;
					break;
				case WarriorSkill.Archer:
					data = _archer;
					break;
				case WarriorSkill.AttacksTwice:
						data = _attacksTwice;
					break;
				case WarriorSkill.BattleCry:
					data = _battleCry;
					break;
				case WarriorSkill.BattleHungry:
					data = _battleHungry;
					break;
				case WarriorSkill.Breed:
					data = _breed;
					break;
				case WarriorSkill.Carnivore:
					data = _carnivore;
					break;
				case WarriorSkill.Charge:
					data = _charge;
					break;
				case WarriorSkill.Curse:
					data = _curse;
					break;
				case WarriorSkill.David:
					data = _david;
					break;
				case WarriorSkill.Disperse:
					data = _disperse;
					break;
				case WarriorSkill.Disruption:
					data = _disruption;
					break;
				case WarriorSkill.Egg:
					data = _egg;
					break;
				case WarriorSkill.FireBreath:
					data = _fireBreath;
					break;
				case WarriorSkill.Howl:
					data = _howl;
					break;
				case WarriorSkill.FireNova:
					data = _fireNova;
					break;
				case WarriorSkill.Fortificate:
					data = _fortificate;
					break;
				case WarriorSkill.FragileMirror:
					data = _fragileMirror;
					break;
				case WarriorSkill.GCD_1:
					data = _gcd;
					break;
				case WarriorSkill.Goliath:
					data = _goliath;
					break;
				case WarriorSkill.GreaterProtect:
					data = _greaterProtect;
					break;
				case WarriorSkill.Hate:
					data = _hate;
					break;
				case WarriorSkill.Protector:
					data = _protector;
					break;
				case WarriorSkill.Rabid:
					data = _rabid;
					break;
				case WarriorSkill.Retaliator:
					data = _retaliator;
					break;
				case WarriorSkill.Shielder:
					data = _shielder;
					break;
				case WarriorSkill.Splash:
					data = _splash;
					break;
				case WarriorSkill.ThrowAx:
					data = _throwAx;
					break;
				}

				if (data != null){
					list.Add (data);
					// The cache key is the object's own id field, not the requested id, and the
					// first object registered under a key stays there for every instance.
					int skillId = (int) data.id;
					if (cachedData[skillId] == null)
						cachedData[skillId] = data;
				}
			}
		}
	}

	/// <summary>
	/// XmlSerializer needs a public parameterless constructor on each subclass, which is why they
	/// declare an empty one beside the one taking values.
	/// </summary>
	[Serializable]
	public class SkillBase{
		
		[XmlAttribute]
		public WarriorSkill id = WarriorSkill.None;
		[XmlAttribute]
		public int[] idXML = new int[] {300, 301};
		[XmlAttribute]
		public bool active;
		
		/// <summary>
		/// Loads from Resources on every access, with the path built from the enum name of id;
		/// nothing is cached here.
		/// </summary>
		public Texture Icon{
			get{
				return Resources.Load<Texture> ("Textures/WarriorSkills/" + id.ToString());
			}
		}
	}

	[Serializable]
	public class ArcheryRoots: SkillBase{}

	[Serializable]
	public class David : SkillBase{
		[XmlAttribute]
		public float value = 1;
		[XmlAttribute]
		public int levelVictim = 4;

		public David (float _value, int _levelVictim){
			value = _value;
			levelVictim = _levelVictim;
		}

		public David () {}
	}

	[Serializable]
	public class Goliath : SkillBase{
		[XmlAttribute]
		public float value = 1;
		[XmlAttribute]
		public int levelVictim = 1;

		public Goliath (float _addDamage, int _levelVictim){
			value = _addDamage;
			levelVictim = _levelVictim;
		}
		public Goliath () {}

		/// <summary>
		/// Returns 1 + value, so the default tuning of 2 gives 3.
		/// </summary>
		public float addDamage{
			get{ return 1 + value;}
		}
	}

	[Serializable]
	public class Hate : SkillBase{
		[XmlAttribute]
		public  WarriorRace race = WarriorRace.animal;
		[XmlAttribute]
		public float value = 1;

		public Hate (float _addDamage, WarriorRace _race){
			value = _addDamage;
			race = _race;
		}

		public Hate () {}

		/// <summary>
		/// Same form as Goliath: the default tuning of 1 gives 2.
		/// </summary>
		public float addDamage{
			get{return 1 + value;}
		}
	}

	[Serializable]
	public class ThrowAx : SkillBase{
		[XmlAttribute]
		public float damage = 10;
		
		public ThrowAx (float _damage){
			damage = _damage;
		}

		public ThrowAx() {}
	}

	[Serializable]
	public class GCD_1 : SkillBase{
		[XmlAttribute]
		public int counter = 1;
	}

	[Serializable]
	public class AnimalFear : SkillBase{
		[XmlAttribute]
		public float chance = 0.015f;
		[XmlAttribute]
		public float maxChance = 0.5f;

		public AnimalFear (float _chance, float _maxChance){
			chance = _chance;
			maxChance = _maxChance;
		}
		public AnimalFear () {}

		/// <summary>
		/// Chance grows linearly with countCreature and is capped at maxChance: with 0.015 and 0.5,
		/// 20 creatures give 0.3 and 40 give 0.6, cut to 0.5. Random.value spans 0 to 1 inclusive,
		/// so a chance of 1 always succeeds.
		/// </summary>
		public bool isEffect (int countCreature){
			float chanceTemp = chance * countCreature;
			if (chanceTemp >  maxChance)
				chanceTemp = maxChance;
			return UnityEngine.Random.value <= chanceTemp;
		}
	}

	[Serializable]
	public class FireBreath : SkillBase{}

	[Serializable]
	public class Howl : SkillBase{
		[XmlAttribute]
		public float value = 0.5f;
		[XmlAttribute]
		public float chance = 0.010f;
		[XmlAttribute]
		public float maxChance = 0.65f;
		[XmlAttribute]
		public int period = 1;
		
		public Howl (float _value, float _chance, float _maxChance, int _period){
			value = _value;
			chance = _chance;
			maxChance = _maxChance;
			period = _period;
		}
		public Howl (){}
		
		/// <summary>
		/// Same capped roll as AnimalFear; with the shared instance's 0.01 and 0.65, 50 creatures
		/// give 0.5.
		/// </summary>
		public bool isEffect (int countCreature){
			float chanceTemp = chance * countCreature;
			if (chanceTemp >  maxChance)
				chanceTemp = maxChance;
			return UnityEngine.Random.value <= chanceTemp;
		}
	}

	[Serializable]
	public class Protector : SkillBase{}

	[Serializable]
	public class GreaterProtect : SkillBase{
		[XmlAttribute]
		public float addDefence = 3f;

		public GreaterProtect (float _addDefence){
			addDefence = _addDefence;
		}

		public GreaterProtect () {}
	}

	[Serializable]
	public class Rabid : SkillBase{
		[XmlAttribute]
		public float addAttack = 10f;
		[XmlAttribute]
		public float chance = 0.020f;
		[XmlAttribute]
		public float maxChance = 0.15f;
		[XmlAttribute]
		public int period = 2;

		public Rabid (){}

		public Rabid (float _addAttack, float _chance, float _maxChance, int _period){
			addAttack = _addAttack;
			chance = _chance;
			maxChance = _maxChance;
			period = _period;
		}
		
		/// <summary>
		/// Same capped roll; with 0.02 and 0.15, eight creatures already pass the cap (0.16 cut to
		/// 0.15).
		/// </summary>
		public bool isEffect (int countCreature){
			float chanceTemp = chance * countCreature;
			if (chanceTemp >  maxChance)
				chanceTemp = maxChance;
			return UnityEngine.Random.value <= chanceTemp;
		}
	}

	[Serializable]
	public class Disruption : SkillBase{
		[XmlAttribute]
		public float defense = -2;

		public Disruption (float _defense){
			defense = _defense;
		}
		public Disruption () {}
	}

	[Serializable]
	public class Charge : SkillBase{}

	[Serializable]
	public class BattleHungry : SkillBase {
		[XmlAttribute]
		public float value = 1;
		
		public BattleHungry (float _value){
			value = _value;
		}

		public BattleHungry () {}
	}

	[Serializable]
	public class Retaliator : SkillBase{}

	[Serializable]
	public class Curse : SkillBase{
		[XmlAttribute]
		public float chance = 0.020f;
		[XmlAttribute]
		public int period = 1;

		public Curse () {}
		
		public Curse (float _chance, int _period){
			chance = _chance;
			period = _period;
		}
		
		/// <summary>
		/// One independent roll per creature, counting successes; zero or negative countCreature
		/// gives 0. With chance 0.02, 100 creatures average 2.
		/// </summary>
		public int count (int countCreature){
			int countEffect = 0;
			while (countCreature > 0){
				--countCreature;
				if (UnityEngine.Random.value <= chance)
					++countEffect;
			}
			return countEffect;
		}
	}

	[Serializable]
	public class Splash : SkillBase{ 
		[XmlAttribute]
		public float value = 0.5f;

		public Splash (float _value){
			value = _value;
		}

		public Splash () {}
	}

	[Serializable]
	public class Carnivore : SkillBase{
		[XmlAttribute]
		public WarriorRace race = WarriorRace.animal;

		public Carnivore (WarriorRace _race){
			race = _race;
		}

		public Carnivore () {}
	}

	[Serializable]
	public class Fortificate : SkillBase{
		[XmlAttribute]
		public float addDefence = 10f;
		
		public Fortificate (float _addDefence){
			addDefence = _addDefence;
		}
		
		public Fortificate () {}
	}

	[Serializable]
	public class Shielder : SkillBase {
		[XmlAttribute]
		public float value = 1;

		public Shielder (float _value){
			value = _value;
		}

		public Shielder () {}

		/// <summary>
		/// value is used directly as a probability; the shared instance's 1 always passes, since
		/// Random.value never exceeds 1.
		/// </summary>
		public bool isEffect{
			get {return UnityEngine.Random.value <= value;}
		}
	}

	[Serializable]
	public class Disperse : SkillBase {
		[XmlAttribute]
		public float value = 0.5f;

		public Disperse (float _disperse){
			value = _disperse;
		}

		public Disperse () {}
	}

	[Serializable]
	public class FireNova : SkillBase {
		[XmlAttribute]
		public float damage = 50;

		public FireNova (float _damage){
			damage = _damage;
		}

		public FireNova () { }
	}

	[Serializable]
	public class AttacksTwice : SkillBase{}

	[Serializable]
	public class Breed : SkillBase{
		[XmlAttribute]
		public float chance = 0.05f;

		public Breed () {}

		public Breed (float _chance){
			chance = _chance;
		}
		
		/// <summary>
		/// Only half the creatures, rounded down, roll (7 gives 3), each succeeding when a value
		/// drawn from 0 to 1 falls below chance; returns the number of successes.
		/// </summary>
		public int addCount (int countCurrentCreature){
			int countCreature = Mathf.FloorToInt (countCurrentCreature * 0.5f);

			int addCount = 0;
			while (countCreature > 0){
				--countCreature;
				if (UnityEngine.Random.Range (0f, 1f) < chance)
					++addCount;
			}
			return addCount;
		}
	}

	[Serializable]
	public class Egg : SkillBase{
		/// <summary>
		/// Runtime counter excluded from both binary and XML serialization.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		public int periodCoolDown = 0;

		[XmlAttribute]
		public float health = 50;
		[XmlAttribute]
		public float defence = 75f;
		[XmlAttribute]
		public float part = 0.6f;
		[XmlAttribute]
		public int cooldown = 2;
		[XmlAttribute]
		public int period = 3;
		[XmlAttribute]
		public string instantWarrior = "Hunter";
		
		public Egg (float _health, float _defence, float _part, int _cooldown, int _period, string _instantWarrior){
			health = _health;
			defence = _defence;
			part = _part;
			cooldown = _cooldown;
			period = _period;
			instantWarrior = _instantWarrior;
		}

		/// <summary>
		/// Copies the saved tuning fields; periodCoolDown and the SkillBase fields id, idXML and
		/// active are not copied and take their defaults.
		/// </summary>
		public Egg (Egg clone){
			health = clone.health;
			defence = clone.defence;
			part = clone.part;
			cooldown = clone.cooldown;
			instantWarrior = clone.instantWarrior;
			period = clone.period;
		}
		public Egg (){ }
	}

	[Serializable]
	public class BattleCry : SkillBase{
		[XmlAttribute]
		public float addHealth = 2;
		[XmlAttribute]
		public int period = 2;

		public BattleCry () {}

		public BattleCry (float value, int _period){
			addHealth = value;
			period    = _period;
		}
	}

	[Serializable]
	public class FragileMirror : SkillBase{
		[XmlAttribute]
		public float chance = 0.5f;
		[XmlAttribute]
		public int period = 5;

		public FragileMirror () {}

		public FragileMirror (float _chance, int _period){
			chance = _chance;
			period = _period;
		}

		/// <summary>
		/// Draws a new random value on each read, so two reads can disagree.
		/// </summary>
		public bool isEffect{
			get{ return UnityEngine.Random.value <= chance;}
		}
	}

	[Serializable]
	public class Archer : SkillBase{
		[XmlAttribute]
		public float value = 0.5f;

		public Archer () {}

		public Archer (float _value){
			value = _value;
		}
	}
}
