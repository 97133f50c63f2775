using System.Xml.Serialization;

namespace GameUnLock
{
	/// <summary> Описание с какого уровня что будет доступно</summary>
	[XmlRoot("Description_unlocks")]
	public class ContainerUnLock
	{
		/// <summary>
		/// Items are read as repeated &lt;list&gt; elements directly under the root, with no
		/// wrapper element.
		/// </summary>
		[XmlElement]
		public UnLock[] list;
	}
}
