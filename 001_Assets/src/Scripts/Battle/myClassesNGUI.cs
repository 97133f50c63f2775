/*
 * Wrappers that show or hide NGUI button parts as a group. The Show setter of the base class only
 * toggles the collider, and only when its state differs; the v1, v2 and v3 subclasses override it
 * to set the collider and their sprites and labels every time. The older gButton also reports
 * visibility through its collider.
 */
using UnityEngine;
namespace myNGUIClasses
{
	#region BUTTON_V3
	[System.Serializable]
	public class gButton_v3:gButton_Base
	{
		public UISprite background;
		
		/// <summary>
		/// Hides both the click area and the background; every referenced part must be assigned.
		/// </summary>
		public override bool Show
		{
			set
			{
                collider.enabled = value;
				background.enabled = value;
			}
		}
	}
	#endregion
	
	#region BUTTON_V2
	[System.Serializable]
	public class gButton_v2:gButton_Base
	{
		public UILabel label;
		public UISprite background;
		public UISprite icon;
		
		public string Text
		{
			set
			{
				// A null or empty text is ignored, so the label keeps its previous text.
				if(!string.IsNullOrEmpty(value))
				{
					label.text = value;
				}
			}
		}
		
		public override bool Show
		{
			set
			{
				icon.enabled = value;
				collider.enabled = value;
				label.enabled = value;
				background.enabled = value;
			}
		}
	}
	#endregion
	
	#region BUTTON_V1
	[System.Serializable]
	public class gButton_v1:gButton_Base
	{
		public UILabel label;
		public UISprite background;
		
		public string Text
		{
			set
			{
				if(!string.IsNullOrEmpty(value))
				{
					label.text = value;
				}
			}
		}
		
		public override bool Show
		{
			set
			{
                collider.enabled = value;
				label.enabled = value;
				background.enabled = value;
			}
		}
	}
	#endregion
	
	#region BUTTON BASE
	[System.Serializable]
	public class gButton_Base
	{
        public Collider collider;
        public string id = string.Empty;
		
		
		/// <summary>
		/// Checks the current state first, so setting the same value does nothing.
		/// </summary>
		public virtual bool Show
		{
			set
			{
				if( collider.enabled != value )
				{
					collider.enabled = value;
				}
			}
		}
	}
	#endregion
	
}
		  
		  
	namespace myNGUIClasses
{
   
	 
		
	#region Button OLD GO
	[System.Serializable]
	public class gButton
	{
		public Collider collider;
		public UISprite icon;
		public UISprite background;
        public GameObject scrText;
		public string id = string.Empty;
		
		public bool Show
		{
			get
			{
				// Visibility is read from the collider alone.
				return collider.enabled;
			}
			set
			{
				// scrText and icon are optional and skipped when unassigned; collider and
				// background must be set.
				if(scrText != null)
				{
					scrText.SetActive(value);
				}
				collider.enabled = value;
				background.enabled = value;
				if(icon != null)
				{
					icon.enabled = value;
				}	
			}
		}
	}
	#endregion
}
