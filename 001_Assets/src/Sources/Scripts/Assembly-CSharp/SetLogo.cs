/*
 * Loads a logo image from disk at startup and shows it on the attached UITexture. FindLogo returns
 * the folder's PNG files, else its JPG files. It returns null when the folder is missing or holds
 * neither. Start tries the StreamingAssets Logo folder first, then a localized resources folder,
 * and decodes the first file returned.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SetLogo : MonoBehaviour
{
	private UITexture uiTexture;

	private string[] logoPatterns = new string[2] { "*.png", "*.jpg" };

	public List<Sprite> lstTextures;

	private void Start()
	{
		uiTexture = GetComponent<UITexture>();
		string pathFolder = Application.dataPath + "/StreamingAssets/Logo/";
		FileInfo[] logoFiles = FindLogo(pathFolder);
		if (logoFiles == null)
		{
			pathFolder = Application.dataPath + "/StreamingAssets/BribefenResources/LocResources/Logo/";
			logoFiles = FindLogo(pathFolder);
		}
		if (logoFiles != null)
		{
			Stream stream = new FileStream(logoFiles[0].FullName, FileMode.Open, FileAccess.Read);
			byte[] bytes = new byte[stream.Length];
			stream.Read(bytes, 0, (int)stream.Length);
			stream.Close();
			// LoadImage replaces the 1x1 size with the decoded image's own size.
			Texture2D texture2D = new Texture2D(1, 1);
			texture2D.LoadImage(bytes);
			uiTexture.mainTexture = texture2D;
		}
		else
		{
			Debug.LogError("Нету корректного лого");
		}
	}

	private FileInfo[] FindLogo(string pathFolder)
	{
		DirectoryInfo directoryInfo = new DirectoryInfo(pathFolder);
		if (!directoryInfo.Exists)
		{
			return null;
		}
		for (int i = 0; i < logoPatterns.Length; i++)
		{
			FileInfo[] files = directoryInfo.GetFiles(logoPatterns[i]);
			if (files != null && files.Length > 0)
			{
				return files;
			}
		}
		return null;
	}
}
