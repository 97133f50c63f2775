/*
 * Keeps unlock flags loaded from the ListUnLock XML; Apply sets a flag and, for GUI buttons, also
 * unlocks the button in myWin.
 */
using UnityEngine;
using GameUnLock;

public static class pUnLock
{
	public static UnLock[] list = new UnLock[0];
	/// <summary>
	/// Searches from the end, so the last entry matching both id and type wins; returns -1 if none
	/// match.
	/// </summary>
	public static int IndexOf(string id, typeUnLock type)
	{
		for (int i = list.Length; i > 0; ) 
		{
			UnLock un = list[--i];
			if (un.type!= type) continue;
			if (un.id.Equals(id)) return i;
		}
		return -1;
	}

	public static bool IsUnLock(int index)
	{
		return list[index].isUnLock;
	}

	/// <summary>
	/// Entries missing from the list count as unlocked.
	/// </summary>
	public static bool IsUnLock(string id, typeUnLock type)
	{
		int index = IndexOf(id, type);
		if (index<0)
		{
			return true;
		}
		return list[index].isUnLock ;
	}

	public static void Do(string id, typeUnLock type)
	{
		int index = IndexOf(id, type);
		if (index<0)
		{
			return;
		}
		Apply(index);
	}

	public static void Apply(int index)
	{
		list[index].isUnLock = true;
		switch (list[index].type)
		{
		case typeUnLock.GUIButton : 
			myWin.UnLockGuiButton(list[index].id);
			break;
		case typeUnLock.WorldObject :
			break;
		}
	}

	public static void Loading()
	{
		list = XMLLoad.Deserialize<ContainerUnLock>("Data","ListUnLock").list;
		if (list == null) list = new UnLock[0];
	}
}
