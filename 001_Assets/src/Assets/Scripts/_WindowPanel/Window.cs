namespace _WindowPanel {
	public enum typeWindow {
		Main,
		Tooltip,
		Sub	// myWin.subPanels: shown beside a main window
	}

	/// <summary>UI window ids; the number is the index in myWin.list and in the close colliders "C_n".</summary>
	public enum Window {
		None = -1,
		MenuBuild = 0,
		ActiveArmy,
		MenuPlot = 2,
		Army,
		AttackEnemy,
		Awards,
		BattleBookHeroSkills,
		Question = 7,
		BattleFinish,
		BattleHeroInfo,
		BattleWarriorInfo,
		DataPlayer,
		Debug,
		FinishQuest,
		GetLevel,
		Inventary,
		MainStory,
		Options,
		PlayerInfo,
		Process,
		Quest,
		TooltipInventory = 21,
		Sell,
		Shop,
		ShopSeeds,
		Story,
		StoryMain,
		SubSplitSlider,
		TooltipArtefact,
		TooltipAttackedEnemy,
		TooltipDefault,
		TooltipGetResource,
		TooltipLabel,
		TooltipMapScroll,
		TooltipQuestProgress,
		TooltipSkillPlayer,
		TooltipTrader,
		TooltipWorldObject
	}
}
