namespace pArtefacts {
	/// <summary>Artefact ids; the number is cResource.id of an artefact award and the saved slot value (-1 = none).</summary>
	public enum pIdArtefact {
		None = -1,
		AppleTreeStaff,
		BowForest,
		BronzeDagger,
		Buckler,
		BurningSteelSword,
		CatEyeStaff,
		ClawsCharm,
		CrownBalance,
		Cuirass,
		DragonScales,
		ElderClub,
		ElderRing,
		Emerald,
		FishermanRod,
		HeavyAxe,
		IronArmor,
		IronCap,
		IronDagger,
		JaggedCrown,
		JaggedSword,
		LightningStaff,
		LuckyBoots,
		MithrilSword,
		OgreMace,
		PlatedBuckler,
		RubyRedRing,
		ShamanBoomerang,
		SulfuricRing,
		WoodCutterAxe
	}

	/// <summary>Artefact effects; the number indexes float[40] in worldBattle.</summary>
	public enum pInfluenceArtefact {
		ArcheryAttack,
		ArcheryMaxDamage,
		ArcheryRoots,
		ArmorPierce,
		Attack,
		AttacksTwice,
		AxeFellingCoolDown,
		AxeFellingSpeed,
		CriticalPower,
		CriticalRate,
		Damage,
		Defence,
		EnemyCritical,
		EnemyCriticalPower,
		FishingAddFood,
		FishingCoolDown,
		HealPower,
		HeroAttack,
		HeroCriticalRate,
		HeroDamage,
		HeroMaxDamage,
		LightningLv1,
		Luck,
		MaxDamage,
		MaxDamageChance,
		MaxHP,
		Profit,
		Regeneration,
		Shielder,
		Speed,
		Spellpower,
		StoneSkinlv1,
		Willpower
	}

	public enum pTypeArtefact {
		None
	}
}
