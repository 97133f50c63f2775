using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Группа параметров поверх Hashtable MiniJSON (числа - double, объекты - Hashtable, списки - ArrayList)
/// </summary>
public class Config
{
	/// <summary>
	/// Never null: the constructor puts an empty table in place of null.
	/// </summary>
	private Hashtable parameters;

	/// <summary>
	/// Разрешено ли ConfigManager сохранять группу в файл
	/// </summary>
	public bool IsSaveable { get; set; }

	/// <summary>
	/// Данные группы (для MiniJSON.jsonEncode)
	/// </summary>
	public Hashtable ParametersContainer {
		// This is the live table, so changes made through it change this group.
		get { return parameters; }
	}

	public Config () : this (null)
	{
	}

	public Config (Hashtable hashtable)
	{
		parameters = hashtable ?? new Hashtable ();
	}

	/// <summary>
	/// Группа из JSON-объекта, null - если текст не объект JSON
	/// </summary>
	public static Config Create (string json)
	{
		Hashtable hashtable = json == null ? null : json.hashtableFromJson ();
		return hashtable == null ? null : new Config (hashtable);
	}

	public string ToJson ()
	{
		return parameters.toJson ();
	}

	#region Get

	public int GetParameterAsInt (string key, int defaultValue)
	{
		return GetParameterAs (key, defaultValue);
	}

	public bool GetParameterAsBool (string key, bool defaultValue)
	{
		return GetParameterAs (key, defaultValue);
	}

	// значение ключа, приведённое к типу T, или значение по умолчанию
	T GetParameterAs<T> (string key, T defaultValue)
	{
		object value = parameters [key];
		try {
			// MiniJSON numbers are doubles, so an int read rounds to even: 2.5 gives 2 and 3.5
			// gives 4. A missing key, a value that cannot be converted, or a failed conversion
			// returns the default.
			return value is IConvertible ? (T)Convert.ChangeType (value, typeof(T), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		} catch (Exception) {
			return defaultValue;
		}
	}

	public string GetParameterAsString (string key)
	{
		return GetParameterAsString (key, string.Empty);
	}

	public string GetParameterAsString (string key, string defaultValue)
	{
		object value = parameters [key];
		// InvariantCulture writes 1.5 as "1.5" whatever the machine's locale.
		return value == null ? defaultValue : Convert.ToString (value, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Вложенная группа (общие данные с этой), null - если ключа нет или это не объект
	/// </summary>
	public Config GetParameterAsConfig (string key)
	{
		Hashtable value = parameters [key] as Hashtable;
		// The nested group shares its table, so writes to it show up in this group.
		return value == null ? null : new Config (value);
	}

	/// <summary>
	/// Список объектов, каждый читается через Deserialize; пустой - если ключа нет
	/// </summary>
	public List<T> GetParameterAsList<T> (string key) where T : IConfigSerializable<T>, new()
	{
		List<T> res = new List<T> ();
		IList value = parameters [key] as IList;
		if (value != null)
			foreach (object item in value) {
				Hashtable hashtable = item as Hashtable;
				// Entries that are not JSON objects are skipped without notice.
				if (hashtable != null)
					res.Add (new T ().Deserialize (new Config (hashtable)));
			}
		return res;
	}

	#endregion

	#region Set

	public void SetParameterAsInt (string key, int value)
	{
		parameters [key] = value;
	}

	public void SetParameterAsBool (string key, bool value)
	{
		parameters [key] = value;
	}

	public void SetParameterAsString (string key, string value)
	{
		parameters [key] = value;
	}

	public void SetParameterAsConfig (string key, Config value)
	{
		// Stores the other group's own table. A null group stores null, and the key stays.
		parameters [key] = value == null ? null : value.ParametersContainer;
	}

	public void SetParameterAsList<T> (string key, List<T> value) where T : IConfigSerializable<T>, new()
	{
		ArrayList list = new ArrayList ();
		if (value != null)
			foreach (T item in value)
				list.Add (item.Serialize (null).ParametersContainer);
		parameters [key] = list;
	}

	#endregion
}
