/*
 * Serializable groups of UI widget references for the quest start and finish windows, award slots
 * and condition rows. The Show, Ready and ButtonHelp setters only switch the enabled flags of the
 * widgets they reference.
 */
using UnityEngine;
using GameQuest;

namespace GameQuest
{
	[System.Serializable]
	public class windowFinish
	{
		public UITexture icon;
		
		public UILabel title;
		
		public UILabel description;
		
		public UILabel[] localise;
		
		public gAward[] awards = new gAward[5];

		private windowFinish(){}
	}

	[System.Serializable]
	public class windowStart
	{
		public UITexture icon;
		
		public UILabel title;
		
		public UILabel description;
		
		public UILabel[] localise;
		
		public gCondition[] conditions = new gCondition[3];
		
		public gAward[] awards = new gAward[5];

		private windowStart(){}
	}

	[System.Serializable]
	public class gAward
	{
		public UILabel counter;

		public UISprite icon;
		
		public UISprite background;

		private gAward(){}
		
		public bool Show
		{
			set{
				icon.enabled = value;
				
				counter.enabled = value;
				
				background.enabled = value;
			}
		}
	}
	
	[System.Serializable]
	public class gCondition
	{
		public UILabel description;
		
		public UILabel counter;
		
		public UISprite[] useSprites = new UISprite[4];

		public Collider colliderButton;
		
		public UILabel labelButton;
		
		public bool Ready
		{
			set{
				// Uses only useSprites[0], so the array needs at least one entry.
				useSprites[0].enabled =  value;
			}
		}
		
		public bool ButtonHelp
		{
			set{
				// Switches sprites 1 and 2, the button label and the button collider, so
				// useSprites needs at least three entries.
				useSprites[1].enabled = value;
				
				useSprites[2].enabled = value;
				
				labelButton.enabled = value;
				
				colliderButton.enabled = value;
			}
		}
		
		public bool Show
		{
			set{
				// Switches the description, the counter, every sprite and the button label, but
				// never colliderButton. A hidden row's collider keeps whatever state ButtonHelp
				// last gave it.
				description.enabled =  value;
				
				counter.enabled = value;
				
				for (int i = 0; i < useSprites.Length; i++) 
				{
					useSprites[i].enabled = value;
				}
				
				labelButton.enabled = value;
			}
		}
	}
	
}
