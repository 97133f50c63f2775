/*
 * On Start, a coroutine times loading every pIdArtefact texture from Textures/pArtefacts 100
 * times, unloading unused assets between passes, then logs the summed milliseconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class tLoaderResources : MonoBehaviour 
{
	IEnumerator testLoader()
	{
		string path = "Textures/pArtefacts/";
		string [] names = System.Enum.GetNames(typeof(pArtefacts.pIdArtefact));
		var countIteration = 100;
		var sum = 0;
		do 
		{
			DateTime currentTime = System.DateTime.Now;
			for (int i = 0; i < names.Length; i++) 
			{
				Resources.Load(path+names[i]);
			}
			var timeSpan = System.DateTime.Now - currentTime;
			// Each pass is truncated to whole milliseconds before summing.
			sum += (int)timeSpan.TotalMilliseconds;
			countIteration--;
			yield return Resources.UnloadUnusedAssets();
		} while (countIteration>0);
		Debug.Log("load Textures " + names.Length+" mls " + sum);
	}
	
	void Start()
	{
		StartCoroutine(testLoader());
	}
}
