/*
 * Stores a warrior index, an item index and a count, and converts them to and from a "!"-separated
 * string; Load returns null for a record whose warrior index is -1.
 */
using System;

[Serializable]
public class AvailableSquad
{
    /// <summary>
    /// -1 marks an empty record, and Load maps it to null.
    /// </summary>
    private int indexWarrior = -1;
    private int indexItem;
    public int count;

    /// <summary>
    /// The _indexCell argument is stored as IndexItem.
    /// </summary>
    public AvailableSquad(int _indexWarrior, int _indexCell, int _count)
    {
        IndexWarrior = _indexWarrior;
        IndexItem = _indexCell;
        count = _count;
    }

    public AvailableSquad()
    {
    }

    public AvailableSquad(AvailableSquad clone)
    {
        IndexWarrior = clone.IndexWarrior;
        IndexItem = clone.IndexItem;
        count = clone.count;
    }
	
    public int IndexWarrior
    {
        get { return indexWarrior; }
        set { indexWarrior = value; }
    }
	
    public int IndexItem
    {
        get { return indexItem; }
        set { indexItem = value; }
    }

    /// <summary>
    /// For example, warrior 3, item 1 and count 10 give "3!1!10".
    /// </summary>
    internal string SaveData()
    {
        return IndexWarrior + "!" + IndexItem + "!" + count;
    }

    /// <summary>
    /// Expects at least three integer fields; Convert.ToInt32 throws on text that is not numeric.
    /// Input such as "-1!0!0" returns null instead of an object.
    /// </summary>
    public static AvailableSquad Load(string data)
    {
        string[] datas = data.Split('!');
        if (Convert.ToInt32(datas[0]) != -1)
        {
            return new AvailableSquad(Convert.ToInt32(datas[0]), Convert.ToInt32(datas[1]), Convert.ToInt32(datas[2]));
        }

        return null;
    }
}
