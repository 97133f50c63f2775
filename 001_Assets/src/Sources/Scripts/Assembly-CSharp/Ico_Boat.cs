/*
 * Blinks its sprite: Init restarts the object, which stops any earlier Routine, and shows the
 * sprite. Routine then toggles the sprite every IntervalStep seconds for CountSteeps steps and
 * ends hidden. For example, 5 steps at 0.5 s give off, on, off, on, off over 2.5 s.
 */
using System.Collections;
using UnityEngine;

public class Ico_Boat : MonoBehaviour
{
	public static Ico_Boat Instance;

	private UISprite spr;

	public int CountSteeps = 5;

	public float IntervalStep = 0.5f;

	private void Awake()
	{
		Instance = this;
		spr = GetComponent<UISprite>();
		spr.enabled = false;
	}

	public void Init()
	{
		base.gameObject.SetActive(false);
		base.gameObject.SetActive(true);
		if (!spr.enabled)
		{
			spr.enabled = true;
		}
		StartCoroutine(Routine());
	}

	private IEnumerator Routine()
	{
		for (int i = 0; i < CountSteeps; i++)
		{
			yield return new WaitForSeconds(IntervalStep);
			spr.enabled = ((!spr.enabled) ? true : false);
		}
		spr.enabled = false;
	}
}
