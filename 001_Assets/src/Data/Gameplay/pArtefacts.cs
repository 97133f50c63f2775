/*
 * Defines the XML model for artefacts, their influences and drop chances, and the static store
 * that loads it. Loading deserializes the artefact list and the localization entries. It then
 * sorts each artefact id into one of five groups by its level. GetRandomArtefacts uses those
 * groups to pick an artefact the player does not hold yet. LocalizeInfluence and Get search the
 * loaded arrays, so they need Loading to have run.
 */
using UnityEngine;
using System.Xml.Serialization;
using pArtefacts;
using System.Collections.Generic;

namespace pArtefacts {
    [XmlRoot("Artefacts")]
    public class listArtefacts {
        [XmlElement]
        public localizeInfluenceArtefact[] loc;
        [XmlElement]
        public dataArtefact[] list;
    }
    public class localizeInfluenceArtefact {
        public pInfluenceArtefact id;
        public int idXml = -1;
    }

    [System.Serializable]
    public class dataArtefact {

        /// <summary>
        /// 1 - 5. 5 - сильнейший.
        /// </summary>
        [XmlAttribute]
        public int level = 1;
        [XmlAttribute]
        public pIdArtefact artefact;
        [XmlAttribute]
        public int idLoc = -1;
        [XmlAttribute]
        public int price = 100;
        [XmlAttribute]
        public int cost = 200;
        [XmlAttribute]
        public pTypeArtefact category;
        [XmlElement]
        public influenceArtefact[] influences;
        [XmlIgnore, System.NonSerialized]
        public int indexArtefact;
        [XmlIgnore]
        public int countOfInfluences;
        
        /// <summary>
        /// Returns the value of the first influence of the given type, or 0 when there is none or
        /// the array is null. It also refreshes countOfInfluences as a side effect.
        /// </summary>
        public float Value(pInfluenceArtefact type) {
            countOfInfluences = influences != null ? influences.Length : 0;
            for (int i = 0; i < countOfInfluences; i++) {
                if (influences[i].type == type)
                    return influences[i].value;
            }
            return 0;
        }
    }

    [System.Serializable]
    public class influenceArtefact {
        [XmlAttribute]
        public pInfluenceArtefact type;
        [XmlAttribute]
        public float value;
    }

    /// <summary>
    /// A growable list of artefact ids. list holds exactly length items, because each Add resizes
    /// the array to one more slot.
    /// </summary>
    public struct groupingOfArtifacts {
        public int[] list;
        int length;

        public groupingOfArtifacts(int count) {
            list = new int[count];
            length = 0;
        }

        public void Add(int value) {
            System.Array.Resize(ref list, length + 1);
            list[length] = value;
            length++;
        }
        /// <summary>
        /// Picks a uniformly random id among the added ones.
        /// </summary>
        public int Random {
            get {
                return list[UnityEngine.Random.Range(0, length)];
            }
        }
    }


    [System.Serializable]
    [XmlRoot("ChancesGettingArtefacts")]
    public class chancesGetting {
        [XmlElement]
        public chancesLevel[] list;
    }
    [System.Serializable]
    public class chancesLevel {
        [XmlAttribute]
        public int level;
        [XmlAttribute]
        public float[] chances;
    }
}

/// <summary>
/// Данные об артефактах
/// Influence - увлечение
/// </summary>
public class pDataArtefacts : MonoBehaviour {

    private static pDataArtefacts use;
    public static dataArtefact[] list;
    public dataArtefact[] _listDebug;

    //Здесь хранятся данные о каждом левеле какие артефакты могут иметь игроки
    public static chancesLevel[] levelsChances;
    //Здесь хранятся данные уровня артефакта и что он имеет в своем списке
    public static groupingOfArtifacts[] levelsOfArtefacts;

    public pDataArtefacts() {
    }

    public static localizeInfluenceArtefact[] locInfluencies = null;
    static readonly string pathIcons = "Textures/pArtefacts/";
    /// <summary>
    /// Unlike these, the randomness in GetRandomArtefacts is a uniform pick among the eligible
    /// artefacts.
    /// </summary>
    static readonly float[] chancesGetRandomArtefacts = { 0, 0.8f, 0.1f, 0.075f, 0.025f };

    public static Texture iconArtefact(pIdArtefact id) {
        return Resources.Load<Texture>(pathIcons + id.ToString());
    }

    static int countArtefacts = 0;

    public static void Loading(bool debug) {
        listArtefacts pa = XMLLoad.Deserialize<listArtefacts>("Data", "ArtefactsDataPlayer");
        list = pa.list;
        locInfluencies = pa.loc;

        levelsChances = XMLLoad.Deserialize<chancesGetting>("Data", "ChancesGetArtefact").list;
        // One group for each artefact level 1–5, rebuilt on every Loading call so ids are not
        // added twice.
        levelsOfArtefacts = new groupingOfArtifacts[] {
            new groupingOfArtifacts(0),
            new groupingOfArtifacts(0),
            new groupingOfArtifacts(0),
            new groupingOfArtifacts(0),
            new groupingOfArtifacts(0)
        };

        countArtefacts = list != null ? list.Length : 0; 
        for (int i = 0; i < countArtefacts; i++) {
            levelsOfArtefacts[list[i].level - 1].Add((int)list[i].artefact);
        }

        // With debug on, at most one inspector object is created to show the loaded list; `use`
        // keeps later calls from making another.
        if (debug && !use) {
            use = new GameObject().AddComponent<pDataArtefacts>();
            use._listDebug = pDataArtefacts.list;
            use.name = "_DebugObjectArtefact";
            use.gameObject.tag = "Debug";
        }
    }

    public static string LocalizeInfluence(pInfluenceArtefact id) {
        // Searches from the end, so the last entry for an id wins. Falls back to the enum name
        // both when no entry exists and, through Label, when its text index is out of range.
        int i = locInfluencies.Length;
        while (i > 0) {
            if (locInfluencies[--i].id == id)
                return (LangXML.Label(locInfluencies[i].idXml, id.ToString()));
        }
        return (id.ToString());
    }

    /// <summary>
    /// Returns the last artefact in the list with this id, or null.
    /// </summary>
    public static dataArtefact Get(pArtefacts.pIdArtefact artefactID) {
        int i = list.Length;
        while (i > 0) {
            dataArtefact item = list[--i];
            if (item.artefact == artefactID)
                return item;
        }
        return null;
    }

	public static Texture2D GetIcon(string name){
        return Resources.Load<Texture2D>(pathIcons + name);
    }

    public static pIdArtefact GetRandomArtefacts(int levelPlayer) {
        
        int levelArtefact = 0;
        // Player level picks the highest artefact level: below 10 gives 1, 10–12 gives 2, 13–14
        // gives 3, 15–17 gives 4, 18 and up gives 5.
        if (levelPlayer < 10) levelArtefact = 1;
        else if (levelPlayer < 13) levelArtefact = 2;
        else if (levelPlayer < 15) levelArtefact = 3;
        else if (levelPlayer < 18) levelArtefact = 4;
        else levelArtefact = 5;

        pIdArtefact rArt = pIdArtefact.None;
        List <pIdArtefact> arts = new List<pIdArtefact>();

        //Собираем артефакты
        for (int i = 0; i < levelArtefact; i++){
            for (int a = 0; a < levelsOfArtefacts[i].list.Length; a++) {
                pIdArtefact art = (pIdArtefact)levelsOfArtefacts[i].list[a];
                  if (!PlayerHaveArtefact(art))
                    arts.Add(art);
            }
        }

        // Returns None when the player already holds every eligible artefact.
        if (arts.Count > 0) {
            rArt = arts[Random.Range(0, arts.Count)];
        }

        return rArt;
        
    }

    static bool PlayerHaveArtefact(pIdArtefact art) {
        // These two tools count as always owned, so they are never drawn.
        if (art == pIdArtefact.FishermanRod || art == pIdArtefact.WoodCutterAxe)
            return true;
        for (int i = 0; i < Player.Artefacts.Count; i++) {
            if (art == Player.Artefacts[i].artefact)
                return true;
        }
        // Equipped slots may be null and are skipped.
        for (int i = 0; i < Player.usedArtefacts.Length; i++) {
            if (Player.usedArtefacts[i] == null) continue;
            if (art == Player.usedArtefacts[i].artefact)
                return true;
        }
        return false;
    }
}
