/*
 * Turns internal keys for warriors, map objects, structures, artefacts and skills into display
 * text by mapping each key to a numbered label fetched through LangXML.Label. Each method is one
 * switch over a string or enum key that assigns a single lookup and returns it. No state is kept
 * between calls, and the methods never call one another, so they can be used in any order. Several
 * string lookups accept both an English identifier and a Cyrillic spelling that resolve to the
 * same label. Unknown keys behave differently: GetWarriorName, GetStructureDescription and
 * GetStructureName hand back the input, while the other methods return String.Empty.
 */
using System;
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but declares no fields and only static lookups, so callers reach
/// every method through the type name and an attached instance carries nothing of its own.
/// </summary>
public class BrameroLocalizNames : MonoBehaviour {

    /// <summary>
    /// Empty constructor; all work happens in the static methods, so constructing or attaching the
    /// component has no effect on their results.
    /// </summary>
    public BrameroLocalizNames() {
    }

    /// <summary>
    /// Maps a unit key to its display name. Cyrillic keys and English identifiers for the same unit
    /// share a label number, so either naming scheme gives the same text. "Hero" is the one case
    /// that reads player data instead of a label, and any unlisted key is returned unchanged.
    /// </summary>
    public static string GetWarriorName(string input) {
        // The empty start value is never what comes back, because the default branch below assigns
        // the input for every key that matches no case.
        var str = String.Empty;
        switch (input) {
            // String cases match exactly, including case and the trailing space in this key, so
            // the same word without that space falls through to the default and comes back
            // untranslated.
            case "Воин с дубиной ": {
                str = LangXML.Label(70);
                break;
            }
            case "Охотник": {
                str = LangXML.Label(71);
                break;
            }
            case "Шаман": {
                str = LangXML.Label(72);
                break;
            }
            // Three spellings, one with a leading "!" and two differing only in capitalisation,
            // all resolve to label 73, the same one the English "Jagular" key uses further down.
            case "!Воин ягуар":
            case "Воин ягуар":
            case "Воин Ягуар": {
                str = LangXML.Label(73);
                break;
            }
            case "Предводитель": {
                str = LangXML.Label(74);
                break;
            }
            case "Древний ящер": {
                str = LangXML.Label(75);
                break;
            }
            // The English keys Defender, Hunter, Shaman, Jagular, Leader and AncientSnake reuse
            // labels 70 to 75 in the same order as the Cyrillic keys above, so for example
            // "Hunter" and its Cyrillic counterpart both give label 71.
            case "Defender": {
                str = LangXML.Label(70);
                break;
            }
            case "Hunter": {
                str = LangXML.Label(71);
                break;
            }
            case "Shaman": {
                str = LangXML.Label(72);
                break;
            }
            case "Jagular": {
                str = LangXML.Label(73);
                break;
            }
            case "Leader": {
                str = LangXML.Label(74);
                break;
            }
            case "AncientSnake": {
                str = LangXML.Label(75);
                break;
            }
            // Units from Gnoblin through Dinosaur take the consecutive labels 157 to 165 in case
            // order, with only English keys except for the egg.
            case "Gnoblin": {
                str = LangXML.Label(157);
                break;
            }
            case "Wolf": {
                str = LangXML.Label(158);
                break;
            }
            case "Troll": {
                str = LangXML.Label(159);
                break;
            }
            case "Witch": {
                str = LangXML.Label(160);
                break;
            }
            case "Ogre": {
                str = LangXML.Label(161);
                break;
            }
            case "Velociraptor": {
                str = LangXML.Label(162);
                break;
            }
            case "Carnotaurus": {
                str = LangXML.Label(163);
                break;
            }
            // The Cyrillic and English egg keys are stacked labels, so both fall into one body and
            // return label 164.
            case "Яйцо":
            case "Egg": {
                str = LangXML.Label(164);
                break;
            }
            case "Dinosaur": {
                str = LangXML.Label(165);
                break;
            }
            // Instead of a label, the player's profile name is read on every call, so a renamed
            // profile shows up the next time this runs.
            case "Hero": {
                str = Player.ProfileName;
                break;
            }
            // Unlisted keys come back as they were given. A null input matches no string case,
            // lands here and is returned as null.
            default: {
                str = input;
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Maps a map-object or resource key to tooltip text. This switch has no default branch, so any
    /// key it does not list leaves the result at String.Empty, and callers can test for an empty
    /// string to detect an unlisted key.
    /// </summary>
    internal static string GetTooltipName(string _name) {
        // Stays empty for any unmatched or null key, because no case and no default branch assigns
        // it.
        var str = String.Empty;
        switch (_name) {
            // The label numbers are not ordered like the keys: "O_9" takes 38 and "O_0" takes 31,
            // while the neighbouring "M_" and "O_" keys use the 167 to 171 range.
            case "O_9": {
                str = LangXML.Label(38);
                break;
            }
            case "M_0": {
                str = LangXML.Label(167);
                break;
            }
            case "M_3": {
                str = LangXML.Label(168);
                break;
            }
            case "O_0": {
                str = LangXML.Label(31);
                break;
            }
            case "O_3": {
                str = LangXML.Label(170);
                break;
            }
            case "O_5": {
                str = LangXML.Label(171);
                break;
            }
            // Resource keys that start with an underscore take the consecutive labels 172 to 177,
            // from "_money" through "_stones".
            case "_money": {
                str = LangXML.Label(172);
                break;
            }
            case "_food": {
                str = LangXML.Label(173);
                break;
            }
            case "_crystals": {
                str = LangXML.Label(174);
                break;
            }
            case "_skins": {
                str = LangXML.Label(175);
                break;
            }
            case "_wood": {
                str = LangXML.Label(176);
                break;
            }
            case "_stones": {
                str = LangXML.Label(177);
                break;
            }
            // Keys for gatherable map objects from "Camp1_Skinnig" through "Trees_collect8" run
            // over labels 191 to 208, with some keys sharing a label.
            case "Camp1_Skinnig": {
                str = LangXML.Label(191);
                break;
            }
            case "Debry1": {
                str = LangXML.Label(192);
                break;
            }
            case "Debry2": {
                str = LangXML.Label(193);
                break;
            }
            case "Debry3": {
                str = LangXML.Label(194);
                break;
            }
            case "Debry4": {
                str = LangXML.Label(195);
                break;
            }
            // Four fishing keys, with or without a numeric suffix, share label 196, so every
            // fishing spot gets the same tooltip.
            case "Fishing":
            case "Fishing1":
            case "Fishing2":
            case "Fishing3": {
                str = LangXML.Label(196);
                break;
            }
            case "Food1": {
                str = LangXML.Label(197);
                break;
            }
            case "Food2": {
                str = LangXML.Label(198);
                break;
            }
            case "Food3": {
                str = LangXML.Label(199);
                break;
            }
            case "Food4": {
                str = LangXML.Label(200);
                break;
            }
            case "Food5": {
                str = LangXML.Label(201);
                break;
            }
            case "Food6Quest": {
                str = LangXML.Label(202);
                break;
            }
            case "Forest": {
                str = LangXML.Label(203);
                break;
            }
            case "Stones1": {
                str = LangXML.Label(204);
                break;
            }
            case "Stones2": {
                str = LangXML.Label(205);
                break;
            }
            // "Trees_collect1" and "Trees_collect3" each have their own label (206 and 207);
            // "Trees_collect4" through "Trees_collect8" share 208.
            case "Trees_collect1": {
                str = LangXML.Label(206);
                break;
            }
            case "Trees_collect3": {
                str = LangXML.Label(207);
                break;
            }
            // Five keys stacked on one body all return label 208. A new numbered variant must be
            // added here explicitly, or it falls out of the switch with an empty string.
            case "Trees_collect4":
            case "Trees_collect5":
            case "Trees_collect6":
            case "Trees_collect7":
            case "Trees_collect8": {
                str = LangXML.Label(208);
                break;
            }
            // The "X_" keys take labels 413 to 418 in case order, not in the order of their
            // numeric suffixes: "X_20" comes first with 413 and "X_201" last with 418.
            case "X_20": {
                str = LangXML.Label(413);
                break;
            }
            case "X_6": {
                str = LangXML.Label(414);
                break;
            }
            case "X_5": {
                str = LangXML.Label(415);
                break;
            }
            case "X_8": {
                str = LangXML.Label(416);
                break;
            }
            case "X_9": {
                str = LangXML.Label(417);
                break;
            }
            case "X_201": {
                str = LangXML.Label(418);
                break;
            }
            // The "A_" keys take labels 420 to 423 in descending suffix order: "A_4" gets 420 and
            // "A_2" gets 422, with "A_5" last at 423.
            case "A_4": {
                str = LangXML.Label(420);
                break;
            }
            case "A_3": {
                str = LangXML.Label(421);
                break;
            }
            case "A_2": {
                str = LangXML.Label(422);
                break;
            }
            case "A_5": {
                str = LangXML.Label(423);
                break;
            }
        }
        // Returns either the single label picked above or String.Empty; this method never returns
        // the input key.
        return str;
    }

    /// <summary>
    /// Builds a structure description by fetching a label and, for levelled structures, filling it
    /// with String.Format using a number hard-coded per level 0, 1 or 2. The label is the format
    /// template, so its placeholders must match the argument count passed for that structure.
    /// String.Format throws FormatException when a template refers to an index with no argument.
    /// </summary>
    internal static string GetStructureDescription(string _name, int level) {
        var str = String.Empty;
        switch (_name) {
            case "Barrack": {
                // The label is fetched first and kept as the template, so the nested level switch
                // can overwrite it with the formatted version.
                str = LangXML.Label(57);
                // Only levels 0, 1 and 2 are handled. Any other level, negative or 3 and up, skips
                // formatting and returns the raw template with its placeholders still in it.
                switch (level) {
                    case 0: {
                        str = String.Format(str, 3);
                        break;
                    }
                    case 1: {
                        // Example: Barrack at level 1 formats label 57 with 6, so a template
                        // holding "{0}" shows 6. Levels 0 to 2 give 3, 6 and 9.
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
                // Barrack2 uses its own template, label 58, with the values 2, 4 and 6 for levels
                // 0 to 2.
                str = LangXML.Label(58);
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
            // The key "uniq id" is stacked with Elders_tent and gets label 59 with the same level
            // values 1, 2 and 3, matching how GetStructureName treats these two keys.
            case "uniq id":
            case "Elders_tent": {
                str = LangXML.Label(59);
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
                // Gold_mine values do not grow evenly: level 0 gives 50, level 1 gives 70 and
                // level 2 gives 100, so the step from level 1 to 2 is larger than the step from 0
                // to 1.
                str = LangXML.Label(63);
                switch (level) {
                    case 0: {
                        str = String.Format(str, 50);
                        break;
                    }
                    case 1: {
                        str = String.Format(str, 70);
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
                // Hunters fills label 62 with 5, 10 or 15, which is five times the level plus one.
                str = LangXML.Label(62);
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
                // Hut is the only structure formatted with two arguments, so its template can use
                // both {0} and {1}. Example: level 2 passes 15 and 3, and the second argument
                // always equals the level plus one.
                str = LangXML.Label(56);
                switch (level) {
                    case 0: {
                        // The first value rises in steps of 5 (5, 10, 15) and the second in steps
                        // of 1 (1, 2, 3).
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
                // Kitchen has no level values and returns label 184 unformatted. GetStructureName
                // also returns label 184 for Kitchen, so the description and the name of this
                // structure are the same text.
                str = LangXML.Label(184);
                break;
            }
            case "Ore_mine": {
                // Ore_mine fills label 61 with 5, 7 or 10 for levels 0 to 2.
                str = LangXML.Label(61);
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
                // Plot returns label 60 without formatting, so the level argument has no effect
                // for it.
                str = LangXML.Label(60);
                break;
            }
            case "Totem1": {
                // The four totems take labels 461 to 464 in key order and ignore the level, like
                // Kitchen and Plot.
                str = LangXML.Label(461);
                break;
            }
            case "Totem2": {
                str = LangXML.Label(462);
                break;
            }
            case "Totem3": {
                str = LangXML.Label(463);
                break;
            }
            case "Totem4": {
                str = LangXML.Label(464);
                break;
            }
            // Unlisted structure keys come back unchanged, so a new structure shows its internal
            // key until a case is added here.
            default: {
                str = _name;
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Maps a structure key to its display name. Most structures accept a Cyrillic key and an
    /// English key that share one label from the 178 to 190 range, and any unlisted key is returned
    /// as given.
    /// </summary>
    internal static string GetStructureName(string _name) {
        var str = String.Empty;
        switch (_name) {
            // Each Cyrillic key is stacked with its English counterpart, so both spellings fall
            // into one body; for example both barrack keys give label 178.
            case "Барак":
            case "Barrack": {
                str = LangXML.Label(178);
                break;
            }
            case "Улучшенный барак":
            case "Barrack2": {
                str = LangXML.Label(179);
                break;
            }
            // "uniq id" joins the Elders_tent group here, as it does in GetStructureDescription,
            // so both methods treat it as the same structure.
            case "uniq id":
            case "Шатер старейшин":
            case "Elders_tent": {
                str = LangXML.Label(180);
                break;
            }
            case "Золотая шахта":
            case "Gold_mine": {
                str = LangXML.Label(181);
                break;
            }
            case "Дом охотника":
            case "Hunters": {
                str = LangXML.Label(182);
                break;
            }
            case "Хижина":
            case "Hut": {
                str = LangXML.Label(183);
                break;
            }
            // Kitchen has only the English key, so a Cyrillic spelling of it would reach the
            // default branch and come back untranslated.
            case "Kitchen": {
                str = LangXML.Label(184);
                break;
            }
            case "Камнеломня":
            case "Ore_mine": {
                str = LangXML.Label(185);
                break;
            }
            case "Грядка":
            case "Plot": {
                str = LangXML.Label(186);
                break;
            }
            // The totem pairings do not follow the digits: "Totem3" shares label 187 with the
            // Cyrillic key for totem 1, "Totem4" goes with totem 2, "Totem2" with totem 3 and
            // "Totem1" with totem 4. Changing a pairing changes which name each English totem key
            // shows.
            case "Totem3":
            case "Тотем 1": {
                str = LangXML.Label(187);
                break;
            }
            case "Totem4":
            case "Тотем 2": {
                str = LangXML.Label(188);
                break;
            }
            case "Totem2":
            case "Тотем 3": {
                str = LangXML.Label(189);
                break;
            }
            case "Тотем 4":
            case "Totem1": {
                str = LangXML.Label(190);
                break;
            }
            // Any unmatched key, including null, is returned as it was passed in.
            default: {
                str = _name;
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Maps an artefact influence value to its description label from the 209 to 240 range. Enum
    /// members without a case, or an integer cast to the enum that matches no member, leave the
    /// result as String.Empty because there is no default branch.
    /// </summary>
    internal static string GetArtefactDescription(pArtefacts.pInfluenceArtefact _pInfluenceArtefact) {
        var str = String.Empty;
        // Switching on the enum compares the underlying values, so the cases only cover the
        // members named below.
        switch (_pInfluenceArtefact) {
            case pArtefacts.pInfluenceArtefact.Attack: {
                str = LangXML.Label(209);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Damage: {
                str = LangXML.Label(210);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Luck: {
                str = LangXML.Label(211);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Defence: {
                str = LangXML.Label(212);
                break;
            }
            // Spellpower and Willpower are stacked and share label 213, so both effects show the
            // same description text.
            case pArtefacts.pInfluenceArtefact.Spellpower:
            case pArtefacts.pInfluenceArtefact.Willpower: {
                str = LangXML.Label(213);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Speed: {
                str = LangXML.Label(214);
                break;
            }
            case pArtefacts.pInfluenceArtefact.CriticalPower: {
                str = LangXML.Label(215);
                break;
            }
            case pArtefacts.pInfluenceArtefact.CriticalRate: {
                str = LangXML.Label(216);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Shielder: {
                str = LangXML.Label(217);
                break;
            }
            case pArtefacts.pInfluenceArtefact.AttacksTwice: {
                str = LangXML.Label(218);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Regeneration: {
                str = LangXML.Label(219);
                break;
            }
            case pArtefacts.pInfluenceArtefact.StoneSkinlv1: {
                str = LangXML.Label(220);
                break;
            }
            case pArtefacts.pInfluenceArtefact.LightningLv1: {
                str = LangXML.Label(221);
                break;
            }
            case pArtefacts.pInfluenceArtefact.MaxHP: {
                str = LangXML.Label(222);
                break;
            }
            case pArtefacts.pInfluenceArtefact.MaxDamage: {
                str = LangXML.Label(223);
                break;
            }
            case pArtefacts.pInfluenceArtefact.MaxDamageChance: {
                str = LangXML.Label(224);
                break;
            }
            // The hero-specific effects take labels 225 to 228, apart from the general Attack,
            // Damage, CriticalRate and MaxDamage effects earlier in the switch.
            case pArtefacts.pInfluenceArtefact.HeroDamage: {
                str = LangXML.Label(225);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HeroAttack: {
                str = LangXML.Label(226);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HeroCriticalRate: {
                str = LangXML.Label(227);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HeroMaxDamage: {
                str = LangXML.Label(228);
                break;
            }
            // The archery effects take labels 229 to 231 in case order.
            case pArtefacts.pInfluenceArtefact.ArcheryAttack: {
                str = LangXML.Label(229);
                break;
            }
            case pArtefacts.pInfluenceArtefact.ArcheryMaxDamage: {
                str = LangXML.Label(230);
                break;
            }
            case pArtefacts.pInfluenceArtefact.ArcheryRoots: {
                str = LangXML.Label(231);
                break;
            }
            case pArtefacts.pInfluenceArtefact.ArmorPierce: {
                str = LangXML.Label(232);
                break;
            }
            case pArtefacts.pInfluenceArtefact.Profit: {
                str = LangXML.Label(233);
                break;
            }
            case pArtefacts.pInfluenceArtefact.EnemyCritical: {
                str = LangXML.Label(234);
                break;
            }
            case pArtefacts.pInfluenceArtefact.EnemyCriticalPower: {
                str = LangXML.Label(235);
                break;
            }
            case pArtefacts.pInfluenceArtefact.HealPower: {
                str = LangXML.Label(236);
                break;
            }
            // The fishing and wood-felling effects take labels 237 to 240.
            case pArtefacts.pInfluenceArtefact.FishingCoolDown: {
                str = LangXML.Label(237);
                break;
            }
            case pArtefacts.pInfluenceArtefact.AxeFellingSpeed: {
                str = LangXML.Label(238);
                break;
            }
            case pArtefacts.pInfluenceArtefact.AxeFellingCoolDown: {
                str = LangXML.Label(239);
                break;
            }
            case pArtefacts.pInfluenceArtefact.FishingAddFood: {
                str = LangXML.Label(240);
                break;
            }
        }
        // An influence value with no case reaches this return with String.Empty unchanged.
        return str;
    }

    /// <summary>
    /// Maps an artefact id to its name label. The 29 cases use labels 241 to 269 in the same order
    /// they are listed, one label per id, and an id without a case returns String.Empty.
    /// </summary>
    internal static string GetArtefactName(pArtefacts.pIdArtefact pIdArtefact) {
        var str = String.Empty;
        switch (pIdArtefact) {
            // Label numbers go up by one with each case, so the label for an id is 241 plus its
            // position in this list.
            case pArtefacts.pIdArtefact.IronDagger: {
                str = LangXML.Label(241);
                break;
            }
            case pArtefacts.pIdArtefact.BronzeDagger: {
                str = LangXML.Label(242);
                break;
            }
            case pArtefacts.pIdArtefact.JaggedSword: {
                str = LangXML.Label(243);
                break;
            }
            case pArtefacts.pIdArtefact.BurningSteelSword: {
                str = LangXML.Label(244);
                break;
            }
            case pArtefacts.pIdArtefact.MithrilSword: {
                str = LangXML.Label(245);
                break;
            }
            case pArtefacts.pIdArtefact.Buckler: {
                str = LangXML.Label(246);
                break;
            }
            case pArtefacts.pIdArtefact.AppleTreeStaff: {
                str = LangXML.Label(247);
                break;
            }
            case pArtefacts.pIdArtefact.OgreMace: {
                str = LangXML.Label(248);
                break;
            }
            case pArtefacts.pIdArtefact.HeavyAxe: {
                str = LangXML.Label(249);
                break;
            }
            case pArtefacts.pIdArtefact.IronCap: {
                str = LangXML.Label(250);
                break;
            }
            case pArtefacts.pIdArtefact.LightningStaff: {
                str = LangXML.Label(251);
                break;
            }
            case pArtefacts.pIdArtefact.BowForest: {
                str = LangXML.Label(252);
                break;
            }
            case pArtefacts.pIdArtefact.PlatedBuckler: {
                str = LangXML.Label(253);
                break;
            }
            case pArtefacts.pIdArtefact.Emerald: {
                str = LangXML.Label(254);
                break;
            }
            case pArtefacts.pIdArtefact.ShamanBoomerang: {
                str = LangXML.Label(255);
                break;
            }
            case pArtefacts.pIdArtefact.CatEyeStaff: {
                str = LangXML.Label(256);
                break;
            }
            case pArtefacts.pIdArtefact.RubyRedRing: {
                str = LangXML.Label(257);
                break;
            }
            case pArtefacts.pIdArtefact.JaggedCrown: {
                str = LangXML.Label(258);
                break;
            }
            case pArtefacts.pIdArtefact.ClawsCharm: {
                str = LangXML.Label(259);
                break;
            }
            case pArtefacts.pIdArtefact.SulfuricRing: {
                str = LangXML.Label(260);
                break;
            }
            case pArtefacts.pIdArtefact.CrownBalance: {
                str = LangXML.Label(261);
                break;
            }
            case pArtefacts.pIdArtefact.Cuirass: {
                str = LangXML.Label(262);
                break;
            }
            case pArtefacts.pIdArtefact.IronArmor: {
                str = LangXML.Label(263);
                break;
            }
            case pArtefacts.pIdArtefact.ElderClub: {
                str = LangXML.Label(264);
                break;
            }
            case pArtefacts.pIdArtefact.ElderRing: {
                str = LangXML.Label(265);
                break;
            }
            case pArtefacts.pIdArtefact.DragonScales: {
                str = LangXML.Label(266);
                break;
            }
            case pArtefacts.pIdArtefact.LuckyBoots: {
                str = LangXML.Label(267);
                break;
            }
            case pArtefacts.pIdArtefact.FishermanRod: {
                str = LangXML.Label(268);
                break;
            }
            case pArtefacts.pIdArtefact.WoodCutterAxe: {
                str = LangXML.Label(269);
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Maps a hero skill id to its name label. Labels run from 270 to 310 in case order. Each id's
    /// description label in GetSkillDescription is exactly 41 higher, so Lightning pairs 270 with
    /// 311. An id without a case returns String.Empty.
    /// </summary>
    internal static string GetSkillName(pSkills.pID ID) {
        var str = String.Empty;
        switch (ID) {
            // Keeping this case order the same as in GetSkillDescription keeps the fixed gap of 41
            // between each skill's name label and description label.
            case pSkills.pID.Lightning: {
                str = LangXML.Label(270);
                break;
            }
            case pSkills.pID.ForkLightning: {
                str = LangXML.Label(271);
                break;
            }
            case pSkills.pID.FrostBolt: {
                str = LangXML.Label(272);
                break;
            }
            case pSkills.pID.Blizzard: {
                str = LangXML.Label(273);
                break;
            }
            case pSkills.pID.FireBall: {
                str = LangXML.Label(274);
                break;
            }
            case pSkills.pID.FireStorm: {
                str = LangXML.Label(275);
                break;
            }
            case pSkills.pID.Decay: {
                str = LangXML.Label(276);
                break;
            }
            case pSkills.pID.Heal: {
                str = LangXML.Label(277);
                break;
            }
            case pSkills.pID.MassHeal: {
                str = LangXML.Label(278);
                break;
            }
            case pSkills.pID.AlterSpeed: {
                str = LangXML.Label(279);
                break;
            }
            case pSkills.pID.WitchcraftExpert: {
                str = LangXML.Label(280);
                break;
            }
            case pSkills.pID.WizardsMind: {
                str = LangXML.Label(281);
                break;
            }
            case pSkills.pID.GrandMagister: {
                str = LangXML.Label(282);
                break;
            }
            case pSkills.pID.Berserk: {
                str = LangXML.Label(283);
                break;
            }
            case pSkills.pID.BattleRush: {
                str = LangXML.Label(284);
                break;
            }
            case pSkills.pID.FireWall: {
                str = LangXML.Label(285);
                break;
            }
            // Gheenna is used as the enum member is spelled; its name label is 286 and its
            // description label is 327.
            case pSkills.pID.Gheenna: {
                str = LangXML.Label(286);
                break;
            }
            case pSkills.pID.Poison: {
                str = LangXML.Label(287);
                break;
            }
            case pSkills.pID.DeadlyPoison: {
                str = LangXML.Label(288);
                break;
            }
            case pSkills.pID.PoisonIvy: {
                str = LangXML.Label(289);
                break;
            }
            case pSkills.pID.Leader: {
                str = LangXML.Label(290);
                break;
            }
            case pSkills.pID.Care: {
                str = LangXML.Label(291);
                break;
            }
            case pSkills.pID.DoubleCare: {
                str = LangXML.Label(292);
                break;
            }
            case pSkills.pID.Marksmanship: {
                str = LangXML.Label(293);
                break;
            }
            case pSkills.pID.Sniper: {
                str = LangXML.Label(294);
                break;
            }
            case pSkills.pID.ArrowsShower: {
                str = LangXML.Label(295);
                break;
            }
            case pSkills.pID.Brawler: {
                str = LangXML.Label(296);
                break;
            }
            case pSkills.pID.Veteran: {
                str = LangXML.Label(297);
                break;
            }
            case pSkills.pID.Bleed: {
                str = LangXML.Label(298);
                break;
            }
            case pSkills.pID.Balancer: {
                str = LangXML.Label(299);
                break;
            }
            case pSkills.pID.Hardened: {
                str = LangXML.Label(300);
                break;
            }
            case pSkills.pID.Revival: {
                str = LangXML.Label(301);
                break;
            }
            case pSkills.pID.StoneSkin: {
                str = LangXML.Label(302);
                break;
            }
            case pSkills.pID.SpeedBuilding: {
                str = LangXML.Label(303);
                break;
            }
            case pSkills.pID.ArtefactsDrop: {
                str = LangXML.Label(304);
                break;
            }
            case pSkills.pID.PlantsBonus: {
                str = LangXML.Label(305);
                break;
            }
            case pSkills.pID.HunterBonus: {
                str = LangXML.Label(306);
                break;
            }
            case pSkills.pID.JaguarBonus: {
                str = LangXML.Label(307);
                break;
            }
            case pSkills.pID.FishBonus: {
                str = LangXML.Label(308);
                break;
            }
            case pSkills.pID.HutBonus: {
                str = LangXML.Label(309);
                break;
            }
            // WorkerAutoBehavior is the last case at 310; its description counterpart at 351 is
            // the only skill description that depends on level.
            case pSkills.pID.WorkerAutoBehavior: {
                str = LangXML.Label(310);
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Maps a hero skill id to its description label, 41 above the name label returned by the
    /// matching GetSkillName. The level parameter defaults to 0 and is read only for
    /// WorkerAutoBehavior. Ids without a case return String.Empty.
    /// </summary>
    internal static string GetSkillDescription(pSkills.pID ID, int level = 0) {
        var str = String.Empty;
        switch (ID) {
            // Example of the gap: the Lightning name uses 270, and its description uses 311 = 270
            // + 41.
            case pSkills.pID.Lightning: {
                str = LangXML.Label(311);
                break;
            }
            case pSkills.pID.ForkLightning: {
                str = LangXML.Label(312);
                break;
            }
            case pSkills.pID.FrostBolt: {
                str = LangXML.Label(313);
                break;
            }
            case pSkills.pID.Blizzard: {
                str = LangXML.Label(314);
                break;
            }
            case pSkills.pID.FireBall: {
                str = LangXML.Label(315);
                break;
            }
            case pSkills.pID.FireStorm: {
                str = LangXML.Label(316);
                break;
            }
            case pSkills.pID.Decay: {
                str = LangXML.Label(317);
                break;
            }
            case pSkills.pID.Heal: {
                str = LangXML.Label(318);
                break;
            }
            case pSkills.pID.MassHeal: {
                str = LangXML.Label(319);
                break;
            }
            case pSkills.pID.AlterSpeed: {
                str = LangXML.Label(320);
                break;
            }
            case pSkills.pID.WitchcraftExpert: {
                str = LangXML.Label(321);
                break;
            }
            case pSkills.pID.WizardsMind: {
                str = LangXML.Label(322);
                break;
            }
            case pSkills.pID.GrandMagister: {
                str = LangXML.Label(323);
                break;
            }
            case pSkills.pID.Berserk: {
                str = LangXML.Label(324);
                break;
            }
            case pSkills.pID.BattleRush: {
                str = LangXML.Label(325);
                break;
            }
            case pSkills.pID.FireWall: {
                str = LangXML.Label(326);
                break;
            }
            case pSkills.pID.Gheenna: {
                str = LangXML.Label(327);
                break;
            }
            case pSkills.pID.Poison: {
                str = LangXML.Label(328);
                break;
            }
            case pSkills.pID.DeadlyPoison: {
                str = LangXML.Label(329);
                break;
            }
            case pSkills.pID.PoisonIvy: {
                str = LangXML.Label(330);
                break;
            }
            case pSkills.pID.Leader: {
                str = LangXML.Label(331);
                break;
            }
            case pSkills.pID.Care: {
                str = LangXML.Label(332);
                break;
            }
            case pSkills.pID.DoubleCare: {
                str = LangXML.Label(333);
                break;
            }
            case pSkills.pID.Marksmanship: {
                str = LangXML.Label(334);
                break;
            }
            case pSkills.pID.Sniper: {
                str = LangXML.Label(335);
                break;
            }
            case pSkills.pID.ArrowsShower: {
                str = LangXML.Label(336);
                break;
            }
            case pSkills.pID.Brawler: {
                str = LangXML.Label(337);
                break;
            }
            case pSkills.pID.Veteran: {
                str = LangXML.Label(338);
                break;
            }
            case pSkills.pID.Bleed: {
                str = LangXML.Label(339);
                break;
            }
            case pSkills.pID.Balancer: {
                str = LangXML.Label(340);
                break;
            }
            case pSkills.pID.Hardened: {
                str = LangXML.Label(341);
                break;
            }
            case pSkills.pID.Revival: {
                str = LangXML.Label(342);
                break;
            }
            case pSkills.pID.StoneSkin: {
                str = LangXML.Label(343);
                break;
            }
            case pSkills.pID.SpeedBuilding: {
                str = LangXML.Label(344);
                break;
            }
            case pSkills.pID.ArtefactsDrop: {
                str = LangXML.Label(345);
                break;
            }
            case pSkills.pID.PlantsBonus: {
                str = LangXML.Label(346);
                break;
            }
            case pSkills.pID.HunterBonus: {
                str = LangXML.Label(347);
                break;
            }
            case pSkills.pID.JaguarBonus: {
                str = LangXML.Label(348);
                break;
            }
            case pSkills.pID.FishBonus: {
                str = LangXML.Label(349);
                break;
            }
            case pSkills.pID.HutBonus: {
                str = LangXML.Label(350);
                break;
            }
            // WorkerAutoBehavior first takes label 351, then the level switch may replace it with
            // a formatted label.
            case pSkills.pID.WorkerAutoBehavior: {
                str = LangXML.Label(351);
                // A warning with the level is logged every time this skill's description is built,
                // including the default level 0.
                Debug.LogWarning("level " + level);
                // Levels outside 0 to 2 match no inner case and keep label 351, the text assigned
                // just before this switch.
                switch (level) {
                    case 0: {
                        str = LangXML.Label(351);
                        break;
                    }
                    case 1: {
                        // Level 1 fills label 465 with 10 and level 2 with 20. A different
                        // template (465) is used from level 1 on, not the 351 text.
                        str = String.Format(LangXML.Label(465), 10);
                        break;
                    }
                    case 2: {
                        str = String.Format(LangXML.Label(465), 20);
                        break;
                    }
                }
                break;
            }
        }
        // For every id except WorkerAutoBehavior, the level argument has no effect on what is
        // returned here.
        return str;
    }

    /// <summary>
    /// Overload of GetSkillName for battle-unit skills; the compiler picks it when the argument is
    /// a SkillsBattleUnits.WarriorSkill rather than a pSkills.pID. Name labels run from 352 to 381,
    /// and each matching description label in the WarriorSkill GetSkillDescription overload is 30
    /// higher. Members without a case return String.Empty.
    /// </summary>
    internal static string GetSkillName(SkillsBattleUnits.WarriorSkill warriorSkill) {
        var str = String.Empty;
        switch (warriorSkill) {
            // David takes 352 and ArcheryRoots 381; the 30 cases each take the next label in case
            // order.
            case SkillsBattleUnits.WarriorSkill.David: {
                str = LangXML.Label(352);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Goliath: {
                str = LangXML.Label(353);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Hate: {
                str = LangXML.Label(354);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.ThrowAx: {
                str = LangXML.Label(355);
                break;
            }
            // GCD_1 is used as the member is spelled; its name label is 356 and its description
            // label is 386.
            case SkillsBattleUnits.WarriorSkill.GCD_1: {
                str = LangXML.Label(356);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AnimalFear: {
                str = LangXML.Label(357);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FireBreath: {
                str = LangXML.Label(358);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Howl: {
                str = LangXML.Label(359);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Protector: {
                str = LangXML.Label(360);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.GreaterProtect: {
                str = LangXML.Label(361);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Rabid: {
                str = LangXML.Label(362);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Disruption: {
                str = LangXML.Label(363);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Charge: {
                str = LangXML.Label(364);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.BattleHungry: {
                str = LangXML.Label(365);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Retaliator: {
                str = LangXML.Label(366);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Curse: {
                str = LangXML.Label(367);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Splash: {
                str = LangXML.Label(368);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Carnivore: {
                str = LangXML.Label(369);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Fortificate: {
                str = LangXML.Label(370);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Shielder: {
                str = LangXML.Label(371);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Disperse: {
                str = LangXML.Label(372);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FireNova: {
                str = LangXML.Label(373);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AttacksTwice: {
                str = LangXML.Label(374);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Breed: {
                str = LangXML.Label(375);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Egg: {
                str = LangXML.Label(376);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.BattleCry: {
                str = LangXML.Label(377);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FragileMirror: {
                str = LangXML.Label(378);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Archer: {
                str = LangXML.Label(379);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AddDefence: {
                str = LangXML.Label(380);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.ArcheryRoots: {
                str = LangXML.Label(381);
                break;
            }
        }
        // Returns String.Empty for any WarriorSkill member without a case, since no default branch
        // assigns the result.
        return str;
    }

    /// <summary>
    /// Battle-unit skill descriptions take no level, unlike the pSkills overload. Labels 382 to 411
    /// follow the same case order as the names, so each description label is the name label plus
    /// 30.
    /// </summary>
    internal static string GetSkillDescription(SkillsBattleUnits.WarriorSkill warriorSkill) {
        var str = String.Empty;
        switch (warriorSkill) {
            // Example of the gap: the David name uses 352, and its description uses 382 = 352 +
            // 30. Adding a skill in one switch without the other breaks this pairing for the
            // skills after it.
            case SkillsBattleUnits.WarriorSkill.David: {
                str = LangXML.Label(382);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Goliath: {
                str = LangXML.Label(383);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Hate: {
                str = LangXML.Label(384);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.ThrowAx: {
                str = LangXML.Label(385);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.GCD_1: {
                str = LangXML.Label(386);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AnimalFear: {
                str = LangXML.Label(387);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FireBreath: {
                str = LangXML.Label(388);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Howl: {
                str = LangXML.Label(389);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Protector: {
                str = LangXML.Label(390);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.GreaterProtect: {
                str = LangXML.Label(391);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Rabid: {
                str = LangXML.Label(392);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Disruption: {
                str = LangXML.Label(393);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Charge: {
                str = LangXML.Label(394);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.BattleHungry: {
                str = LangXML.Label(395);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Retaliator: {
                str = LangXML.Label(396);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Curse: {
                str = LangXML.Label(397);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Splash: {
                str = LangXML.Label(398);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Carnivore: {
                str = LangXML.Label(399);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Fortificate: {
                str = LangXML.Label(400);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Shielder: {
                str = LangXML.Label(401);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Disperse: {
                str = LangXML.Label(402);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FireNova: {
                str = LangXML.Label(403);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AttacksTwice: {
                str = LangXML.Label(404);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Breed: {
                str = LangXML.Label(405);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Egg: {
                str = LangXML.Label(406);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.BattleCry: {
                str = LangXML.Label(407);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.FragileMirror: {
                str = LangXML.Label(408);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.Archer: {
                str = LangXML.Label(409);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.AddDefence: {
                str = LangXML.Label(410);
                break;
            }
            case SkillsBattleUnits.WarriorSkill.ArcheryRoots: {
                str = LangXML.Label(411);
                break;
            }
        }
        // Members without a case, including integers cast to the enum that match no member, reach
        // this return as String.Empty.
        return str;
    }
}
