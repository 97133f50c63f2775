using System;
using System.Xml.Serialization;

/// <summary>
/// id stays -1 unless set; only artefacts carry an id.
/// </summary>
[Serializable]
public class cResource {
	[XmlAttribute]
	public int count;

	[XmlAttribute]
	public EntitiesDataPlayer.pResources type = EntitiesDataPlayer.pResources.None;
    
    /// <summary>
    /// Идентификатор ресурса (нужен для артефактов)
    /// </summary>
	[XmlAttribute]
	public int id = -1;

    /// <summary>
    /// Если трба инициализоватть статично из кода, то это применяется
    /// </summary>
	public cResource() {
	}
    /// <summary>
    /// Только тип
    /// </summary>
    public cResource(EntitiesDataPlayer.pResources res)
    {
	    type = res;
    }
    /// <summary>
    /// Тип и количество
    /// </summary>
	public cResource(EntitiesDataPlayer.pResources res, int add) {
		type = res;
		count = add;
	}

	public cResource(cResource clone) {
		type = clone.type;
		count = clone.count;
		id = clone.id;
	}
    /// <summary>
    ///  Получить строковое описание объекта
    /// </summary>
	public override string ToString()
    {
		// id is not included in the text.
		return string.Format("Type:{0} Count:{1}", type, count);
	}

	/// <summary>
	/// Negates count and keeps type and id: 5 becomes -5.
	/// </summary>
	public static cResource operator - (cResource res){
		return new cResource(res.type, -res.count) { id = res.id };
	}
}
