namespace _DataLocation {
	/// <summary>Concrete locations; the number is the location index (containers, coverages, save data).</summary>
	public enum ListLocation {
		/// <summary>
		/// -1 lies outside every valid location index.
		/// </summary>
		None = -1,
		Main = 0,
		/// <summary>
		/// World is an alias of Main and shares index 0.
		/// </summary>
		World = Main,
		Map = 1,
		/// <summary>
		/// Battle1 to Battle16 take the values 2 to 17. Values 18 and 19 are not assigned.
		/// </summary>
		Battle1 = 2,
		Battle2,
		Battle3,
		Battle4,
		Battle5,
		Battle6,
		Battle7,
		Battle8,
		Battle9,
		Battle10,
		Battle11,
		Battle12,
		Battle13,
		Battle14,
		Battle15,
		Battle16,
		/// <summary>
		/// Set explicitly, so Map1 becomes 21 and MapBattle 22.
		/// </summary>
		Additional_CaveEntry = 20,
		Map1,
		MapBattle
	}

	/// <summary>Kind of location, drives Manager.Load.</summary>
	public enum TypeLocation {
		/// <summary>
		/// Unlike ListLocation, None here is 0 and is the default value.
		/// </summary>
		None,
		FirstRun,
		Main,
		Map,
		Additional,
		Battle,
		Battle_Totem4,
		// the names the trade code uses (Trader, InterfaceTrader): the world map, the village
		MapOfBattle = Map,
		Outpost = Main
	}
}
