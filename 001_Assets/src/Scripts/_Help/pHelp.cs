/*
 * Shows tutorial arrows for help sequences. Parse splits a help string into steps of key/value
 * pairs. StartEventHelp stores them as an EventHelp in currentHelps under an event index and
 * builds arrows for AtOnce steps right away. RegisterEvent advances a sequence when an action id
 * matches its next Action step. AtOnceCreateArrow resolves a step to a target transform,
 * CreateArrow attaches an arrow there, and FinishEventHelp and Clear destroy arrows and drop
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;


public class pHelp
{
	public class EventHelp 
	{
		public int indexEvent;
		public List<Dictionary<string, string>> help = new List<Dictionary<string, string>>();
		public int currentStep ;
		public GameObject arrow;
		public int countHelp;
		public EventHelp() { }

		public EventHelp(int indexEvent,List<Dictionary<string, string>> parseHelp)
		{
			this.indexEvent = indexEvent;
			help = parseHelp;
			currentStep = 0;
			arrow = null;
			countHelp = help.Count;
		}
	}

	//  {appear:AtOnce,type:Window,panel:Army,help: 1}+{appear:Action,type:Window,panel:Army,action:Open,help: 2}+{appear:Action,type:Window,panel:Army, action:SelectUnit,help: 3}+{appear:Action,type:Window,panel:Army, action:Open,help: 4}+{appear:Action,type:Window,panel:Inventary,action:GetItem,help: 5}

	private static GameObject _prefabArrowGUI;
	private static GameObject _prefabArrowWorld;
	private static GameObject prefabArrowGUI{get{ if (!_prefabArrowGUI) _prefabArrowGUI = Resources.Load("Prefabs/Parts/ArrowHelpGUI", typeof(GameObject)) as GameObject; return _prefabArrowGUI; }}
	private static GameObject prefabArrowWorld{get{ if (!_prefabArrowWorld) _prefabArrowWorld = Resources.Load("Prefabs/Parts/ArrowHelp", typeof(GameObject)) as GameObject; return _prefabArrowWorld; }}

	/// <summary>
	/// Each event index may hold several sequences, since StartEventHelp appends to an existing
	/// list rather than replacing it.
	/// </summary>
	public static Dictionary<int, List<EventHelp>> currentHelps = new Dictionary<int, List<EventHelp>>();
	private static readonly Vector3 offsetGUIArrow = new Vector3(0f, 30f, 0f);
	private static readonly Vector3 offsetWorldArrow = new Vector3(0f, 0f, 10f);

	public static void StartEventHelp(int indexEvent, string HelpID )
	{
		if (!string.IsNullOrEmpty(HelpID))
		{
			List<EventHelp> helps = new List<EventHelp>();
			if (currentHelps.ContainsKey(indexEvent))
			{
				helps = currentHelps[indexEvent];
			}
			List<Dictionary<string,string>> parseHelp =  Parse(HelpID);
			EventHelp e = new EventHelp(indexEvent,parseHelp);
			// i counts steps from 1, so an AtOnce step at position 0 sets currentStep to 1 and
			// RegisterEvent then watches the following step. currentStep is set before the null
			// check, so a step with no target is still passed over, and the last AtOnce step
			// processed decides arrow.
			int i = 0; foreach (Dictionary<string,string> dict in parseHelp){i++;
				if (!dict.ContainsKey("appear"))continue;
					string appear =  dict["appear"];
				if (appear.Equals("AtOnce"))
				{ 
					e.arrow =  AtOnceCreateArrow(dict);
					e.currentStep = i;
					if (!e.arrow) {
						continue;
					}
					if (e.arrow.name.Equals("ArrowWorld"))worldCamera.ToTargetMoved = e.arrow.transform.position;
				}
			}
			helps.Add(e);
			currentHelps[indexEvent] = helps;
		}
	}

	public static void Clear()
	{
		foreach (KeyValuePair<int, List<EventHelp>> dic in currentHelps)
		{
			List<EventHelp> ehs = dic.Value;
			foreach (EventHelp eh in ehs)
			{
				if (eh.arrow!=null)MonoBehaviour.Destroy(eh.arrow);
			}
		}
		currentHelps = new Dictionary<int, List<EventHelp>>();
	}

	public static void FinishEventHelp(params int[] indexEvents){int i = indexEvents.Length; while(i>0)FinishEventHelp(indexEvents[--i]); }

	/// <summary>
	/// Unknown indices are ignored; the params overload finishes each listed index, walking from
	/// last to first.
	/// </summary>
	public static void FinishEventHelp(int indexEvent)
	{
		List<EventHelp> helps = GetHelp(indexEvent);
		if (helps!=null)
		{
			foreach (EventHelp help in helps)
			{
				if (help.arrow!=null)MonoBehaviour.Destroy(help.arrow);
			}
			currentHelps.Remove(indexEvent);
		}
	}

	public static List<EventHelp> GetHelp(int  indexEvent)
	{
		return currentHelps.Count>0 && currentHelps.ContainsKey(indexEvent)? currentHelps[indexEvent]: null;
	}

	/// <summary>
	/// Splits on '+', drops each step's first and last character (the braces), then splits on ','
	/// and ':'. Example: "{appear:AtOnce,help: 1}" gives appear=AtOnce and help=" 1", with
	/// whitespace kept. A repeated key throws in Add, and a pair without ':' throws on t[1].
	/// </summary>
	public static List<Dictionary<string,string>> Parse(string line)
	{
		List<Dictionary<string,string>> returnList = new List<Dictionary<string,string>>();
		if (!string.IsNullOrEmpty(line))
		{
			string [] steps = line.Split('+');
			for (int j = 0; j <steps.Length; j++)
			{
				string src = steps[j].Substring(1,steps[j].Length-2);
				string [] opt = src.Split(',');
				Dictionary<string,string> step = new Dictionary<string,string> ();
				for (int i = 0; i <opt.Length; i++)
				{	
					string [] t = opt[i].Split(':');
					step.Add(t[0],t[1]);
				}
				returnList.Add(step);
			}
		}
		return returnList;
	}

	/// <summary>
	/// An indexHelp past the end uses the last sequence. An existing arrow gets ScaleEffect and its
	/// first step's location is reloaded; otherwise the first step is rebuilt with currentStep 1,
	/// returning early if no arrow results.
	/// </summary>
	public static void ToShow(int indexEvent, int indexHelp)
	{
		if (currentHelps.ContainsKey(indexEvent))
		{
			List<EventHelp> currentHelp = currentHelps[indexEvent];
			EventHelp e = indexHelp<currentHelp.Count? currentHelp[indexHelp]: currentHelp[currentHelp.Count-1];
			if (e.arrow!=null)
			{
				e.arrow.GetComponent<MovedPingPong>().ScaleEffect();
				LoadHelpLocation ( e.help [0] );
			}
			else
			{
				e.arrow = AtOnceCreateArrow(e.help[0]);
				e.currentStep = 1;
				if (!e.arrow) 
				{
					return;
				}
			}
			if (e.arrow.name.Equals("ArrowWorld"))worldCamera.ToTargetMoved = e.arrow.transform.position;
			SoundManager.StartSound(28,false,SoundManager.SoundType.GameEvent,0);
		}
	}

	/// <summary>
	/// id splits on '_' into type and action. Example: "Window_Open" matches
	/// {appear:Action,type:Window,panel:Army,action:Open}, and panel is not compared. Each sequence
	/// whose next step matches swaps in a new arrow and advances one step; a null arrow leaves the
	/// step in place to match again.
	/// </summary>
	public static void RegisterEvent(string id)
	{
		string[] parse = id.Split('_');
		foreach (KeyValuePair<int, List<EventHelp>> dic in currentHelps)
		{
			List<EventHelp> ehs = dic.Value;
			foreach(EventHelp eh in ehs)
			{
				if (eh.currentStep < eh.countHelp)
				{
					Dictionary<string,string> dict = eh.help[eh.currentStep];
					if (dict["appear"].Equals("Action") && dict["type"].Equals(parse[0]))
					{
						if (!dict.ContainsKey("action") || !dict["action"].Equals(parse[1]))continue;
						GameObject arrow = AtOnceCreateArrow(dict);
						if (arrow!=null)
						{
							if (eh.arrow!=null)
							{
								MonoBehaviour.Destroy(eh.arrow);
							}
							eh.arrow = arrow;
							eh.currentStep++;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the arrow for one step, or null for an unknown type or panel. Window steps use
	/// panel, plus item for inventory, menus and shops. GameObject steps use id as scene paths, and
	/// Button steps use id as a window button.
	/// </summary>
	public static GameObject AtOnceCreateArrow(Dictionary<string,string> dict)
	{
		string type = dict.ContainsKey("type")?dict["type"]:string.Empty;
		Vector3 offset =  dict.ContainsKey("offset")?ToVector3(dict["offset"]):Vector3.zero;
		Vector3 rotate = dict.ContainsKey("rotate")?ToVector3(dict["rotate"]):Vector3.zero;
		switch (type)
		{
		case "Window":
			{
				string panel = dict["panel"];
				switch (panel)
				{
				case "Inventary":
					string item = dict["item"];
					Transform tr = mInventory.GetTransformItem(item);
					return pHelp.CreateArrow(true,tr,offset,rotate);
				case "MenuBuild" :
				case "MenuPlot" :
					string idButton = dict["item"];
					tr = myWin.GetButtonTransfrom(idButton);
					return pHelp.CreateArrow(true,tr,offset,rotate);
				case "ShopSeeds" :
				case "Shop" :
					// The shop first switches to the item's category unless all items share one;
					// for Shop the arrow is also kept as the item's helpArrow.
					BaseShop shop = BaseShop.Get( panel );
					item = dict["item"];
					if (!shop.container.allItemsSameCategory)
						shop.container.SelectCategory( shop.GetContent( item ).category );
					pItem shopItem = shop.GetItem( item );
					GameObject arrow = pHelp.CreateArrow(true, shopItem.GetTransform, offset, rotate);
					if (panel.Equals("Shop"))
						(shopItem as pItemShop).helpArrow = arrow;
					return arrow;
				case "SubSplitSlider" :
					Transform subS = myWin.GetTransformPanel(_WindowPanel.Window.SubSplitSlider);
					return pHelp.CreateArrow(true,subS,offset,rotate);
				case "Sell" :
					Transform sell = myWin.GetTransformPanel(_WindowPanel.Window.Sell);
					return pHelp.CreateArrow(true,sell,offset,rotate);
				case "Army":
					Transform army = myWin.GetTransformPanel(_WindowPanel.Window.Army);
					return pHelp.CreateArrow(true,army,offset,rotate);
				case "ActiveArmy":
					Transform activeArmy = myWin.GetTransformPanel(_WindowPanel.Window.ActiveArmy);
					return pHelp.CreateArrow(true,activeArmy,offset,rotate);
				case "Process":
					Transform process = myWin.GetTransformPanel(_WindowPanel.Window.Process);
					return pHelp.CreateArrow(true,process,offset,rotate);
				}
			}
			break;
		case "GameObject":
			LoadHelpLocation ( dict );
			string st = dict["id"];
			// id lists '|'-separated paths such as "Root/Child"; the root is found with
			// GameObject.Find, then each child with FindChild. The first path whose root exists
			// decides: a missing last child leaves t null, and null is returned without trying
			// later paths.
			string [] names = st.Split('|');
			if (names==null) names = new string[]{st};
			for (int i = 0; i < names.Length; i++) 
			{
				if (!string.IsNullOrEmpty(names[i]))
				{
					string [] tn = names[i].Split('/');
					GameObject go = tn!=null?GameObject.Find(tn[0]): GameObject.Find(names[i]);
					if (go!=null)
					{
						Transform t = go.transform;
						if (tn!=null)
						{
							for (int j = 1; j < tn.Length; j++) 
							{
							 	t = t.FindChild(tn[j]);
							}
						}
						return pHelp.CreateArrow(false, t, offset, rotate);
					}
				}
			}
			break;
		case "Button":
			switch(dict["id"])
			{
			case "Shop":if (Manager.currentLocation != _DataLocation.ListLocation.Main)Manager.Load(_DataLocation.TypeLocation.Main,_DataLocation.ListLocation.Main); break;
			}
			string id = dict["id"];
			Transform button = myWin.GetButtonTransfrom(id);
			return pHelp.CreateArrow(true, button, offset, rotate);
		}
		return null;
	}

	/// <summary>
	/// location is "TypeName|ListName" or one name used for both enums, for example "Main".
	/// Manager.Load runs only when the location differs from the current one, and an unknown name
	/// makes Enum.Parse throw.
	/// </summary>
	private static void LoadHelpLocation(Dictionary<string,string> dict)
	{
		if (dict.ContainsKey("location")){ 
			string loc = dict["location"]; 
			if (!string.IsNullOrEmpty(loc))
			{
				string[] split = loc.Split('|'); 
				string l=loc;
				string type = loc;
				if(split!=null&&split.Length>1){l = split[1];type=split[0];} 
				_DataLocation.ListLocation id = (_DataLocation.ListLocation)System.Enum.Parse(typeof (_DataLocation.ListLocation), l ); 
				if(id!=Manager.currentLocation)
				{
					_DataLocation.TypeLocation tid = (_DataLocation.TypeLocation)System.Enum.Parse(typeof (_DataLocation.TypeLocation), type );
					Manager.Load(tid,id ); 
				}
			}
		}
	}

	private static void ToStringDictionary(Dictionary<string,string> dict)
	{
		foreach (KeyValuePair<string, string> key in dict)
		{
			Debug.Log(key.Key+"-"+key.Value);
		}
	}

	/// <summary>
	/// Returns null for a missing place. GUI arrows use rotate as local Euler angles, while world
	/// arrows ignore it and get a fixed 315° about x. Offset is applied after parenting, so it is
	/// local to place.
	/// </summary>
	public static GameObject CreateArrow(bool gui, Transform place, Vector3 offset, Vector3 rotate)
	{
		if (!place)
		{
			return null;
		}
		Transform tr = Creator.InstantiateGet<Transform>(gui? prefabArrowGUI:prefabArrowWorld);
		if (place.name=="Trader")
		{
			GameObject.Destroy(tr.GetComponent<MeshRenderer>());
		}
		tr.tag = "BrameroDelete";
		tr.parent = place;
		if (gui)
			tr.localEulerAngles = rotate;
		else
		{
			tr.rotation = Quaternion.Euler(315,0,0);
		}
		tr.localScale = Vector3.one;
		tr.localPosition = offset;
		tr.name = !gui? "ArrowWorld" : "ArrowGUI";
		tr.GetComponent<MovedPingPong>().PlayOffset(gui? offsetGUIArrow : offsetWorldArrow, gui? 45f: 10f);
		// Every arrow destroys itself after 25 seconds, after which stored references to it
		// compare equal to null.
		Object.Destroy(tr.gameObject,25);
		return tr.gameObject;
	}

	/// <summary>
	/// Parses "x|y|z", so "0|20|0" gives (0, 20, 0); unparsable parts stay 0, and fewer than three
	/// parts throws.
	/// </summary>
	private static Vector3 ToVector3(string str)
	{
		Vector3 offset = Vector3.zero;
		if (!string.IsNullOrEmpty(str))
		{
			string[] parts = str.Split('|');
			float.TryParse(parts[0],out offset.x);
			float.TryParse(parts[1],out offset.y);
			float.TryParse(parts[2],out offset.z);
		}
		return offset;
	}

}
