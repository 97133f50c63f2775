/*
 * Deserialize reads fileName.xml from StreamingAssets/AmegamiResources under Application.dataPath
 * and parses it with XmlSerializer; a missing file makes FileStream throw. Serialize writes an
 * object to a given TextWriter.
 */
using System.Xml.Serialization;
using UnityEngine;
using System.IO;



public class XMLLoad
{
	private static byte[] GetBytes(string fileName)
	{
		string path = Application.dataPath + "/StreamingAssets/AmegamiResources/" + fileName + ".xml";
		Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
		byte[] buffer = new byte[stream.Length];
		stream.Read(buffer, 0, (int) stream.Length);
		stream.Close();
		return buffer;
	}

	public static T Deserialize<T>(string localFolder, string fileName)
	{
		byte[] buffer = GetBytes(fileName);
		if (buffer == null) return default(T);
		XmlSerializer ser = new XmlSerializer(typeof(T));
		TextReader tr = new StreamReader(new MemoryStream(buffer));
		object result = ser.Deserialize(tr);
		tr.Close();
		return (T) result;
	}

	/// <summary>
	/// Closes writer after writing, so the caller cannot reuse it.
	/// </summary>
	public static void Serialize<T>(T ser, TextWriter writer)
	{
		XmlSerializer x = new XmlSerializer(typeof(T));
    	x.Serialize(writer, ser);
		writer.Close();
	}

}
