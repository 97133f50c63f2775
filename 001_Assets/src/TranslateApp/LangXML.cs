/*
 * Loads localized text from XML files and serves labels by index. The index lookups use the `po`
 * table from All.xml and count it with CountLabel. LoadLocalizeXML runs in two passes. With
 * firstOnly it reads only All.xml; without it, it writes quest and story texts into pQuest.list
 * and pStory.list, matching entries by position. Any failure retries once from the default English
 * folder.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

// инит в меню
// переопределять при смене языка

public class LangXML : MonoBehaviour {

	public enum SpeakType{ Rus, Eng }
	public static SpeakType CurSpeak=SpeakType.Eng;

	[XmlRoot( "LangText" )]
	public class LangText{
		public Str[] content;
	}
	
	public class Str{
        [XmlAttribute]
		public string id;
        [XmlAttribute]
        public string value;

		public Str(string _id,string _value){
			id=_id;
			value=_value;
		}
        public Str()
        { }
	}
	
	public static LangText po=new LangText();

    /// <summary>
    /// Set only when All.xml is loaded; until then every index counts as out of range.
    /// </summary>
    static int CountLabel=0;
    /// <summary>
    /// Out-of-range indexes, including -1, return a visible marker instead of throwing.
    /// </summary>
    public static string Label(int index)
    {
        if (index > -1 && index < CountLabel)
            return po.content[index].value;
        else
            return "!!!!!! ";
    }

    /// <summary>
    /// Same lookup, but the caller's text is returned for an out-of-range index.
    /// </summary>
    public static string Label(int index, string text)
    { 
        return index > -1 && index < CountLabel ? po.content[index].value : text; 
    }

    static Dictionary<string, int> hf;


    public static void LoadLocalizeXML(bool firstOnly = false, bool needDefault = false)
    {
        // The language is always reset to English, whichever folder is read.
        CurSpeak = SpeakType.Eng;

        string path = Application.dataPath + "/StreamingAssets/Loc/";
        // The default folder is used for the retry after a failure.
        if (needDefault) path = Application.dataPath + "/StreamingAssets/AmegamiResources/Eng/";
        try
        {


            // A missing folder makes GetFiles throw, and an empty one throws below, so both fall
            // through to the default-folder retry.
            DirectoryInfo directory = new DirectoryInfo(path);
            FileInfo[] files = directory.GetFiles("*.xml", SearchOption.TopDirectoryOnly);
            if (files == null || files.Length == 0)
                throw new System.Exception();

            for (int i = 0; i < files.Length; i++)
            {
                switch (files[i].Name)
                {
                    case "All.xml":
                        // Only the first pass replaces the label table and its count; later passes
                        // leave `po` as it is.
                        if (firstOnly)
                        {
                            // The whole file is read into memory before deserializing it.
                            Stream inStream = new FileStream(files[i].FullName, FileMode.Open, FileAccess.Read);
                            byte[] streamBytes = new byte[inStream.Length];
                            inStream.Read(streamBytes, 0, (int)inStream.Length);
                            XmlSerializer serializer = new XmlSerializer(typeof(LangText));
                            TextReader reader = new StreamReader(new MemoryStream(streamBytes));
                            po = serializer.Deserialize(reader) as LangText;
                            reader.Close();
                            CountLabel = po.content.Length;
                            inStream.Close();
                        }
                        break;


                    case "ListQuest.xml":
                        if (!firstOnly)
                        {
                            Stream inStream = new FileStream(files[i].FullName, FileMode.Open, FileAccess.Read);
                            byte[] streamBytes = new byte[inStream.Length];
                            inStream.Read(streamBytes, 0, (int)inStream.Length);
                            XmlSerializer serializer = new XmlSerializer(typeof(LangText));
                            TextReader reader = new StreamReader(new MemoryStream(streamBytes));
                            LangText texts = serializer.Deserialize(reader) as LangText;

                            // Entry k in the file fills quest k, so the file order must match
                            // pQuest.list.
                            for (int k = 0; k < texts.content.Length; k++)
                            {
                                // [title] # [description]
                                string[] cut = texts.content[k].value.Split('#');
                                // Entries with an empty title are skipped and keep the quest's
                                // current texts.
                                if (cut.Length == 0 || string.IsNullOrEmpty(cut[0])) continue;
                                    pQuest.list[k].title = cut[0];
                                    if (cut.Length > 1) pQuest.list[k].description = cut[1];

                                    if (pQuest.list[k].conditions == null) continue;
                                    // Fields after title and description fill the conditions in
                                    // order. "A#B#C" gives title A, description B and
                                    // conditions[0] "C". Extra fields or extra conditions are left
                                    // unmatched.
                                    for (int q = 0; q < pQuest.list[k].conditions.Length && q + 2 < cut.Length; q++)
                                        pQuest.list[k].conditions[q].text = cut[q + 2];
                             }

                            reader.Close();
                            inStream.Close();
                            
                        }
                        break;

                    case "QuestDescriptionFinish.xml":
                        if (!firstOnly)
                        {
                            Stream inStream = new FileStream(files[i].FullName, FileMode.Open, FileAccess.Read);
                            byte[] streamBytes = new byte[inStream.Length];
                            inStream.Read(streamBytes, 0, (int)inStream.Length);
                            XmlSerializer serializer = new XmlSerializer(typeof(LangText));
                            TextReader reader = new StreamReader(new MemoryStream(streamBytes));
                            LangText texts = serializer.Deserialize(reader) as LangText;

                            for (int k = 0; k < texts.content.Length; k++)
                            {
                                // [title] # [description]
                                string[] cut = texts.content[k].value.Split('#');
                                if (cut.Length == 0 || string.IsNullOrEmpty(cut[0])) continue;
                                // Only the first '#' field is used, as the quest's finish text.
                                pQuest.list[k].descriptionFinish = cut[0];
                             }

                            reader.Close();
                            inStream.Close();

                        }
                        break;


                    case "ListStories.xml":
                        if (!firstOnly)
                        {
                            Stream inStream = new FileStream(files[i].FullName, FileMode.Open, FileAccess.Read);
                            byte[] streamBytes = new byte[inStream.Length];
                            inStream.Read(streamBytes, 0, (int)inStream.Length);
                            XmlSerializer serializer = new XmlSerializer(typeof(LangText));
                            TextReader reader = new StreamReader(new MemoryStream(streamBytes));
                            LangText texts = serializer.Deserialize(reader) as LangText;

                            for (int k = 0; k < texts.content.Length; k++)
                            {
                                // [title] # [description]
                                string[] cut = texts.content[k].value.Split('#');
                                if (cut.Length == 0 || string.IsNullOrEmpty(cut[0])) continue;
                                pStory.list[k].title = cut[0];


                                if (pStory.list[k].messages == null) continue;
                                // Fields after the title fill the story's messages in order.
                                // "T#M1#M2" sets messages[0] to M1 and messages[1] to M2.
                                for (int q = 0; q < pStory.list[k].messages.Length && q + 1 < cut.Length; q++)
                                    pStory.list[k].messages[q].text = cut[q + 1];
                            }

                            reader.Close();
                            inStream.Close();

                        }
                        break;
                }
            }
        }
        catch (System.Exception ex)
        {
            // Texts already applied before a failure stay in place, and the default folder is read
            // over them. Retrying only when needDefault is false allows one retry at most. The
            // warning is logged after the retry.
            if (!needDefault)
                LoadLocalizeXML(firstOnly, true);
            Debug.LogWarning(ex.Message);
        }
    }
}
