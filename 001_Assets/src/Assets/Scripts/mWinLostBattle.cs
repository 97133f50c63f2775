/*
 * Shows the end-of-battle window and applies its results. Initiate splits the battle's losses and
 * lets totems return some fallen allies. It then removes the remaining losses from the army,
 * grants campaign rewards, opens the window and starts a timed chain: SetLabelsAndShowTotems, then
 * ShowTotemNumbers after 2.5 s, then ShowItemCount after 0.5 s. The Click setter handles the
 * buttons using the outcome kept in isWin. StartInit must run first, because every static member
 * works through Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mWinLostBattle : MonoBehaviour {
	public BrameroShowTotemIco scrShowTotemIco;
	[SerializeField]
	private pContainerItems awards;
	[SerializeField]
	private pContainerItems lossesEnemies;
	[SerializeField]
	private pContainerItems lossesAllies;
	[SerializeField]
	private BrameroSetItemsID FriendLose;
	[SerializeField]
	private BrameroSetItemsID EnemyLose;

	public static mWinLostBattle Instance;

	[SerializeField]
	private  UILabel[] labels;
	public pContainerItems ContItems;


#region callbacks

	public void StartInit ()
	{
		Instance = this;
	}

	private static bool isWin = false; //выиграл? проиграл?
		
	public static int Click {
		set {
			// Every button code closes the window and turns off auto combat; codes other than 0
			// and 2 do nothing more.
			myWin.Panel(_WindowPanel.Window.BattleFinish , false);
			mGUIBattle.autoCombat(false);
			switch (value) {
			case 0:
				// Reopens the window as a defeat with no rewards, rebuilt from the current living
				// warriors.
				isWin = false;
				Initiate (isWin, false);
				break;
			case 2:
				Manager.Load (_DataLocation.TypeLocation.Map, _DataLocation.ListLocation.Map);
				if (isWin) { 
					if (worldBattle.CurrentMapFlag != null) { 
						// This flag returns before its defeat is saved or the flag is destroyed.
						if (worldBattle.CurrentMapFlag.name == "mapObject3") { 
							return;
						}
						string _key = Player.ProfileName +  BrameroPlayerPrefs.SaveKey.SquadNumber +  worldBattle.CurrentMapFlag.myEtap +  worldBattle.CurrentMapFlag.Idd;
						BrameroPlayerPrefs.Instance.SetInt(_key, worldBattle.CurrentMapFlag.Idd, true);
						worldBattle.CurrentMapFlag.DestroyGameObject ();
					string sFlagName = worldBattle.CurrentMapFlag.gameObject.name;
					string sFlagFindKey = "EnemyMapFlag" + globalMapFlag.LastEtap;
					// Only a prefix is compared. With LastEtap 2 the key is "EnemyMapFlag2", so a
					// flag named "EnemyMapFlag2b" counts, and Min keeps Substring in range for
					// shorter names.
					sFlagName = sFlagName.Substring (0, Mathf.Min (sFlagName.Length, sFlagFindKey.Length));
					if (sFlagName == sFlagFindKey) {
						mQuest.UpdateConditions (worldBattle.ID, 1);
					} 
					}
					else if (worldBattle.ID.Equals("CaveEnemies"))	//пещера: без флага
					{
						mQuest.UpdateConditions (worldBattle.ID, 1);
						globalMapObject.PlayFX(caveEntered.allTimeRestart);
						caveEntered.Restart();
					}
				}
       
				break;
			}
		}
	}
//проигравшие враги
	private static List<EntitiesDataBattle.Statistic.StataWarrior> stataLossesEnemies = new List<EntitiesDataBattle.Statistic.StataWarrior>();
//проигравшие союзники
	private static List<EntitiesDataBattle.Statistic.StataWarrior> stataLossesAllies = new List<EntitiesDataBattle.Statistic.StataWarrior>();
//трофеи
	private  static List<cResource> getawards = new List<cResource>();
	private  static int countTotem4 = 0;
	public static List<EntitiesDataBattle.Statistic.StataWarrior> lstLosesFriends=new List<EntitiesDataBattle.Statistic.StataWarrior>();
	public static int CountTotem4 {
		get {
			return countTotem4;
		}
		set {
			countTotem4 = value;
		}
	}
	//Вызывается GUI бтвы для Открытия окна
	/// <param name="win"> ПОБЕДА или ПОРАЖЕНИЕ</param>
	/// <param name="isCampaign"> это была кампания или Быстрый бой</param>
	public static void Initiate ( bool win , bool isCampaign)   {
		isWin = win;

		Instance.labels [0].text = (win) ? LangXML.Label (136) : LangXML.Label (137);

		// Index 0 holds enemy losses, index 1 allied losses, and index 3 is what GetPowerSquad
		// rates for rewards.
		List<List<EntitiesDataBattle.Statistic.StataWarrior>> stata = EntitiesDataBattle.Statistic.splitLossesWarriors (worldBattle.livingWarriors);

		// With no losses on either side, the window is skipped and the map loads directly.
		if (stata [0].Count + stata [1].Count == 0) {
			Manager.Load (_DataLocation.TypeLocation.Map, _DataLocation.ListLocation.Map);
			return;
		}
		// Must run before the lists are stored, because it lowers allied loss counts in place. The
		// window, tooltips and DeleteWarrior then see only the warriors totems did not return.
		Totem4Resp (stata);
		stataLossesAllies = stata [1];   
		stataLossesEnemies = stata [0];   
		InitTooltips (stataLossesAllies, stataLossesEnemies);
		Instance.lossesEnemies.ApplyContent (stataLossesEnemies, true);
		Instance.lossesAllies.ApplyContent (stataLossesAllies, true);

		mArmy.DeleteWarrior (stataLossesAllies);
        
		getawards  = new List<cResource>();
		if (isCampaign) { //  если это бой на карте - даём трофеи
			cResource money = new cResource (EntitiesDataPlayer.pResources.Money, 0);     //число монет получаемых за победу
			cResource exp = new cResource (EntitiesDataPlayer.pResources.Exp, 0);     //число опыта получаемых за победу
				
			float powerSquad = mArmy.GetPowerSquad (stata [3]);
			// Example: power 12.5 gives 25 exp and 50 coins; on defeat each is cut to 30% rounded
			// up, giving 8 and 15.
			exp.count = Mathf.FloorToInt (2f * powerSquad);
			money.count = Mathf.FloorToInt (4f * powerSquad);
			if (!isWin) {  
				exp.count = Mathf.CeilToInt (exp.count * 0.3f);
				money.count = Mathf.CeilToInt (money.count * 0.3f);
			} else { //артефакт выпадает в случае ПОБЕДЫ
				// A 5% roll for an artefact, kept only if the level-based pick is not None.
				if (Random.value <= 0.05f) {
					pArtefacts.pIdArtefact idArt = pDataArtefacts.GetRandomArtefacts (Player.Level);
					if (idArt != pArtefacts.pIdArtefact.None) { 
						cResource artef = new cResource (EntitiesDataPlayer.pResources.Artefact, 1);
						artef.id = (int)idArt;
						getawards.Add (artef);
					}
				}
			}
			getawards.Add (exp);
			getawards.Add (money);
		}
		Player.Add (getawards.ToArray ());
		// Index 1 is exp when an artefact was added ahead of it, and money otherwise.
		if (getawards.Count > 1) {
			Debug.LogWarning("!"+getawards[1].type+"!"+getawards[1].count);
		}
		Instance.awards.ApplyContent (getawards, true);
		Instance.labels [1].text = "player name";
		if (win) {
			SoundManager.StartSound(54, false, SoundManager.SoundType.GameEvent, 0);
		} else {
			SoundManager.StartSound(55, false, SoundManager.SoundType.GameEvent, 0);
		}

		myWin.Panel (_WindowPanel.Window.BattleFinish, true);
			
		SetLabelsAndShowTotems();
        
			
	}

	private static void SetLabelsAndShowTotems () {
		// For each returned ally entry, this finds the first item with the same tag and adds the
		// returned count to its numeric label. It also shows that count in labelTotem, so label
		// "3" with 2 returned becomes "5". The matched indices go to the totem icon display.
		if (lstLosesFriends.Count > 0) {
			List<int> lstIndexItem=new List<int>();
			for (int i = 0; i < lstLosesFriends.Count; i++) {
				for (int j = 0; j < Instance.ContItems.Items.Length; j++) {
					if (Instance.ContItems.Items [j].GetComponent<BrameroOnHover>().tag==lstLosesFriends[i].tag) {
						pItemInfoWarrior itemInfo=(pItemInfoWarrior)Instance.ContItems.Items [j];
						int count=System.Convert.ToInt32(itemInfo.label.text);
						itemInfo.label.text=(count+lstLosesFriends[i].count).ToString();
						itemInfo.labelTotem.text=lstLosesFriends[i].count.ToString();
						lstIndexItem.Add(j);
						break;
					}
				}
			}
			int[] indexItems=new int[lstIndexItem.Count];
			lstIndexItem.CopyTo(indexItems);
			Instance.scrShowTotemIco.Init(indexItems);
			Instance.StartCoroutine(Instance.ShowTotemNumbers());
		}
	}
	public IEnumerator ShowTotemNumbers () {
		yield return new WaitForSeconds(2.5f);
		// Every item must be a pItemInfoWarrior or the cast throws; totem labels appear only where
		// the count label is enabled.
		if (lstLosesFriends.Count > 0) {
			//показываем количество тотемов
			for (int i = 0; i < Instance.ContItems.Items.Length; i++) {
				pItemInfoWarrior itemInfo=(pItemInfoWarrior)Instance.ContItems.Items [i];
				if (itemInfo.label.enabled && (itemInfo.labelTotem != null)) {
					itemInfo.labelTotem.enabled=true;
				}
			}

			Instance.scrShowTotemIco.HideMelee(null);
			Instance.StartCoroutine(Instance.ShowItemCount());
		}
	}
	/// <summary>
	/// Subtracts the totem count back out, turning "5" with totem "2" into "3". Unlike the first
	/// pass, it does not stop at the first matching item.
	/// </summary>
	public IEnumerator ShowItemCount () {
		if (lstLosesFriends.Count > 0) {
			yield return new WaitForSeconds(0.5f);

			for (int i = 0; i < lstLosesFriends.Count; i++) {
				for (int j = 0; j < Instance.ContItems.Items.Length; j++) {
					if (Instance.ContItems.Items [j].GetComponent<BrameroOnHover>().tag==lstLosesFriends[i].tag) {
						pItemInfoWarrior itemInfo=(pItemInfoWarrior)Instance.ContItems.Items [j];
						int _count=System.Convert.ToInt32(itemInfo.label.text);
						int _totemCount=System.Convert.ToInt32(itemInfo.labelTotem.text);
						itemInfo.label.text=(_count-_totemCount).ToString();
					}
				}
			}
		}
	}

	private static void InitTooltips (List<EntitiesDataBattle.Statistic.StataWarrior> stataLossesAllies ,List<EntitiesDataBattle.Statistic.StataWarrior> stataLossesEnemies ) {
		// Copies the tags in list order, duplicates included, for each side's tooltip set.
		EntitiesDataBattle.WarriorTag[] friendTags = new EntitiesDataBattle.WarriorTag[stataLossesAllies.Count];
		for (int i=0; i < friendTags.Length; i++) {
			friendTags [i] = stataLossesAllies [i].tag;
		}
		Instance.FriendLose.Init (friendTags);
			
		EntitiesDataBattle.WarriorTag[] enemyTags = new EntitiesDataBattle.WarriorTag[stataLossesEnemies.Count];
		for (int i=0; i < enemyTags.Length; i++) {
			enemyTags [i] = stataLossesEnemies [i].tag;
		}
		Instance.EnemyLose.Init (enemyTags);
	}
	private static void Totem4Resp (List<List<EntitiesDataBattle.Statistic.StataWarrior>> stata) {
		// Cleared each battle, so the animation shows only this battle's returns.
		lstLosesFriends.Clear();
		// Each lost ally rolls separately, succeeding when Random.Range(1,101), which gives 1 to
		// 100, is at most CountTotem4 × 10. With CountTotem4 3 and 5 lost, 2 successes leave 3
		// lost and record 2 returned.
		if (CountTotem4!=0) {
			int procentKoef=CountTotem4*10;
			int tCount=0;
			for (int i=0; i < stata[1].Count; i++) {
				int iLost=0;
				for (int j = 0; j < stata[1][i].count; j++) {
					var iKoef=Random.Range(1,101);
					if (iKoef <= procentKoef) {
						iLost++;
					}
				}
				stata[1][i].count-=iLost;
				if (iLost > 0) {
					lstLosesFriends.Add(new EntitiesDataBattle.Statistic.StataWarrior(stata[1][i].tag,iLost,false));
				}
				tCount+=iLost;
			}
			// The total is announced whenever totems are held, even when it is zero.
			BrameroSpeak.ShowMessage(string.Format(LangXML.Label(472),tCount));
		}
	}
	#endregion
}
