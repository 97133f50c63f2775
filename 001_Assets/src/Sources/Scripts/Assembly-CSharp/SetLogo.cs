using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SetLogo : MonoBehaviour
{
	private UITexture te;

	private string[] ar = new string[2] { "*.png", "*.jpg" };

	public List<Sprite> lstTextures;

	private void Start()
	{
		te = GetComponent<UITexture>();
		string pathFolder = Application.dataPath + "/StreamingAssets/Logo/";
		FileInfo[] array = FindLogo(pathFolder);
		if (array == null)
		{
			pathFolder = Application.dataPath + "/StreamingAssets/BribefenResources/LocResources/Logo/";
			array = FindLogo(pathFolder);
		}
		if (array != null)
		{
			Stream stream = new FileStream(array[0].FullName, FileMode.Open, FileAccess.Read);
			byte[] array2 = new byte[stream.Length];
			stream.Read(array2, 0, (int)stream.Length);
			stream.Close();
			Texture2D texture2D = new Texture2D(1, 1);
			texture2D.LoadImage(array2);
			te.mainTexture = texture2D;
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
		for (int i = 0; i < ar.Length; i++)
		{
			FileInfo[] files = directoryInfo.GetFiles(ar[i]);
			if (files != null && files.Length > 0)
			{
				return files;
			}
		}
		return null;
	}
}
