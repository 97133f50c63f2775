/*
 * Quests are defined in XML with their text, icons, conditions and awards. Fields marked XmlIgnore
 * (isStart, isFinish, numQuest, currentCount) hold progress made while playing. The copy
 * constructors build fresh condition and award arrays, and each copied condition starts from zero
 * progress. Every text is looked up through LangXML.Label using its id and its stored string.
 * Condition.Add changes progress, caps it and saves it through BrameroPlayerPrefs.
 */
using System;
using System.Xml.Serialization;

namespace GameQuest
{
	[System.Serializable]
	public class Quest
	{
		[XmlAttribute]
		public string title = string.Empty;
		[XmlAttribute]
		public int idXMLTitle = -1;
		
		[XmlAttribute]
		public bool isTraining = true;
		
		[XmlAttribute]
		public string description = string.Empty;
		[XmlAttribute]
		public int idXMLDescription = -1;
		
		[XmlAttribute]
		public string descriptionFinish = string.Empty;
		[XmlAttribute]
		public int idXMLDescriptionFinish = -1;
		
		[XmlAttribute]
		public string iconWindow = string.Empty;
		
		[XmlAttribute]
		public string iconName = string.Empty;
		
		[XmlAttribute]
		public string uniqId = string.Empty;
		
		[XmlIgnore]
		public bool isFinish;
		
		[XmlIgnore]
		public bool isStart;
		
		[XmlIgnore]
		public int numQuest;
		[XmlAttribute]
		public int countConditions;
		[XmlArrayAttribute]
		public Condition[] conditions;
		
		[XmlAttribute]
		public int countAwards;
		[XmlArrayAttribute]
		public cResource[] awards;
		
		/// <summary>
		/// Copies the first countConditions conditions and the first countAwards awards into new
		/// arrays, so q's arrays must hold at least that many entries. Condition progress resets to
		/// 0, while isFinish, isStart and numQuest are carried over.
		/// </summary>
		public Quest(Quest q)
		{
			title = q.title;
			idXMLTitle = q.idXMLTitle;
			isTraining = q.isTraining;

			isFinish = q.isFinish;
			
			isStart = q.isStart;
			
			numQuest = q.numQuest;
			
			description = q.description;
			idXMLDescription = q.idXMLDescription;
			
			descriptionFinish = q.descriptionFinish;
			idXMLDescriptionFinish = q.idXMLDescriptionFinish;
			
			iconName = q.iconName;
			
			iconWindow = q.iconWindow;
			
			uniqId = q.uniqId;
			
			this.countConditions = q.countConditions;
			this.conditions  = new Condition[countConditions];
			for(int i = 0; i < countConditions; i++)
			{
				this.conditions[i] =  new Condition(q.conditions[i]);
			}	
			
			this.countAwards = q.countAwards;
			this.awards  = new cResource[countAwards];
			for(int i = 0; i < countAwards; i++)
			{
				this.awards[i] =  new cResource(q.awards[i]);
			}	
		}
		
		public Quest(){}

		
		public string localizeDesciption
		{
			get{
				return LangXML.Label(idXMLDescription, description);	
			}
		}
		
		public string localizeDesciptionFinish
		{
			get{
				return LangXML.Label(idXMLDescriptionFinish, descriptionFinish);	
			}
		}
		
		public string localizeTitle
		{
			get{
				return LangXML.Label(idXMLTitle, title);	
			}
		}
		
		/// <summary>
		/// Counts the completed conditions among the first countConditions, stopping early at the
		/// end of the array or at a null entry. Example: countConditions 3 with a two-element array
		/// where both are complete gives 2, so isComplete is false.
		/// </summary>
		public int countCompleteConditions
		{
			get{
				int count = 0;
				for(int i = 0; i < countConditions; i++)
				{
					if(i > conditions.Length-1 || conditions[i] == null)
					{
						return count;
					}
					if(conditions[i].isComplete)
					{
						count += 1;
					}
				}
				return count;
			}
		}
		
		public bool isComplete
		{
			get{
				// With countConditions 0 this is true, because the count is also 0.
				return countCompleteConditions == this.countConditions;
			}
		}

		public bool isHelp
		{
			get{
				// Returns true as soon as any of the first countConditions conditions has isHelp
				// set, and false when there are none.
				for(int i = 0; i < this.countConditions; i++)
				{
					if(conditions[i].isHelp)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
	
	[System.Serializable]
	public class Condition
	{
		[XmlAttribute]
		public string text = string.Empty;
		[XmlAttribute]
		public int idXMLText = -1;
		
		[XmlAttribute]
		public bool isHelp;
		[XmlAttribute]
		public string helpID = string.Empty;
		[XmlAttribute]
		public string requiredObjects = string.Empty; 
		
		[XmlAttribute]
		public bool isCounter;
		
		[XmlIgnore]
		public int currentCount;
		[XmlAttribute]
		public int maxCount = 1;
		
		[XmlAttribute]
		public EventReaction reaction;
		
		[XmlAttribute]
		public WorkerBehavior.ProcessState processState = WorkerBehavior.ProcessState.End;
		
		[XmlAttribute]
		public string idAction = string.Empty;

		/// <summary>
		/// Copies the settings that come from XML but sets currentCount to 0, so the copy starts
		/// with no progress.
		/// </summary>
		public Condition(Condition c)
		{
			text = c.text;
			idXMLText = c.idXMLText;

			isHelp = c.isHelp;
			helpID = c.helpID;

			isCounter  = c.isCounter;
			maxCount = c.maxCount;
			reaction = c.reaction;
			processState = c.processState;
			idAction = c.idAction;
			requiredObjects = c.requiredObjects;
			this.currentCount = 0;
		}
		
		public Condition(){}

		public string localizeText
		{
			get{
				return LangXML.Label(idXMLText, text);	
			}
		}
		
		/// <summary>
		/// Adds count and caps the result at maxCount, playing sound 32 whenever the sum goes over
		/// the cap. Example: maxCount 3, currentCount 2, Add(2) gives 4, which is capped to 3,
		/// plays the sound and saves 3. Negative counts are not stopped at zero.
		/// </summary>
		public void Add(int count, int id, int numQuest)
		{
			currentCount += count;
			if(currentCount > maxCount)
			{
				currentCount = maxCount;
				SoundManager.StartSound(32, false, SoundManager.SoundType.GameEvent, 0);
			}
			// Only a nonzero change is saved. The key is built from profile name, save key, id,
			// idAction and numQuest, so each quest number keeps its own progress.
			if(count != 0)
			{
				string key = Player.ProfileName + BrameroPlayerPrefs.SaveKey.QuestProgress + id + this.idAction + numQuest;
				BrameroPlayerPrefs.Instance.SetInt(key, currentCount, true);
			}

		}
		
		public bool isComplete
		{
			get{
				return currentCount >= maxCount;
			}
		}
		
		public string notifyText
		{
			get{
				// Uses the raw text, not localizeText; for example "Build : 2/3". A complete
				// condition gets the [00FF00] colour tag in front.
				string text = this.text + " : " + this.currentCount + "/" + this.maxCount;
				if(isComplete)
				{
					text = "[00FF00]" + text;
				}
				return text;
			}
		}
	}
}
