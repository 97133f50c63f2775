/*
 * Holds a list of content objects and shows a window of them on a fixed set of pItem views, either
 * one element at a time or page by page. UpdateItems builds the views through FillingItems and
 * chooses page mode when the grid has more than one row. Every change to content, category or
 * offset ends in a refresh: through OnUpdateContents when something has subscribed to it,
 * otherwise through UpdateContent directly. Subclasses subscribe in StartInitiate so that their
 * wrapper runs UpdateContent and then updates their own controls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameQuest;


public class pContainerItems : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this, so it refers to the container that woke last.
    /// </summary>
    public static pContainerItems Instance;

    public enum displayType
    {
        page,
        elementwise,
    }

    [SerializeField]
    private FillingItems filling;


    /// <summary>
    /// The number of entries left after category filtering in the last refresh.
    /// </summary>
    private int countData = 0;


    // get active offset data
    public int offsetCounter = 0;
    // category select
    public int currentCategory = 0;

    // active items
    public int countItems;




    /// <summary>
    /// When false, UpdateContent keeps only entries whose pItemContentInterface Type equals
    /// currentCategory, so every entry must then implement that interface.
    /// </summary>
    public bool allItemsSameCategory = true; 

    [SerializeField]
    private pItem[] items = new pItem[0];
    //count pages
    public int countPages = 1;
    //content iteams
    public ArrayList content = new ArrayList();

    [SerializeField]
    private displayType display = displayType.elementwise;

    public delegate void VisibleUpdate();

    public event VisibleUpdate OnUpdateContents;
    public event VisibleUpdate OnUpdateSelectingCategory;

    public void Awake()
    {
        Instance = this;
    }

    public virtual void StartInitiate()
    {

    }

    /// <summary>
    /// Searches only the first countItems views by ID and returns null when none matches.
    /// </summary>
    public Transform GetTransformItem(string id)
    {
        for (int i = 0; i < countItems; i++)
        {
            if (items[i].ID.Equals(id))
            {
                return items[i].GetTransform;
            }
        }
        return null;
    }

    public pItem GetItem(string id)
    {
        for (int i = 0; i < countItems; i++)
        {
            if (items[i].ID.Equals(id))
            {
                return items[i] ;
            }
        }
        return null;
    }

    public void Hide()
    {
        int index = 0;
        while (index < countItems)
        {
            items[index++].Show = false;
        }
    }

    public pItem[] Items
    {
        get
        {
            return items;
        }
    }

    public pItem this[int i]
    {
        get
        {
            return items[i];
        }
        set
        {
            items[i] = value;
        }
     }
        
    //Apply Content
    public void ApplyContent<T>(List<T> _content, bool updateItems = true)where T:class
    {
        Reset();
       content = new ArrayList(_content);
        countData = content.Count;
        offsetCounter = 0;
        if (updateItems)
        {
            if (OnUpdateContents != null)
            {
                OnUpdateContents();
            }
            else
            {
                UpdateContent();
            }
        }
    }

    
    //Update List
    public bool[] UpdateContent()
    {
        bool isScrolling = false;
        bool last = false, next = false, useContainer = false;

        ArrayList contentTemp = new ArrayList();


        if (!allItemsSameCategory)
        {
            foreach (object maincontent in content)
            {
                if (currentCategory == (maincontent as pItemContentInterface).Type)
                {
                    contentTemp.Add(maincontent);
                }
            }
        }
        else
        {
           // copy refference
            contentTemp = new ArrayList(content);
        }

        countData = contentTemp.Count;

        int index = 0;
        if (countData < 1)
        {
            for (; index < countItems; index++)
            {
                if (index > -1 && index < items.Length && items[index] != null)
                {
                    items[index].Show = false;
                }
            }
            return   new bool[]{last, next, isScrolling};

        }

        if (display == displayType.elementwise)
        {
            // In elementwise mode the offset is the first shown entry, clamped so the window stays
            // full; with 10 entries, 4 views and offset 8 it becomes 6, showing entries 6 to 9
            // with last true and next false.
            if (offsetCounter > countData - countItems)
            {
                offsetCounter = countData - countItems;
            }
            // With fewer entries than views the upper clamp goes negative, so this brings the
            // offset back to 0.
            if (offsetCounter < 0)
            {
                offsetCounter = 0;
            }

            int endLoop = offsetCounter + countItems;
            if (countData > countItems)
            {
                useContainer = true;
            }

            if (offsetCounter > 0)
            {
                last = true;
            }

            if (endLoop < countData)
            {
                next = true;
            }
            else
            {
                endLoop = countData;
            }


            for (int dataIndex = offsetCounter; dataIndex < endLoop; dataIndex++)
            {
                index = dataIndex - (offsetCounter);

                items[index].Show = true;

                items[index].ApplyContent<object>(contentTemp[dataIndex]);

                // A Disruption skill keeps its slot but is hidden while the current unit's
                // disruption is active.
                if (contentTemp[dataIndex] is SkillsBattleUnits.Disruption)
                {
                    if (worldBattle.currentUnit != null && worldBattle.currentUnit.DisruptActivated)
                    {
                        items[index].Show = false;
                    }
                }
            }
            // Views past the last shown entry are hidden.
            index = endLoop-offsetCounter;
            //clear
            for (; index < countItems; index++)
            {
                items[index].Show = false;
            }
        }
        else
        {
            if (display == displayType.page)
            {
                // In page mode the offset is a page index; 10 entries on 4 views give 3 pages, and
                // page 2 shows entries 8 and 9, hides two views and sets next to false.
                countPages = Mathf.CeilToInt(countData *1f / countItems);

                if (offsetCounter >= countPages)
                {
                    offsetCounter = countPages - 1;
                }
                if (offsetCounter < 0)
                {
                    offsetCounter = 0;
                }

                index = offsetCounter * countItems;

                // Unlike elementwise mode, an exactly full page already counts as needing the
                // container.
                if (countData >= countItems)
                {
                    useContainer = true;
                }

                if (offsetCounter > 0)
                {
                    last = true;
                }
                if ((index + countItems) < countData)
                {
                    next = true;
                }

                for (int itemIndex = 0; itemIndex < countItems; itemIndex++)
                {
                    int offsetData = itemIndex + index;
                    if (offsetData < countData)
                    {
                        items[itemIndex].Show = true;
                        items[itemIndex].ApplyContent<object>(contentTemp[offsetData]);
                    }
                    else
                    {
                        items[itemIndex].Show = false;
                    }
                }

            }
        }

        return  new bool[] { last, next, useContainer };
    }

    private void ChangePlace(int first, int Second)
    {
        object objectPlace = content[first];
        content[first] = content[Second];
        content[Second] = objectPlace;
    }

    //Select Category
    public void SelectCategory(int category)
    {
        currentCategory = category;

        // When category 2 has more than 11 entries and entry 7 is the Totem3_ico shop item, the
        // three swaps move entry 11 to 7, shift 7 and 8 down to 8 and 9, and move 9 to 11.
        if (category == 2 && content.Count > 11)
        {
            pShop.ItemContent item = content[7] as pShop.ItemContent;
            if (item != null && item.icon == "Totem3_ico")
            {
                ChangePlace(7, 11);
                ChangePlace(8, 11);
                ChangePlace(9, 11);
            }
        }

        if (OnUpdateContents != null)
        {
            OnUpdateContents();
        }
        else
        {
            UpdateContent();
        }

        if (OnUpdateSelectingCategory != null)
        {
            OnUpdateSelectingCategory();
        }
    }

    /// <summary>
    /// Only Quest entries are deduplicated. The new entry goes first and the offset is reset so
    /// that it is visible.
    /// </summary>
    public void AddElement<T>(T element)where T:class
    {
        if (element is Quest && content.Contains(element))
        {
            return;
        }

        offsetCounter = 0;
        content.Insert(0, element);

        if (OnUpdateContents != null)
        {
            OnUpdateContents();
        }
        else
        {
            UpdateContent();
        }
    }

    /// <summary>
    /// Refreshes after every removal, so RemoveAllElements refreshes once per entry.
    /// </summary>
    public void RemoveElement(int index)
    {
        content.RemoveAt(index);
        if (OnUpdateContents != null)
        {
            OnUpdateContents();
        }
        else
        {
            UpdateContent();
        }
    }

    public void RemoveAllElements()
    {
        while (content.Count > 0)
        {
            RemoveElement(0);
        }
    }

    public  void RemoveElement<T>(T element) where T : class
    {
        content.Remove(element);
        if (OnUpdateContents != null)
        {
            OnUpdateContents();
        }
       else
        {
            UpdateContent();
        }
    }

    public int Offset
    {
        get
        {
            return offsetCounter;
        }
        // The value is not checked here; the next UpdateContent clamps it.
        set
        {
            offsetCounter = value;

            if (OnUpdateContents != null)
            {
                OnUpdateContents();
            }
            else
            {
                UpdateContent();
            }
        }
    }

    //reset value offset
    public void Reset()
    {
        offsetCounter = 0;
        currentCategory = 0;
    }

    [ContextMenu("Заполнить ячейками")]
    public void UpdateItems()
    {
        if (!filling)
        {
            filling = gameObject.GetComponent<FillingItems>();
        }
        if (!filling)
        {
            Debug.LogError("Нет срипта на объекте FillingItems");
            return;
        }
        GameObject[] itemClickList = filling.Filling();

        countItems = filling.width * filling.heigth;

        items = new pItem  [countItems];

        for (int index = 0; index < countItems; index++)
        {
            items[index] = itemClickList[index].GetComponent<pItem>();
            items[index].editInitiate(filling.idClick + (index + filling.idOffsetClick));
        }

        display = filling.heigth > 1 ? displayType.page : displayType.elementwise;
    }
   
}
