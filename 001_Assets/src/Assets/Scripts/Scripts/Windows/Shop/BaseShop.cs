using System;
using System.Collections;
using System.Collections.Generic;
using myNGUIClasses;
using UnityEngine;

/// <summary>
/// <para>Класс который инициализирует и управляет магазином,</para>
/// <para>он содержит набор переменных и методов которые</para>
/// <para>наследовавемы.</para>
/// </summary>
public abstract class BaseShop : MonoBehaviour
{
 	
 	
 	/// <summary>
 	/// Ссылка на слайдер с айтемами.
 	/// </summary>
 	public pContainerItems container;
 	
	// Ссылка на последний объект выбранный в магазине
	public static pItem lastItem = null;
	
	
	/// <summary>
	/// Очищает магазин от закешированых ссылок на динамически созданные объекты.
	/// </summary>
	public virtual void CloseWindow()
	{
		ClearTempObjects();
	}
	
	/// <summary>
	/// Описывается в том классе от которого идет наследование данного,
	/// это событие обработчик клика на определенный объект в магазине.
	/// </summary>
	/// <param name="id">
	/// <para>Номер магазинной вещи.</para>
	/// </param>
	public abstract void Click(int id);
	
	
	/// <summary>
	/// Событие покупки, которое описывается в подклассе.
	/// </summary>
	/// <param name="id">
	/// <para>Номер покупаемой вещи.</para></param>
	public abstract void Buy(int id);


    public pShop.ItemContent[] content = new pShop.ItemContent[8];
    
	
	public string ID = "Shop";
	
	
	// Массив игровых объектов, созданных временно.
	public ArrayList tempObject = new ArrayList();
	
	
	public Transform GetTransformItem(string id)
	{
		return container.GetTransformItem(id);
	}
	
	public pItem GetItem(string id)
	{
		return container.GetItem(id);
	}

    /// <summary>
    /// An unknown id returns a new empty ItemContent, not null.
    /// </summary>
    public pShop.ItemContent GetContent(string id)
    {
        for (int i = 0; i < content.Length; i++)
        {
            if (content[i].ID.Equals(id))
                return content[i];
        }
        return new pShop.ItemContent();
    }
    
    public virtual void UpdateContent() {}
	
	
	// Очищает временные объекты, которые существовали только в
	// добавлениями по нажатию кнопок.
	public void ClearTempObjects()
	{
		if (tempObject.Count > 0)
			foreach (var i in tempObject) Destroy((i as GameObject));
		// The list is replaced rather than cleared. Entries are expected to be GameObjects.
		tempObject = new ArrayList();
	}
	
	
	public virtual void LocalizeContent() {}
	
	
	/// <summary>
	/// Values below 20 go to "Shop". Values from 20 up go to "ShopSeeds" shifted down, so 23
	/// selects item 3.
	/// </summary>
	public static void _Click(int value)
	{
		if (value < 20)
			Get("Shop").Click(value);
		else
			Get("ShopSeeds").Click(value - 20);
	}
	
	
	
	
	/// <summary>
	/// Shop registry keyed by ID. The first shop registered under an ID stays, and later ones are
	/// ignored.
	/// </summary>
	static Hashtable list = new Hashtable();
	

	/// <summary>
	/// Регистрирует магазин в списке по его ID
	/// и заполняет контейнер его содержимым.
	/// </summary>
	public void StartInitiate(BaseShop _this)
	{
		// Registration happens even when there is no container.
		Add = _this;
		if (container != null)
		{
			container.StartInitiate();
			container.ApplyContent(new List<pShop.ItemContent>(content), false);
		}
	}
	
	
	public static BaseShop Add
	{
		set
		{
			if (!list.ContainsKey(value.ID))
				list.Add(value.ID, value);
		}
	}
	
	
	/// <summary>
	/// Null when no shop is registered under that ID.
	/// </summary>
	public static BaseShop Get(string _ID)
	{
		if (list.ContainsKey(_ID))
			return (list[_ID] as BaseShop);
		else
			return null;
	}

}
