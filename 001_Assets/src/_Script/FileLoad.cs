/*
 * GetLines returns an empty array for a missing file. GetWriter creates the folder if needed and
 * opens the file for writing, replacing any content, and the caller must close the writer.
 */
using System.IO;
using System;
using System.Text;

public static class FileLoad
{
	public static string[] GetLines(string pathFile)
	{
		if (!File.Exists(pathFile)) 
			return new String[0];
		return File.ReadAllLines (pathFile, Encoding.UTF8);
	}

	public static TextWriter GetWriter(string pathFolder ,string fileName)
	{
		TextWriter tw = null;
		if (!Directory.Exists(pathFolder)) 
		{
			Directory.CreateDirectory( pathFolder );
		}
		string path = Path.Combine ( pathFolder, fileName );
		if (!File.Exists(path))tw = new StreamWriter (path);
		else tw = File.CreateText (path);
		return tw;
	}
}
