using System;
using UnityEngine;

public class BrameroLocalizNames : MonoBehaviour {

    public BrameroLocalizNames() {
    }

    public static string GetWarriorName(string input) {
        var str = String.Empty;
        switch (input) {
            case "Воин с дубиной ": {
                str = LangXML.Label(70);
                break;
            }
            case "Охотник": {
                str = LangXML.Label(0x47);
                break;
            }
            case "Шаман": {
                str = LangXML.Label(0x48);
                break;
            }
            case "!Воин ягуар":
            case "Воин ягуар":
            case "Воин Ягуар": {
                str = LangXML.Label(0x49);
                break;
            }
            case "Предводитель": {
                str = LangXML.Label(0x4a);
                break;
            }
            case "Древний ящер": {
                str = LangXML.Label(0x4b);
                break;
            }
            case "Defender": {
                str = LangXML.Label(70);
                break;
            }
            case "Hunter": {
                str = LangXML.Label(0x47);
                break;
            }
            case "Shaman": {
                str = LangXML.Label(0x48);
                break;
            }
            case "Jagular": {
                str = LangXML.Label(0x49);
                break;
            }
            case "Leader": {
                str = LangXML.Label(0x4a);
                break;
            }
            case "AncientSnake": {
                str = LangXML.Label(0x4b);
                break;
            }
            case "Gnoblin": {
                str = LangXML.Label(0x9d);
                break;
            }
            case "Wolf": {
                str = LangXML.Label(0x9e);
                break;
            }
            case "Troll": {
                str = LangXML.Label(0x9f);
                break;
            }
            case "Witch": {
                str = LangXML.Label(160);
                break;
            }
            case "Ogre": {
                str = LangXML.Label(0xa1);
                break;
            }
            case "Velociraptor": {
                str = LangXML.Label(0xa2);
                break;
            }
            case "Carnotaurus": {
                str = LangXML.Label(0xa3);
                break;
            }
            case "Яйцо":
            case "Egg": {
                str = LangXML.Label(0xa4);
                break;
            }
            case "Dinosaur": {
                str = LangXML.Label(0xa5);
                break;
            }
            case "Hero": {
                str = Player.ProfileName;
                break;
            }
            default: {
                str = input;
                break;
            }
        }
        return str;
    }

    internal static string GetTooltipName(string _name) {
        var str = String.Empty;
        switch (_name) {
            case "O_9": {
                str = LangXML.Label(0x26);
                break;
            }
            case "M_0": {
                str = LangXML.Label(0xa7);
                break;
            }
            case "M_3": {
                str = LangXML.Label(0xa8);
                break;
            }
            case "O_0": {
                str = LangXML.Label(0x1f);
                break;
            }
            case "O_3": {
                str = LangXML.Label(0xaa);
                break;
            }
            case "O_5": {
                str = LangXML.Label(0xab);
                break;
            }
            case "_money": {
                str = LangXML.Label(0xac);
                break;
            }
            case "_food": {
                str = LangXML.Label(0xad);
                break;
            }
            case "_crystals": {
                str = LangXML.Label(0xae);
                break;
            }
            case "_skins": {
                str = LangXML.Label(0xaf);
                break;
            }
            case "_wood": {
                str = LangXML.Label(0xb0);
                break;
            }
            case "_stones": {
                str = LangXML.Label(0xb1);
                break;
            }
            case "Camp1_Skinnig": {
                str = LangXML.Label(0xbf);
                break;
            }
            case "Debry1": {
                str = LangXML.Label(0xc0);
                break;
            }
            case "Debry2": {
                str = LangXML.Label(0xc1);
                break;
            }
            case "Debry3": {
                str = LangXML.Label(0xc2);
                break;
            }
            case "Debry4": {
                str = LangXML.Label(0xc3);
                break;
            }
            case "Fishing":
            case "Fishing1":
            case "Fishing2":
            case "Fishing3": {
                str = LangXML.Label(0xc4);
                break;
            }
            case "Food1": {
                str = LangXML.Label(0xc5);
                break;
            }
            case "Food2": {
                str = LangXML.Label(0xc6);
                break;
            }
            case "Food3": {
                str = LangXML.Label(0xc7);
                break;
            }
            case "Food4": {
                str = LangXML.Label(0xc8);
                break;
            }
            case "Food5": {
                str = LangXML.Label(0xc9);
                break;
            }
            case "Food6Quest": {
                str = LangXML.Label(0xca);
                break;
            }
            case "Forest": {
                str = LangXML.Label(0xcb);
                break;
            }
            case "Stones1": {
                str = LangXML.Label(0xcc);
                break;
            }
            case "Stones2": {
                str = LangXML.Label(0xcd);
                break;
            }
            case "Trees_collect1": {
                str = LangXML.Label(0xce);
                break;
            }
            case "Trees_collect3": {
                str = LangXML.Label(0xcf);
                break;
            }
            case "Trees_collect4":
            case "Trees_collect5":
            case "Trees_collect6":
            case "Trees_collect7":
            case "Trees_collect8": {
                str = LangXML.Label(0xd0);
                break;
            }
            case "X_20": {
                str = LangXML.Label(0x19d);
                break;
            }
            case "X_6": {
                str = LangXML.Label(0x19e);
                break;
            }
            case "X_5": {
                str = LangXML.Label(0x19f);
                break;
            }
            case "X_8": {
                str = LangXML.Label(0x1a0);
                break;
            }
            case "X_9": {
                str = LangXML.Label(0x1a1);
                break;
            }
            case "X_201": {
                str = LangXML.Label(0x1a2);
                break;
            }
            case "A_4": {
                str = LangXML.Label(0x1a4);
                break;
            }
            case "A_3": {
                str = LangXML.Label(0x1a5);
                break;
            }
            case "A_2": {
                str = LangXML.Label(0x1a6);
                break;
            }
            case "A_5": {
                str = LangXML.Label(0x1a7);
                break;
            }
        }
        return str;
    }

    internal static string GetStructureDescription(string _name, int level) {
        var str = String.Empty;
        switch (_name) {
            case "Barrack": {
                str = LangXML.Label(0x39);
                switch (level) {
                    case 0: {
                        str = String.Format(str, 3);
                        break;
                    }
                    case 1: {
                        str = String.Format(str, 6);
                        break;
                    }
                    case 2: {
                        str = String.Format(str, 9);
                        break;
                    }
                }
                break;
            }
            case "Barrack2": {
                str = LangXML.Label(0x3a);
                switch (level) {
                    case 0: {
                        str = String.Format(str, 2);
                        break;
                    }
                    case 1: {
                        str = String.Format(str, 4);
                        break;
                    }
                    case 2: {
                        str = String.Format(str, 6);
                        break;
                    }
                }
                break;
            }
            case "uniq id":
            case "Elders_tent": {
                str = LangXML.Label(0x3b);
                switch (level) {
                    case 0: {
                        str = String.Format(str, 1);
                        break;
                    }
                    case 1: {
                        str = String.Format(str, 2);
                        break;
                    }
                    case 2: {
                        str = String.Format(str, 3);
                        break;
                    }
                }
                break;
            }
            case "Gold_mine": {
                str = LangXML.Label(0x3f);
                switch (level) {
                    case 0: {
                        str = String.Format(str, 0x32);
                        break;
                    }
                    case 1: {
                        str = String.Format(str, 0x46);
                        break;
                    }
                    case 2: {
                        str = String.Format(str, 100);
                        break;
                    }
                }
                break;
            }
            case "Hunters": {
                str = LangXML.Label(0x3e);
                switch (level) {
                    case 0: {
                        str = String.Format(str, 5);
                        break;
                    }
                    case 1: {
                        str = String.Format(str, 10);
                        break;
                    }
                    case 2: {
                        str = String.Format(str, 15);
                        break;
                    }
                }
                break;
            }
            case "Hut": {
                str = LangXML.Label(0x38);
                switch (level) {
                    case 0: {
                        str = String.Format(str, 5, 1);
                        break;
                    }
                    case 1: {
                        str = String.Format(str, 10, 2);
                        break;
                    }
                    case 2: {
                        str = String.Format(str, 15, 3);
                        break;
                    }
                }
                break;
            }
            case "Kitchen": {
                str = LangXML.Label(0xb8);
                break;
            }
            case "Ore_mine": {
                str = LangXML.Label(0x3d);
                switch (level) {
                    case 0: {
                        str = String.Format(str, 5);
                        break;
                    }
                    case 1: {
                        str = String.Format(str, 7);
                        break;
                    }
                    case 2: {
                        str = String.Format(str, 10);
                        break;
                    }
                }
                break;
            }
            case "Plot": {
                str = LangXML.Label(60);
                break;
            }
            case "Totem1": {
                str = LangXML.Label(0x1cd);
                break;
            }
            case "Totem2": {
                str = LangXML.Label(0x1ce);
                break;
            }
            case "Totem3": {
                str = LangXML.Label(0x1cf);
                break;
            }
            case "Totem4": {
                str = LangXML.Label(0x1d0);
                break;
            }
            default: {
                str = _name;
                break;
            }
        }
        return str;
    }

    internal static string GetStructureName(string _name) {
        var str = String.Empty;
        switch (_name) {
            case "Барак":
            case "Barrack": {
                str = LangXML.Label(0xb2);
                break;
            }
            case "Улучшенный барак":
            case "Barrack2": {
                str = LangXML.Label(0xb3);
                break;
            }
            case "uniq id":
            case "Шатер старейшин":
            case "Elders_tent": {
                str = LangXML.Label(180);
                break;
            }
            case "Золотая шахта":
            case "Gold_mine": {
                str = LangXML.Label(0xb5);
                break;
            }
            case "Дом охотника":
            case "Hunters": {
                str = LangXML.Label(0xb6);
                break;
            }
            case "Хижина":
            case "Hut": {
                str = LangXML.Label(0xb7);
                break;
            }
            case "Kitchen": {
                str = LangXML.Label(0xb8);
                break;
            }
            case "Камнеломня":
            case "Ore_mine": {
                str = LangXML.Label(0xb9);
                break;
            }
            case "Грядка":
            case "Plot": {
                str = LangXML.Label(0xba);
                break;
            }
            case "Totem3":
            case "Тотем 1": {
                str = LangXML.Label(0xbb);
                break;
            }
            case "Totem4":
            case "Тотем 2": {
                str = LangXML.Label(0xbc);
                break;
            }
            case "Totem2":
            case "Тотем 3": {
                str = LangXML.Label(0xbd);
                break;
            }
            case "Тотем 4":
            case "Totem1": {
                str = LangXML.Label(0xbe);
                break;
            }
            default: {
                str = _name;
                break;
            }
        }
        return str;
    }

    internal static string GetArtefactDescription(pArtefacts.pInfluenceArtefact _pInfluenceArtefact) {
        var str = String.Empty;
        switch (_pInfluenceArtefact) {
            case pArtefacts.pInfluenceArtefact.Attack: {
                str = LangXML.Label(0xd1);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Damage: {
                str = LangXML.Label(0xd2);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Luck: {
                str = LangXML.Label(0xd3);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Defence: {
                str = LangXML.Label(0xd4);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Spellpower:
            case pArtefacts.pInfluenceArtefact.Willpower: {
                str = LangXML.Label(0xd5);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Speed: {
                str = LangXML.Label(0xd6);
                break;
            }
            case pArtefacts.pInfluenceArtefact.CriticalPower: {
                str = LangXML.Label(0xd7);
                break;
            }
            case pArtefacts.pInfluenceArtefact.CriticalRate: {
                str = LangXML.Label(0xd8);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Shielder: {
                str = LangXML.Label(0xd9);
                break;
            }
            case pArtefacts.pInfluenceArtefact.AttacksTwice: {
                str = LangXML.Label(0xda);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Regeneration: {
                str = LangXML.Label(0xdb);
                break;
            }
            case pArtefacts.pInfluenceArtefact.StoneSkinlv1: {
                str = LangXML.Label(0xdc);
                break;
            }
            case pArtefacts.pInfluenceArtefact.LightningLv1: {
                str = LangXML.Label(0xdd);
                break;
            }
            case pArtefacts.pInfluenceArtefact.MaxHP: {
                str = LangXML.Label(0xde);
                break;
            }
            case pArtefacts.pInfluenceArtefact.MaxDamage: {
                str = LangXML.Label(0xdf);
                break;
            }
            case pArtefacts.pInfluenceArtefact.MaxDamageChance: {
                str = LangXML.Label(0xe0);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HeroDamage: {
                str = LangXML.Label(0xe1);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HeroAttack: {
                str = LangXML.Label(0xe2);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HeroCriticalRate: {
                str = LangXML.Label(0xe3);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HeroMaxDamage: {
                str = LangXML.Label(0xe4);
                break;
            }
            case pArtefacts.pInfluenceArtefact.ArcheryAttack: {
                str = LangXML.Label(0xe5);
                break;
            }
            case pArtefacts.pInfluenceArtefact.ArcheryMaxDamage: {
                str = LangXML.Label(0xe6);
                break;
            }
            case pArtefacts.pInfluenceArtefact.ArcheryRoots: {
                str = LangXML.Label(0xe7);
                break;
            }
            case pArtefacts.pInfluenceArtefact.ArmorPierce: {
                str = LangXML.Label(0xe8);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Profit: {
                str = LangXML.Label(0xe9);
                break;
            }
            case pArtefacts.pInfluenceArtefact.EnemyCritical: {
                str = LangXML.Label(0xea);
                break;
            }
            case pArtefacts.pInfluenceArtefact.EnemyCriticalPower: {
                str = LangXML.Label(0xeb);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HealPower: {
                str = LangXML.Label(0xec);
                break;
            }
            case pArtefacts.pInfluenceArtefact.FishingCoolDown: {
                str = LangXML.Label(0xed);
                break;
            }
            case pArtefacts.pInfluenceArtefact.AxeFellingSpeed: {
                str = LangXML.Label(0xee);
                break;
            }
            case pArtefacts.pInfluenceArtefact.AxeFellingCoolDown: {
                str = LangXML.Label(0xef);
                break;
            }
            case pArtefacts.pInfluenceArtefact.FishingAddFood: {
                str = LangXML.Label(0xf0);
                break;
            }
        }
        return str;
    }

    internal static string GetArtefactName(pArtefacts.pIdArtefact pIdArtefact) {
        var str = String.Empty;
        switch (pIdArtefact) {
            case pArtefacts.pIdArtefact.IronDagger: {
                str = LangXML.Label(0xf1);
                break;
            }
            case pArtefacts.pIdArtefact.BronzeDagger: {
                str = LangXML.Label(0xf2);
                break;
            }
            case pArtefacts.pIdArtefact.JaggedSword: {
                str = LangXML.Label(0xf3);
                break;
            }
            case pArtefacts.pIdArtefact.BurningSteelSword: {
                str = LangXML.Label(0xf4);
                break;
            }
            case pArtefacts.pIdArtefact.MithrilSword: {
                str = LangXML.Label(0xf5);
                break;
            }
            case pArtefacts.pIdArtefact.Buckler: {
                str = LangXML.Label(0xf6);
                break;
            }
            case pArtefacts.pIdArtefact.AppleTreeStaff: {
                str = LangXML.Label(0xf7);
                break;
            }
            case pArtefacts.pIdArtefact.OgreMace: {
                str = LangXML.Label(0xf8);
                break;
            }
            case pArtefacts.pIdArtefact.HeavyAxe: {
                str = LangXML.Label(0xf9);
                break;
            }
            case pArtefacts.pIdArtefact.IronCap: {
                str = LangXML.Label(0xfa);
                break;
            }
            case pArtefacts.pIdArtefact.LightningStaff: {
                str = LangXML.Label(0xfb);
                break;
            }
            case pArtefacts.pIdArtefact.BowForest: {
                str = LangXML.Label(0xfc);
                break;
            }
            case pArtefacts.pIdArtefact.PlatedBuckler: {
                str = LangXML.Label(0xfd);
                break;
            }
            case pArtefacts.pIdArtefact.Emerald: {
                str = LangXML.Label(0xfe);
                break;
            }
            case pArtefacts.pIdArtefact.ShamanBoomerang: {
                str = LangXML.Label(0xff);
                break;
            }
            case pArtefacts.pIdArtefact.CatEyeStaff: {
                str = LangXML.Label(0x100);
                break;
            }
            case pArtefacts.pIdArtefact.RubyRedRing: {
                str = LangXML.Label(0x101);
                break;
            }
            case pArtefacts.pIdArtefact.JaggedCrown: {
                str = LangXML.Label(0x102);
                break;
            }
            case pArtefacts.pIdArtefact.ClawsCharm: {
                str = LangXML.Label(0x103);
                break;
            }
            case pArtefacts.pIdArtefact.SulfuricRing: {
                str = LangXML.Label(0x104);
                break;
            }
            case pArtefacts.pIdArtefact.CrownBalance: {
                str = LangXML.Label(0x105);
                break;
            }
            case pArtefacts.pIdArtefact.Cuirass: {
                str = LangXML.Label(0x106);
                break;
            }
            case pArtefacts.pIdArtefact.IronArmor: {
                str = LangXML.Label(0x107);
                break;
            }
            case pArtefacts.pIdArtefact.ElderClub: {
                str = LangXML.Label(0x108);
                break;
            }
            case pArtefacts.pIdArtefact.ElderRing: {
                str = LangXML.Label(0x109);
                break;
            }
            case pArtefacts.pIdArtefact.DragonScales: {
                str = LangXML.Label(0x10a);
                break;
            }
            case pArtefacts.pIdArtefact.LuckyBoots: {
                str = LangXML.Label(0x10b);
                break;
            }
            case pArtefacts.pIdArtefact.FishermanRod: {
                str = LangXML.Label(0x10c);
                break;
            }
            case pArtefacts.pIdArtefact.WoodCutterAxe: {
                str = LangXML.Label(0x10d);
                break;
            }
        }
        return str;
    }

    internal static string GetSkillName(pSkills.pID ID) {
        var str = String.Empty;
        switch (ID) {
            case pSkills.pID.Lightning: {
                str = LangXML.Label(0x10e);
                break;
            }
            case pSkills.pID.ForkLightning: {
                str = LangXML.Label(0x10f);
                break;
            }
            case pSkills.pID.FrostBolt: {
                str = LangXML.Label(0x110);
                break;
            }
            case pSkills.pID.Blizzard: {
                str = LangXML.Label(0x111);
                break;
            }
            case pSkills.pID.FireBall: {
                str = LangXML.Label(0x112);
                break;
            }
            case pSkills.pID.FireStorm: {
                str = LangXML.Label(0x113);
                break;
            }
            case pSkills.pID.Decay: {
                str = LangXML.Label(0x114);
                break;
            }
            case pSkills.pID.Heal: {
                str = LangXML.Label(0x115);
                break;
            }
            case pSkills.pID.MassHeal: {
                str = LangXML.Label(0x116);
                break;
            }
            case pSkills.pID.AlterSpeed: {
                str = LangXML.Label(0x117);
                break;
            }
            case pSkills.pID.WitchcraftExpert: {
                str = LangXML.Label(280);
                break;
            }
            case pSkills.pID.WizardsMind: {
                str = LangXML.Label(0x119);
                break;
            }
            case pSkills.pID.GrandMagister: {
                str = LangXML.Label(0x11a);
                break;
            }
            case pSkills.pID.Berserk: {
                str = LangXML.Label(0x11b);
                break;
            }
            case pSkills.pID.BattleRush: {
                str = LangXML.Label(0x11c);
                break;
            }
            case pSkills.pID.FireWall: {
                str = LangXML.Label(0x11d);
                break;
            }
            case pSkills.pID.Gheenna: {
                str = LangXML.Label(0x11e);
                break;
            }
            case pSkills.pID.Poison: {
                str = LangXML.Label(0x11f);
                break;
            }
            case pSkills.pID.DeadlyPoison: {
                str = LangXML.Label(0x120);
                break;
            }
            case pSkills.pID.PoisonIvy: {
                str = LangXML.Label(0x121);
                break;
            }
            case pSkills.pID.Leader: {
                str = LangXML.Label(0x122);
                break;
            }
            case pSkills.pID.Care: {
                str = LangXML.Label(0x123);
                break;
            }
            case pSkills.pID.DoubleCare: {
                str = LangXML.Label(0x124);
                break;
            }
            case pSkills.pID.Marksmanship: {
                str = LangXML.Label(0x125);
                break;
            }
            case pSkills.pID.Sniper: {
                str = LangXML.Label(0x126);
                break;
            }
            case pSkills.pID.ArrowsShower: {
                str = LangXML.Label(0x127);
                break;
            }
            case pSkills.pID.Brawler: {
                str = LangXML.Label(0x128);
                break;
            }
            case pSkills.pID.Veteran: {
                str = LangXML.Label(0x129);
                break;
            }
            case pSkills.pID.Bleed: {
                str = LangXML.Label(0x12a);
                break;
            }
            case pSkills.pID.Balancer: {
                str = LangXML.Label(0x12b);
                break;
            }
            case pSkills.pID.Hardened: {
                str = LangXML.Label(300);
                break;
            }
            case pSkills.pID.Revival: {
                str = LangXML.Label(0x12d);
                break;
            }
            case pSkills.pID.StoneSkin: {
                str = LangXML.Label(0x12e);
                break;
            }
            case pSkills.pID.SpeedBuilding: {
                str = LangXML.Label(0x12f);
                break;
            }
            case pSkills.pID.ArtefactsDrop: {
                str = LangXML.Label(0x130);
                break;
            }
            case pSkills.pID.PlantsBonus: {
                str = LangXML.Label(0x131);
                break;
            }
            case pSkills.pID.HunterBonus: {
                str = LangXML.Label(0x132);
                break;
            }
            case pSkills.pID.JaguarBonus: {
                str = LangXML.Label(0x133);
                break;
            }
            case pSkills.pID.FishBonus: {
                str = LangXML.Label(0x134);
                break;
            }
            case pSkills.pID.HutBonus: {
                str = LangXML.Label(0x135);
                break;
            }
            case pSkills.pID.WorkerAutoBehavior: {
                str = LangXML.Label(310);
                break;
            }
        }
        return str;
    }

    internal static string GetSkillDescription(pSkills.pID ID, int level = 0) {
        var str4 = String.Empty;
        switch (ID) {
            case pSkills.pID.Lightning: {
                str4 = LangXML.Label(0x137);
                break;
            }
            case pSkills.pID.ForkLightning: {
                str4 = LangXML.Label(0x138);
                break;
            }
            case pSkills.pID.FrostBolt: {
                str4 = LangXML.Label(0x139);
                break;
            }
            case pSkills.pID.Blizzard: {
                str4 = LangXML.Label(0x13a);
                break;
            }
            case pSkills.pID.FireBall: {
                str4 = LangXML.Label(0x13b);
                break;
            }
            case pSkills.pID.FireStorm: {
                str4 = LangXML.Label(0x13c);
                break;
            }
            case pSkills.pID.Decay: {
                str4 = LangXML.Label(0x13d);
                break;
            }
            case pSkills.pID.Heal: {
                str4 = LangXML.Label(0x13e);
                break;
            }
            case pSkills.pID.MassHeal: {
                str4 = LangXML.Label(0x13f);
                break;
            }
            case pSkills.pID.AlterSpeed: {
                str4 = LangXML.Label(320);
                break;
            }
            case pSkills.pID.WitchcraftExpert: {
                str4 = LangXML.Label(0x141);
                break;
            }
            case pSkills.pID.WizardsMind: {
                str4 = LangXML.Label(0x142);
                break;
            }
            case pSkills.pID.GrandMagister: {
                str4 = LangXML.Label(0x143);
                break;
            }
            case pSkills.pID.Berserk: {
                str4 = LangXML.Label(0x144);
                break;
            }
            case pSkills.pID.BattleRush: {
                str4 = LangXML.Label(0x145);
                break;
            }
            case pSkills.pID.FireWall: {
                str4 = LangXML.Label(0x146);
                break;
            }
            case pSkills.pID.Gheenna: {
                str4 = LangXML.Label(0x147);
                break;
            }
            case pSkills.pID.Poison: {
                str4 = LangXML.Label(0x148);
                break;
            }
            case pSkills.pID.DeadlyPoison: {
                str4 = LangXML.Label(0x149);
                break;
            }
            case pSkills.pID.PoisonIvy: {
                str4 = LangXML.Label(330);
                break;
            }
            case pSkills.pID.Leader: {
                str4 = LangXML.Label(0x14b);
                break;
            }
            case pSkills.pID.Care: {
                str4 = LangXML.Label(0x14c);
                break;
            }
            case pSkills.pID.DoubleCare: {
                str4 = LangXML.Label(0x14d);
                break;
            }
            case pSkills.pID.Marksmanship: {
                str4 = LangXML.Label(0x14e);
                break;
            }
            case pSkills.pID.Sniper: {
                str4 = LangXML.Label(0x14f);
                break;
            }
            case pSkills.pID.ArrowsShower: {
                str4 = LangXML.Label(0x150);
                break;
            }
            case pSkills.pID.Brawler: {
                str4 = LangXML.Label(0x151);
                break;
            }
            case pSkills.pID.Veteran: {
                str4 = LangXML.Label(0x152);
                break;
            }
            case pSkills.pID.Bleed: {
                str4 = LangXML.Label(0x153);
                break;
            }
            case pSkills.pID.Balancer: {
                str4 = LangXML.Label(340);
                break;
            }
            case pSkills.pID.Hardened: {
                str4 = LangXML.Label(0x155);
                break;
            }
            case pSkills.pID.Revival: {
                str4 = LangXML.Label(0x156);
                break;
            }
            case pSkills.pID.StoneSkin: {
                str4 = LangXML.Label(0x157);
                break;
            }
            case pSkills.pID.SpeedBuilding: {
                str4 = LangXML.Label(0x158);
                break;
            }
            case pSkills.pID.ArtefactsDrop: {
                str4 = LangXML.Label(0x159);
                break;
            }
            case pSkills.pID.PlantsBonus: {
                str4 = LangXML.Label(0x15a);
                break;
            }
            case pSkills.pID.HunterBonus: {
                str4 = LangXML.Label(0x15b);
                break;
            }
            case pSkills.pID.JaguarBonus: {
                str4 = LangXML.Label(0x15c);
                break;
            }
            case pSkills.pID.FishBonus: {
                str4 = LangXML.Label(0x15d);
                break;
            }
            case pSkills.pID.HutBonus: {
                str4 = LangXML.Label(350);
                break;
            }
            case pSkills.pID.WorkerAutoBehavior: {
                str4 = LangXML.Label(0x15f);
                Debug.LogWarning("level " + level);
                switch (level) {
                    case 0: {
                        str4 = LangXML.Label(0x15f);
                        break;
                    }
                    case 1: {
                        str4 = String.Format(LangXML.Label(0x1d1), 10);
                        break;
                    }
                    case 2: {
                        str4 = String.Format(LangXML.Label(0x1d1), 20);
                        break;
                    }
                }
                break;
            }
        }
        return str4;
    }

    internal static string GetSkillName(SkillsBattleUnits.WarriorSkill warriorSkill) {
        var str = String.Empty;
        switch (warriorSkill) {
            case SkillsBattleUnits.WarriorSkill.David: {
                str = LangXML.Label(0x160);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Goliath: {
                str = LangXML.Label(0x161);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Hate: {
                str = LangXML.Label(0x162);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.ThrowAx: {
                str = LangXML.Label(0x163);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.GCD_1: {
                str = LangXML.Label(0x164);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AnimalFear: {
                str = LangXML.Label(0x165);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FireBreath: {
                str = LangXML.Label(0x166);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Howl: {
                str = LangXML.Label(0x167);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Protector: {
                str = LangXML.Label(360);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.GreaterProtect: {
                str = LangXML.Label(0x169);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Rabid: {
                str = LangXML.Label(0x16a);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Disruption: {
                str = LangXML.Label(0x16b);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Charge: {
                str = LangXML.Label(0x16c);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.BattleHungry: {
                str = LangXML.Label(0x16d);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Retaliator: {
                str = LangXML.Label(0x16e);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Curse: {
                str = LangXML.Label(0x16f);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Splash: {
                str = LangXML.Label(0x170);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Carnivore: {
                str = LangXML.Label(0x171);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Fortificate: {
                str = LangXML.Label(370);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Shielder: {
                str = LangXML.Label(0x173);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Disperse: {
                str = LangXML.Label(0x174);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FireNova: {
                str = LangXML.Label(0x175);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AttacksTwice: {
                str = LangXML.Label(0x176);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Breed: {
                str = LangXML.Label(0x177);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Egg: {
                str = LangXML.Label(0x178);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.BattleCry: {
                str = LangXML.Label(0x179);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FragileMirror: {
                str = LangXML.Label(0x17a);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Archer: {
                str = LangXML.Label(0x17b);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AddDefence: {
                str = LangXML.Label(0x17c);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.ArcheryRoots: {
                str = LangXML.Label(0x17d);
                break;
            }
        }
        return str;
    }

    internal static string GetSkillDescription(SkillsBattleUnits.WarriorSkill warriorSkill) {
        var str = String.Empty;
        switch (warriorSkill) {
            case SkillsBattleUnits.WarriorSkill.David: {
                str = LangXML.Label(0x17e);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Goliath: {
                str = LangXML.Label(0x17f);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Hate: {
                str = LangXML.Label(0x180);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.ThrowAx: {
                str = LangXML.Label(0x181);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.GCD_1: {
                str = LangXML.Label(0x182);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AnimalFear: {
                str = LangXML.Label(0x183);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FireBreath: {
                str = LangXML.Label(0x184);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Howl: {
                str = LangXML.Label(0x185);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Protector: {
                str = LangXML.Label(0x186);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.GreaterProtect: {
                str = LangXML.Label(0x187);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Rabid: {
                str = LangXML.Label(0x188);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Disruption: {
                str = LangXML.Label(0x189);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Charge: {
                str = LangXML.Label(0x18a);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.BattleHungry: {
                str = LangXML.Label(0x18b);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Retaliator: {
                str = LangXML.Label(0x18c);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Curse: {
                str = LangXML.Label(0x18d);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Splash: {
                str = LangXML.Label(0x18e);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Carnivore: {
                str = LangXML.Label(0x18f);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Fortificate: {
                str = LangXML.Label(0x190);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Shielder: {
                str = LangXML.Label(0x191);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Disperse: {
                str = LangXML.Label(0x192);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FireNova: {
                str = LangXML.Label(0x193);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AttacksTwice: {
                str = LangXML.Label(0x194);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Breed: {
                str = LangXML.Label(0x195);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Egg: {
                str = LangXML.Label(0x196);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.BattleCry: {
                str = LangXML.Label(0x197);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FragileMirror: {
                str = LangXML.Label(0x198);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Archer: {
                str = LangXML.Label(0x199);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AddDefence: {
                str = LangXML.Label(0x19a);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.ArcheryRoots: {
                str = LangXML.Label(0x19b);
                break;
            }
        }
        return str;
    }
}
