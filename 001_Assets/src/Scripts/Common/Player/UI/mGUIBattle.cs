/*
 * Battle screen UI held as a static singleton that StartInit registers; every static member reads
 * Instance, so StartInit must run first. It toggles the auto-combat button and the GCD counter,
 * pads and displays the turn-order strip, and shows or hides panels by moving them off screen. It
 * also fills the skill containers and fills either the hero or the unit info panel before opening
 * the matching window.
 */
using System.Collections.Generic;
using UnityEngine;

public class mGUIBattle : MonoBehaviour
{
	[SerializeField] private GameObject FXButtonAutoCombat;
	[SerializeField] private myNGUIClasses.gButton_v2_0 buttonAutoCombat;
	public myNGUIClasses.gButton_v3[] buttons;
	public Color _colorCurrentIconStep = Color.white;
	public Color _colorDefaultIconStep = Color.black;
	/// <summary>
	/// Static copies of the inspector colours, set in StartInit so that other code can read them
	/// without a reference to the instance.
	/// </summary>
	public static Color colorCurrentIconStep = Color.white;
	public static Color colorDefaultIconStep = Color.black;
	[SerializeField] private UISprite iconGCD;
	[SerializeField] private UILabel balanceGCD;
	[SerializeField] private PanelInfoWarrior panelUnit;
	[SerializeField] private PanelInfoWarrior panelPlayer;
	[SerializeField] private pContainerItems containerSkillsUnit;               //контейнер для активных умений (слева)
	[SerializeField] private pContainerItems containerSkillsPlayer;             //контейнер для активных умений игрока (слева)
	[SerializeField] private pContainerItems stepsWarrior;                      //панель очереди ходов бойцов (сверху)
	/// <summary>
	/// Toggled together by ActivateInterface; null entries are skipped.
	/// </summary>
	[SerializeField] private GameObject[] partsInterface = new GameObject[4];
	[SerializeField] private Transform buttonsDownPanel;
    public UITexture itemWarriorInfo;
    
	[System.Serializable]
	private class PanelInfoWarrior 
	{
		public UILabel[] infoLabels = new UILabel[7];
		public UILabel[] localizeLabels = new UILabel[8];
		public pContainerItems[] containerItems = new pContainerItems[2];//Развернуть (0) и свернуть (1) по умолчанию
	}

    [System.Serializable]
    public class tooltipSkillWarrior
    {
        public UILabel title;
        public UILabel description;
    }
    #region Base functions
    /// <summary>
    /// Assigned only in StartInit; any static call made earlier dereferences null.
    /// </summary>
    private static mGUIBattle Instance = null;

    /// <summary>
    /// Sets the battle's auto-combat flag and mirrors it on the button and its FX object.
    /// </summary>
    public static void autoCombat(bool autoCombat)
    {
        worldBattle.autoCombat = autoCombat;
		Instance.buttonAutoCombat.Active = autoCombat;
		Instance.FXButtonAutoCombat.SetActive(autoCombat);
    }

    /// <summary>
    /// A value of zero or less hides both the icon and the label and leaves the old text in place.
    /// </summary>
    public static void UpdateGCDCounter(int value)
    {
        if (value > 0)
        {
            Instance.balanceGCD.text = value.ToString();
            Instance.iconGCD.enabled = true;
            Instance.balanceGCD.enabled = true;
        }
        else
        {
            Instance.iconGCD.enabled = false;
            Instance.balanceGCD.enabled = false;
        }
    }

    #endregion

    #region Panel warriors at round
    public static Unit GetWarriorFromPanelStep(int index)
    {
        // Assumes that the item at this index is a pItemStepWarrior.
        return  (Instance.stepsWarrior[index] as pItemStepWarrior).warrior;
    }

    /// <summary>
    /// Clears every highlight, then selects each item whose warrior has the same name, so a unit
    /// repeated in the strip is highlighted at every position. A null warrior only clears the
    /// highlights.
    /// </summary>
    public static void OnHoverWarrior(Unit warrior)
    {
        int count = Instance.stepsWarrior.countItems;
        for (int i = 0; i < count; i++)
        {
            Instance.stepsWarrior[i].Reset();
            if (warrior != null && (Instance.stepsWarrior[i] as pItemStepWarrior).warrior.name.Equals(warrior.name))
            {
                (Instance.stepsWarrior[i] as pItemStepWarrior).Select();
            }
       }
    }

    /// <summary>
    /// Pads the caller's list in place until it fills every slot, cycling through the living,
    /// non-ignored warriors in comparer order. For example, 7 slots, 4 entries and eligible
    /// warriors A and B give 4 + A, B, A. A list longer than the slot count is passed on unchanged.
    /// </summary>
    public static void UpdateStepsWarriors(List<Unit> stepsWarriors, List<Unit> allWarrior, IComparer<Unit> comparer)
    {
        int stepsCount = Instance.stepsWarrior.countItems;
        int allStepsCount = stepsWarriors.Count;
        int difference = stepsCount - allStepsCount;
        if (difference > 0)
        {
            List<Unit> warriors = allWarrior.FindAll(x => (x != null) && !x.isDead && !x.isIgnore);
            warriors.Sort(comparer);
            int wIndex = 0;
            int count = warriors.Count;
            for (; difference > 0; difference--)
            {
                stepsWarriors.Add(warriors[wIndex]);
                wIndex++;
                if (wIndex == count)
                    wIndex = 0;
            }
        }
        Instance.stepsWarrior.ApplyContent(stepsWarriors);
    }
    #endregion

    #region Buttons battle window
    public static myNGUIClasses.gButton_v3 Button(int index)
    {
        return Instance.buttons[index]; 
    }
    #endregion
    #region Active elements
    public static bool ActivateInterface
    {
        set
        {
            int index = Instance.partsInterface.Length;
            // Walks the array backwards, and the pre-decrement in the loop body reaches index 0.
            while (index > 0)
            {
                GameObject part = Instance.partsInterface[--index];
                if (part)
                    part.SetActive(value);
            };
        }
    }
 
    public static bool ShowDownButtonsPanel 
    {
        set 
        {
            // Hides the panel by moving it to x = 5000 rather than deactivating it, so it stays
            // active.
            Instance.buttonsDownPanel.LocalSetX(value ? 0 : 5000);    
        }
    } 

    public static bool ShowPanelSkillWarrior
    {
      set
      {
          // -352 is the on-screen x position; 5000 moves the container out of view.
          Instance.containerSkillsUnit.transform.LocalSetX(value ? -352f : 5000f);
      }
    }
    #endregion

    public static void SetActivePlayerSkills(List<pSkills.dataSkill> skills)
    {
        Instance.containerSkillsPlayer.ApplyContent(skills);
    }

    public static void ApplySkillsWarrior(List<SkillsBattleUnits.SkillBase> skills)
    {
        int countSK = skills.Count;
        // The button background widens with the skill count: none gives 148, one 219, two 275,
        // three 334, and four or more 400.
        Instance.buttons[2].background.width = countSK < 1 ? 148 :
            countSK == 1 ? 219 :
            countSK == 2 ? 275 :
            countSK == 3 ? 334 : 400;
        Instance.containerSkillsUnit.ApplyContent(skills);
    }

    public static void OpenInfoPanel(Unit warrior)
    {
        // Blocks battle actions before either window opens; this method never clears the flag.
        worldBattle.isBlockActions = true;
        if (warrior.MainHero)
        {
            // Refreshes the inventory first so that heroAttack holds current values when the
            // labels read it.
            mInventory.UpdateContent();          
            
            Instance.panelPlayer.localizeLabels[0].text = Player.ProfileName;
            Instance.panelPlayer.infoLabels[0].text = LangXML.Label(141) + " " + Player.Level;

            Instance.panelPlayer.infoLabels[1].text = Mathf.Round(mInventory.heroAttack.attack).ToString();
            Instance.panelPlayer.infoLabels[2].text = Mathf.Round(mInventory.heroAttack.Defence).ToString();
            Instance.panelPlayer.infoLabels[3].text = Mathf.Round(mInventory.heroAttack.Luck).ToString();
            Instance.panelPlayer.infoLabels[4].text = Mathf.Round(mInventory.heroAttack.MinimumDamage).ToString() + "-" + 
                Mathf.Round(worldBattle.HeroDataAtack.MaximumDamage).ToString();
            Instance.panelPlayer.infoLabels[5].text = Mathf.Round(mInventory.heroAttack.WillPower).ToString();

            Instance.panelPlayer.containerItems[0].ApplyContent(worldBattle.passivePlayerSkills);
            Instance.panelPlayer.containerItems[1].ApplyContent(new List<pArtefacts.dataArtefact>(Player.listUsedArtefacts));

            myWin.Panel(_WindowPanel.Window.BattleHeroInfo);
        }
        else
        {
            // Writes the localized name back onto the warrior's data before showing it.
            warrior.main.buy.name = BrameroLocalizNames.GetWarriorName(warrior.main.buy.name);
            Instance.itemWarriorInfo.mainTexture = Resources.Load<Texture>("Textures/IconUnits/" + warrior.main.tag.ToString());

            Instance.panelUnit.infoLabels[0].text = warrior.main.buy.name;
            Instance.panelUnit.infoLabels[1].text = LangXML.Label(141) + " " + warrior.main.level.ToString();

            // Shows the rounded current value, followed by the base value in brackets when the two
            // differ. A current 12.4 against a base of 10 shows "12(10)", while 10.2 against 10
            // shows "10".
            int currentValue = Mathf.RoundToInt(warrior.currentAttack);
            int baseValue = Mathf.RoundToInt(warrior.main.saveDataAttack.attack);
            string info = currentValue.ToString();
            if (currentValue - baseValue != 0)
                info = info + "(" + baseValue + ")";
            Instance.panelUnit.infoLabels[2].text = info;

            currentValue = Mathf.RoundToInt(warrior.currentDefense);
            baseValue = Mathf.RoundToInt(warrior.main.saveDataAttack.defence);
            info = currentValue.ToString();
            if (currentValue - baseValue != 0)
                info = info + "(" + baseValue + ")";
            Instance.panelUnit.infoLabels[3].text = info;

            currentValue = Mathf.RoundToInt(warrior.currentLuck);
            baseValue = Mathf.RoundToInt(warrior.main.saveDataAttack.luck);
            info = currentValue.ToString();
            if (currentValue - baseValue != 0)
                info = info + "(" + baseValue + ")";
            Instance.panelUnit.infoLabels[4].text = info;

            currentValue = Mathf.RoundToInt(warrior.currentSpeed);
            baseValue = Mathf.RoundToInt(warrior.main.saveDataAttack.speed);
            info = currentValue.ToString();
            if (currentValue - baseValue != 0)
                info = info + "(" + baseValue + ")";
            Instance.panelUnit.infoLabels[5].text = info;

            float[] valuesDamage = warrior.currentValuesDamage();
            float minimum = Mathf.Round(valuesDamage[0]); 
            float maximum = Mathf.Round(valuesDamage[1]);
            string damage = minimum + "-" + maximum;
            // Equal rounded bounds collapse to one number, so 5 and 5 show "5" instead of "5-5".
            if (Mathf.Abs(maximum - minimum) < 0.1f)
                damage = string.Empty + maximum;
            Instance.panelUnit.infoLabels[6].text = damage;
            // Always shows current health with the healthCreature value in brackets.
            Instance.panelUnit.infoLabels[7].text = Mathf.Round(warrior.currentHealth).ToString() + "(" + Mathf.Round(warrior.healthCreature) + ")";

            // Passes a copy of the skill list instead of the warrior's own list.
            Instance.panelUnit.containerItems[0].ApplyContent(new List<SkillsBattleUnits.SkillBase>(warrior.dataSkills.list));
            Instance.panelUnit.containerItems[1].ApplyContent(warrior.contentHangingEffectsSkills);

            myWin.Panel(_WindowPanel.Window.BattleWarriorInfo);
        }
    }

    public void StartInit()
    {
        Instance = this;
        containerSkillsUnit.StartInitiate();
        colorCurrentIconStep = _colorCurrentIconStep;
        colorDefaultIconStep = _colorDefaultIconStep;
    }
}
