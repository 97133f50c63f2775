/*
 * Plays each child Animation once, each after its own delay, starting one second after Start. The
 * editor menu command collects the child animations and gives each a random delay of 0.5 to 2.5
 * seconds. The coroutine checks every 0.1 seconds and marks each played entry with -1.
 */
using UnityEngine;
using System.Collections;

public class Decor : MonoBehaviour
{
	[SerializeField, HideInInspector] float[] timeRandomRun;
	[SerializeField] Animation[] listAnimations;

	IEnumerator PlayRandomAnimation()
	{
		if (listAnimations == null) yield break;
		if (listAnimations.Length < 1) yield break;

		yield return new WaitForSeconds(1F);

		int count = listAnimations.Length;
		// If the stored delays are missing or don't match the count, all delays become zero, so
		// every animation plays on the first 0.1 second tick.
		if (timeRandomRun == null || timeRandomRun.Length != count) timeRandomRun = new float[count];

		float time = 0F;
		bool run = true;
		// The loop ends once every entry is -1, because run stays false only when nothing is left
		// to wait for.
		while(run)
		{
			yield return new WaitForSeconds(0.1F);
			time += 0.1F;

			run = false;
			for (int i = 0; i < count; i++)
			{
				if (timeRandomRun[i] < 0) continue;

				if (time >= timeRandomRun[i])
				{
					if (listAnimations[i] != null) listAnimations[i].Play();
					timeRandomRun[i] = -1;
				}else
					run = true;
			}
		}
	}

	void Start()
	{
		StartCoroutine(PlayRandomAnimation());
	}

	#region Editor
	[ContextMenu("Собрать анимации")]
	void GetAnimations()
	{
		listAnimations = GetComponentsInChildren<Animation>();
		timeRandomRun = new float[listAnimations.Length];
		for(int i = 0; i < timeRandomRun.Length; i++)
			timeRandomRun[i] = Random.Range(0.5F, 2.5F);
	}
	#endregion

}
