using System;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// данные для формирования боевого отряда противника
/// </summary>
[Serializable]
public class SquadOfEnemies {

	public string name = "warrior enemies";

	/// <summary>
	/// количество боев в которых у данной атакующей группы был бонус к вынослиовсти
	/// </summary>
	public int numberBattle = 2;

	/// <summary>
	/// содержимое отряда. Может состоять из нескольких групп разных типов
	/// </summary>
    public Content[] warriors = new Content[0];

	/// <summary>
	/// порядок расстановки отряда
	/// </summary>
	public Position position;
	public enum Position { shuffle, order }

	/// <summary>
	/// количество разных групп в отряде
	/// </summary>
	public int countWarriors;
	/// <summary>
	/// контент группы состоящий из одного типа юнитов
	/// </summary>
	[Serializable]
    public class Content {

		/// <summary>
		/// A fixed count sets both bounds, so Initiate keeps this value.
		/// </summary>
		public Content(EntitiesDataBattle.WarriorTag _tag, int _Count) {
            tag = _tag;
            count = _Count;
            minCount = maxCount = _Count;
        }
		public Content(EntitiesDataBattle.WarriorTag _tag, int _min, int _max) {
			tag = _tag;
			minCount = _min;
			maxCount = _max;
		}
		public Content() { }
		/// <summary>
		/// Copies only tag and bounds. count and powerKef start at their defaults until Initiate
		/// runs.
		/// </summary>
		public Content(Content clone) {
			tag = clone.tag;
			minCount = clone.minCount;
			maxCount = clone.maxCount;
		}

		[XmlAttribute]
		public EntitiesDataBattle.WarriorTag tag = EntitiesDataBattle.WarriorTag.Gnoblin;

		[XmlAttribute]
		public int minCount = 1;
		[XmlAttribute]
		public int maxCount = 1;
		[XmlIgnore]
		public float powerKef = 1;

		public float Power { get { return powerKef * count; } }

		/// <summary>
		/// Not serialized, so after loading count stays 1 until Initiate is called.
		/// </summary>
		[XmlIgnore]
		[NonSerialized]
		public int count = 1;

		public override string ToString() {
            return tag + ":" + count;
        }

        /// <summary>
        /// Sorts by power in descending order.
        /// </summary>
        public static int ComparePower(Content a, Content b) {
            if (a.Power < b.Power) return 1;
            if (a.Power> b.Power) return -1;
			return 0;
        }
        public static int Compare(Content a, Content b) {
            return a.count - b.count;
        }
		
		public void Initiate() {
			if(minCount == maxCount) {
				count = minCount;
				return;
			}
			// The integer Random.Range excludes its upper bound, hence +1. For example, bounds 2
			// and 5 give 2 to 5.
			count = UnityEngine.Random.Range(minCount, maxCount+1);
		}

		public static explicit operator AvailableSquad(Content squad) {
			// Rerolls count on the given object itself before conversion.
			squad.Initiate();
			return new AvailableSquad(mArmy.indexWarrior(squad.tag), 0, squad.count);
		}
	}
	/// <summary>
	/// взаимодействие с настройками для возможности отображать контент в различных версиях
	/// </summary>
	public enum Appear { Event, Special }

	/// <summary>
	/// возвращает countWarriors копий групп отряда со случайно выбранным значением count
	/// </summary>
    public Content[] InitiateSquad {
        get {
            // Uses only the first countWarriors templates, so that value must not exceed
            // warriors.Length. Copies leave the templates unchanged.
            Content[] w = new Content[countWarriors];
            for (int i = 0; i < countWarriors; i++) {
				w[i] = new Content(warriors[i]);
				w[i].Initiate();
            }
            
            if (position == Position.shuffle) w = RandomEx<Content>.Shuffle(w);
            return w;
        }
    }


	/// <summary>
	/// количество наград
	/// </summary>
	public int countAwards;

	/// <summary>
	/// награды
	/// </summary>
	public cResource[] awards;

	/// <summary>
	/// шанс выпадения наград
	/// </summary>
	public float[] chanceAwards;

	public Appear appear;
	/// <summary>
	/// id из xml
	/// </summary>
	public int idXMLName;
}
