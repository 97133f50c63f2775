using System.Xml.Serialization;

namespace GameAddSomething
{
	/// <summary> Ожидает тип (Строение);
	/// Ожидает уникальное имя что добавить (Academy);
	/// Ожидает сколько добавить (1)
	/// </summary>
	[XmlRoot("Description_addsomething")]
	public class ContainerAddSomething
	{
		/// <summary>
		/// Items are read as repeated &lt;list&gt; elements directly under the root, with no
		/// wrapper element.
		/// </summary>
		[XmlElement]
		public AddSomething[] list;
	}
}
